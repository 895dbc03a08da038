/*
 * Animates the secret door from a three-row strip at 0.25 offset per frame, 0.05 s per step,
 * driven by two static flags. Closing steps frames 0 to 2 and opening steps 2 to 0, and each flag
 * clears itself when its run ends. In MUSEUM_HALLWAY_ABC, the first frame follows
 * MASTER_CONTROL.secretdoorcomplete and opening raises FMODsound.dooropen. In
 * JANITOR_INSTALLATION, the door closes from frame 0, raises doorclosed at frame 2 and then hides
 * its renderer.
 */
using UnityEngine;

public class SECRET_DOOR_SCRIPT : MonoBehaviour {
	
	private float framerate = 0.05f;
	private float nextframe;
	private int frame	 	= 2;
	public GameObject door;
	
	public static bool secret_door_open;
	public static bool secret_door_close = true;
	
	private int lastframe;
	
	void Awake(){
		
		
		if(Application.loadedLevelName == "MUSEUM_HALLWAY_ABC") {
			
			PLAYER_SCRIPT.gg = false;
			
			if(MASTER_CONTROL.secretdoorcomplete) 					door.renderer.material.SetTextureOffset("_MainTex", new Vector2(0,0));
			if(MASTER_CONTROL.secretdoorcomplete == false) 				door.renderer.material.SetTextureOffset("_MainTex", new Vector2(0,0.25f*frame));
			
		}
		
		if(Application.loadedLevelName == "JANITOR_INSTALLATION") {
			
			PLAYER_SCRIPT.gg = false;
			// In this scene Start flips these flags right back and sets frame to 0, so the net
			// effect is a closing run from frame 0.
			secret_door_open = true;
			secret_door_close = false;
		}
		
	}
	
	void Start() {
		if(Application.loadedLevelName == "JANITOR_INSTALLATION") {
			
			frame = 0;
			secret_door_close = true;
			secret_door_open = false;
		}
		
	}
	
	
	void Update () {
		
		if(secret_door_close)  {
		
			if (Time.time > nextframe ) {
		
				// A finished opening run leaves frame at -1; it is raised to 0 before closing
				// resumes.
				if(frame == -1)	frame += 1;
				
				if(frame < 3) {
				
					if(Application.loadedLevelName == "JANITOR_INSTALLATION" && frame == 2) FMODsound.doorclosed = true;	
					
					door.renderer.material.SetTextureOffset("_MainTex", new Vector2(0,0.25f*frame));				
					frame += 1;
					nextframe = Time.time + framerate;
					
					// frame stays at 3 after closing, so a later open run first steps it to 2
					// before drawing.
					if(frame == 3) {
						
						if(Application.loadedLevelName == "JANITOR_INSTALLATION") door.renderer.enabled	= false;
						
						secret_door_close = false;
						
					}
				}
			}
		}
		
		if(secret_door_open) {
						
			// In the hallway the renderer is switched back on at frame 2, the first frame the open
			// run draws.
			if(Application.loadedLevelName == "MUSEUM_HALLWAY_ABC" && frame == 2) door.renderer.enabled	= true;
			
			if (Time.time > nextframe ) {
				if(frame == 3) 		frame -=1 ;
				if(frame <= 2 && frame > -1) {
				
					if(Application.loadedLevelName == "MUSEUM_HALLWAY_ABC" && frame == 1) FMODsound.dooropen = true;
					
					door.renderer.material.SetTextureOffset("_MainTex", new Vector2(0,0.25f*frame));
					frame -= 1;
					nextframe = Time.time + framerate;
					
					
					// -1 means frame 0 was the last drawn; clearing the flag stops the open run.
					if(frame == -1) {
						
						secret_door_open = false;
					}
				}
			}
		}
	}
}
