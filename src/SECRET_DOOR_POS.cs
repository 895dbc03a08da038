/*
 * Seeds Unity's shared random generator with the session's door seed and moves this object to one
 * of three x slots, with z set to 0.
 */
using UnityEngine;

public class SECRET_DOOR_POS : MonoBehaviour {
	
	private int randomnum;

	
	void Start (){
	    // The same seed gives the same slot on every load in a session. Range(0, 3) returns 0, 1
	    // or 2, which map to x = -22.5, -20.5 and -18.5. Reseeding the global generator also sets
	    // the sequence that later Random calls draw from.
	    UnityEngine.Random.seed = SECRET_DOOR_LOC_SEED.secret_door_loc_seedval;
 		randomnum 	= UnityEngine.Random.Range(0, 3);
		
		if(randomnum == 0) {
			float posX 			= -22.5f;
			Vector3 spawnpos 	= transform.position;
			spawnpos.x = posX;
			transform.position = spawnpos;
			float posZ 		= 0f;
			Vector3 spawnpos2 	= transform.position;
			spawnpos2.z = posZ;
			transform.position = spawnpos2;
		}
		else if(randomnum == 1) {
			float posX 			= -20.5f;
			Vector3 spawnpos 	= transform.position;
			spawnpos.x = posX;
			transform.position = spawnpos;
			float posZ 		= 0f;
			Vector3 spawnpos2 	= transform.position;
			spawnpos2.z = posZ;
			transform.position = spawnpos2;
		}
		else if (randomnum == 2) {
			float posX 			= -18.5f;
			Vector3 spawnpos 	= transform.position;
			spawnpos.x = posX;
			transform.position = spawnpos;
			float posZ 		= 0f;
			Vector3 spawnpos2 	= transform.position;
			spawnpos2.z = posZ;
			transform.position = spawnpos2;
		}
		
	}
}
