/*
 * Spawns the flyby prefab once, at (5, 6, 8) turned 180° about y, when create is set and
 * MASTER_CONTROL.birdhasflown is still false.
 */
using UnityEngine;

public class ROBIN_SPAWNER : MonoBehaviour {
	
	public GameObject flyby_prefab;
  	private bool once;
	private bool create;
	
	// Update is called once per frame
	void Update () {
		
		if(create && once == false && MASTER_CONTROL.birdhasflown == false) {
				Instantiate(flyby_prefab,new Vector3( 5f ,6f ,8f),Quaternion.Euler(0f,180f,0f));
				
				// Setting birdhasflown stops later loads from spawning the bird again until the
				// static is reset.
				MASTER_CONTROL.birdhasflown = true;
			once = true;
		}
		 
	}
}
