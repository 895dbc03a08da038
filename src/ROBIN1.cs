/*
 * Plays the robin's take-off from a vertical sprite strip once the player enters its trigger,
 * stepping the texture offset down by 1/32 every 0.1 s. It raises FMODsound_robin cues at set
 * frames and starts an FMOD_ROBIN1 animation on another tagged object. MASTER_CONTROL.robin1once
 * records that the take-off finished, so later loads show the end frame on layer 14 instead of
 * replaying it.
 */
using UnityEngine;

public class ROBIN1 : MonoBehaviour {
	
	private float framerate	= 0.1f;
	private float nextframe;
	/// <summary>
	/// 32 × 0.03125 = 1.0, the top of the strip; the animation counts down from here.
	/// </summary>
	private int frame		= 32;
	public GameObject fmodanimaton;
	private bool fly;
	private bool die;
	
	void Awake(){
		
		
		// The opening 0.5 cue fires only if the bird has not flown and the take-off has not
		// finished.
		if(MASTER_CONTROL.birdhasflown == false && MASTER_CONTROL.robin1once == false) {
			FMODsound_robin.robin_condition = 0.5f;
			FMODsound_robin.robin_go = true;

		}
		
		if(MASTER_CONTROL.robin1once == false ) {
				renderer.material.SetTextureOffset("_MainTex", new Vector2(0,0.03125f*frame));
				gameObject.layer = 23;
		}
		else if(MASTER_CONTROL.robin1once ) {
				// 0.3125 = 0.03125 × 10, the last frame drawn before the take-off stops at frame
				// 9.
				renderer.material.SetTextureOffset("_MainTex", new Vector2(0,0.3125f));
				gameObject.layer = 14;
		}
		
		
		fmodanimaton	= GameObject.FindWithTag("FMOD_ROBIN1");
	}
	
	void LateUpdate () {
		
		
		if(fly && MASTER_CONTROL.robin1once == false ) {
			if (Time.time > nextframe ) {
			
				// The first step only moves 32 to 31, so the strip drawing starts at frame 31.
				if(frame == 32) {
					frame -= 1; 
				}
				if(frame <= 31 &&  frame > -1) {
					
					// Cue conditions rise in steps: 0.5 at frame 31, 1.5 at frame 27 and 2.5 at
					// frame 22. The animation Play call is issued at both frame 23 and frame 22.
					if(frame == 31) {
						
						FMODsound_robin.robin_condition = 0.5f;
						FMODsound_robin.robin_go = true;
					}
					else if (frame == 27) {
						
						FMODsound_robin.robin_condition = 1.5f;
						FMODsound_robin.robin_go = true;
					}
					else if(frame == 22) {					

						FMODsound_robin.robin_condition = 2.5f;
						FMODsound_robin.robin_go = true;
						fmodanimaton.animation.Play("FMOD_ROBIN1");

					}
					if(frame == 23)				fmodanimaton.animation.Play("FMOD_ROBIN1");
					renderer.material.SetTextureOffset("_MainTex", new Vector2(0,0.03125f*frame));
					frame -= 1;
		
					nextframe = Time.time + framerate;
				
					// Frame 10 has just been drawn when frame reaches 9. Setting robin1once then
					// makes the fly check above fail, which stops the loop.
					if(frame == 9){
						gameObject.layer = 14;
						MASTER_CONTROL.robin1once = true;
					}
				}
			}
		}
	}
	

	
	void OnTriggerEnter(Collider col){
		// fly is only ever set here, on a PLAYER-tagged entry, and nothing in this class clears
		// it.
		if(col.gameObject.tag == "PLAYER") 	fly = true;
	}
	
}
