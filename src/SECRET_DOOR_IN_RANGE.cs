/*
 * secret_door_in_range is true after any collider enters this trigger and false after any collider
 * exits; there is no tag check.
 */
using UnityEngine;

public class SECRET_DOOR_IN_RANGE : MonoBehaviour {
	
	public static bool secret_door_in_range;

	
	void OnTriggerEnter(Collider col) {
		secret_door_in_range = true;
	}
	void OnTriggerExit(Collider col){
		secret_door_in_range = false;
	}
}
