/*
 * Stores a seed once per session in a static, taken from the milliseconds since startup, so scene
 * reloads reuse it; -1 means no seed has been chosen yet.
 */
using UnityEngine;

public class SECRET_DOOR_LOC_SEED : MonoBehaviour {
	
	public static int secret_door_loc_seedval = -1;
	
	void Awake () {
		if (secret_door_loc_seedval == -1) 				secret_door_loc_seedval = (int)(Time.time * 1000);

	}
}
