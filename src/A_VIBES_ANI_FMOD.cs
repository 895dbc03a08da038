/*
 * Plays a ripple animation on the material's "_VIBES" texture when something collides with the
 * object. It steps through start textures 0–5, loops 6 and 7 while the static vibbing_a is set,
 * then plays end textures 8–13, about one step per 1/60 second. On the frame contact begins, it
 * sets the texture offset so the ripple sits at the player's position within a footprint of
 * localScale times 10, clamped to its edges. In the APARTMENT scene, contact also raises a sound
 * flag chosen by object name and can take the keys. madecontact carries the animation state
 * between frames.
 */
using System;
using UnityEngine;
using System.Collections;

[Serializable]
public class A_VIBES_ANI_FMOD : MonoBehaviour
{

	public GameObject player;
	
	public Transform locater;
	
	float x, y;
	public float MainX;
	public float MainY;
	bool maponce;
	
	float framerate;
	float nextframe;
	

	
	
	float attack;
	float decay;
	float soundlenght0;
	
	float looplenght;
	
	string loopswitch;
	
	public Texture[] textures;
	
	
	
	bool contact;
	bool nocontact;
	
	bool once;
	
	bool audonce;
	
	bool aniover;
	
	string madecontact;
	
	
	
	
	/// <summary>
	/// vibestart, vibemid and vibeend hold the texture indices for the three phases; index runs
	/// 0–5, 6–7 and 8–13, read with offsets 0, 6 and 8.
	/// </summary>
	UnityScript.Lang.Array vibestart;

	UnityScript.Lang.Array vibemid;

	UnityScript.Lang.Array vibeend;

	/// <summary>
	/// Because this is static, one flag keeps the middle loop going on every instance at once.
	/// </summary>
	static public bool vibbing_a;
	
	int index;
	
	
	int frame;
	
	float timecheck;
	
	
	float poo;

	public float tweek;
	
	public A_VIBES_ANI_FMOD()
	{
		// About 0.0167 seconds, so the animation steps at most once per frame at 60 frames per
		// second.
		framerate = 16.66666666666666666666666666666f/1000;
		
		attack = framerate;
		decay = framerate;
		soundlenght0 = 3f;
		
		loopswitch = "yes";
		
		
		nocontact = true;
		aniover = true;
		madecontact = "start";
		
		vibestart = new UnityScript.Lang.Array(new object[]{0, 1, 2, 3, 4, 5});
		vibemid = new UnityScript.Lang.Array(new object[]{6, 7});
		vibeend = new UnityScript.Lang.Array(new object[]{8, 9, 10, 11, 12, 13});

	}

	public virtual void OnEnable ()
	{
		
		frame = 0; 
		
		renderer.material.SetTexture("_VIBES",textures[frame]);
		
		
		
		once = false;
		
		index = 0;
		// On re-enable, the first texture is shown and the state waits in "reset" until contact
		// ends.
		madecontact = "reset";
		
	}
	
	public virtual void Awake ()
	{
		player = GameObject.FindWithTag ("PLAYER");
	}
	
	public virtual void Update ()
	{ 
		
		// Tiling follows the x and z scale times 10, so a scale of 0.4 gives a tiling of 4 on that
		// axis.
		renderer.material.SetTextureScale("_VIBES",new Vector2(transform.localScale.x*10,transform.localScale.z*10));
		
		
		
		
		if (!(vibbing_a)) {
			// audonce limits the sound to once per ripple; it is cleared only when the state goes
			// from "reset" back to "start".
			if(contact && !audonce){
				if(Application.loadedLevelName == "APARTMENT"){
					if(gameObject.name == "TV_AUD")FMODsoundVIBES.tvbang_on = true;
					else if(gameObject.name == "COFFEETABLE_AUD")FMODsoundVIBES.coffeetablebang_on = true;
					else if(gameObject.name == "COUCH_AUD")FMODsoundVIBES.couchbang_on = true;
					else if(gameObject.name == "BED_AUD")FMODsoundVIBES.bedbang_on = true;
					else if(gameObject.name == "DRAWER_AUD")FMODsoundVIBES.drawerbang_on = true;
					else if(gameObject.name == "BOOKSHELF_AUD")FMODsoundVIBES.bookshelfbang_on = true;
					else if(gameObject.name == "CHAIR_AUD")FMODsoundVIBES.chairbang_on = true;

					else if(gameObject.name == "SINK_AUD")FMODsoundVIBES.sinkbang_on = true;
					else if(gameObject.name == "COOKER_AUD")FMODsoundVIBES.cookerbang_on = true;
					else if(gameObject.name == "KITCHEN_TABLE_AUD")FMODsoundVIBES.kitchenbang_on = true;
					else if(gameObject.name == "WALL_LEFT_AUD")FMODsoundVIBES.a_apartwallbang_on = true;
					// Taking the keys schedules audiofinished, which clears the eyes-closed state
					// after 0.75 seconds.
					if(KEYS_IN_RANGE.keys_in_range)
					{
						FMODsoundVIBES.keys_on = true;
						MASTER_CONTROL.got_keys = true;
						StartCoroutine(audiofinished());
					}


				}
				audonce = true;
			}
			// aniover is still true on the first contact frame, because the animation block below
			// clears it later in this Update, so the offset is placed once per ripple.
			if (contact && !maponce && aniover) {
				// Inside the footprint, the offset is the negated distance from the centre minus
				// half the size plus 0.5. With centre 0, x scale 0.4 and the player at x 1, this
				// gives -1 - 1.5 = -2.5.
				if (!(player.transform.position.z > transform.position.z + transform.localScale.z * 10 / 2)) {
					if (!(player.transform.position.z < transform.position.z - transform.localScale.z * 10 / 2)) {
						if (!(player.transform.position.x > transform.position.x + transform.localScale.x * 10 / 2)) {
							if (!(player.transform.position.x < transform.position.x - transform.localScale.x * 10 / 2)) {
								
								

								if(gameObject.name == "HALLWAY_C_BOT_AX8"){
									x = (player.transform.position.x - transform.position.x)*-1 - ((transform.localScale.x*10/2)-.5f)+tweek;
									y = (player.transform.position.z - transform.position.z)*-1 - ((transform.localScale.z*10/2)-.5f)+tweek;
								}
								else if(gameObject.name != "HALLWAY_C_BOT_AX8"){
									x = (player.transform.position.x - transform.position.x)*-1 - ((transform.localScale.x*10/2)-.5f);
									y = (player.transform.position.z - transform.position.z)*-1 - ((transform.localScale.z*10/2)-.5f);
								}
								renderer.material.SetTextureOffset("_VIBES", new Vector2(x, y));
							}
						}
					}



					
				}
				
				// Outside the footprint, each axis is clamped to the value the formula gives at
				// that edge. With a half-width of 2, that is -3.5 past the far edge and 0.5 past
				// the near one; the corner checks clamp both axes.
				if (!(player.transform.position.z <= transform.position.z + transform.localScale.z * 10 / 2)) {

						
						x = (player.transform.position.x - transform.position.x)*-1 - ((transform.localScale.x*10/2)-.5f);
					y = ((transform.localScale.z*10)-.5f)*-1;

						renderer.material.SetTextureOffset("_VIBES", new Vector2(x, y));
					
					
					
				}
				
				if (!(player.transform.position.z >= transform.position.z - transform.localScale.z * 10 / 2)) {

					x = (player.transform.position.x - transform.position.x)*-1 - ((transform.localScale.x*10/2)-.5f);
						y = .5f;
						renderer.material.SetTextureOffset("_VIBES", new Vector2(x, y));
					
					
				}
				
				if (!(player.transform.position.x <= transform.position.x + transform.localScale.x * 10 / 2)) {

					x = ((transform.localScale.x*10)-.5f)*-1;
					y = (player.transform.position.z - transform.position.z)*-1 - ((transform.localScale.z*10/2)-.5f);
						renderer.material.SetTextureOffset("_VIBES", new Vector2(x, y));
					
					
					
					
				}
				
				if (!(player.transform.position.x >= transform.position.x - transform.localScale.x * 10 / 2)) {

						x = .5f;

					y = (player.transform.position.z - transform.position.z)*-1 - ((transform.localScale.z*10/2)-.5f);
						renderer.material.SetTextureOffset("_VIBES", new Vector2(x, y));
					
					
				}
				
				if (!(player.transform.position.z <= transform.position.z + transform.localScale.z * 10 / 2)) {
					if (!(player.transform.position.x <= transform.position.x + transform.localScale.x * 10 / 2)) {

						x = ((transform.localScale.x*10)-.5f)*-1;
					
					y	= ((transform.localScale.z*10)-.5f)*-1;
							renderer.material.SetTextureOffset("_VIBES", new Vector2(x, y));
						
						
						
						
					}
				}
				
				
				if (!(player.transform.position.z >= transform.position.z - transform.localScale.z * 10 / 2)) {
					if (!(player.transform.position.x >= transform.position.x - transform.localScale.x * 10 / 2)) {

						x = .5f;
		
						y = .5f;
							renderer.material.SetTextureOffset("_VIBES", new Vector2(x, y));
						
						
						
					}
				}
				if (!(player.transform.position.z <= transform.position.z + transform.localScale.z * 10 / 2)) {
					if (!(player.transform.position.x >= transform.position.x - transform.localScale.x * 10 / 2)) {
						x = .5f;

						y = ((transform.localScale.z*10)-.5f)*-1;
							renderer.material.SetTextureOffset("_VIBES", new Vector2(x, y));
						
						
					}
				}
				
				if (!(player.transform.position.z >= transform.position.z - transform.localScale.z * 10 / 2)) {
					if (!(player.transform.position.x <= transform.position.x + transform.localScale.x * 10 / 2)) {

							x = ((transform.localScale.x*10)-.5f)*-1;
							y =.5f;
							renderer.material.SetTextureOffset("_VIBES", new Vector2(x, y));
						
					}
				}
				
				
			}

		}
		
		
		
		
		
		// && binds tighter than ||, so a ripple starts only on contact from "start", but once the
		// state is "yes" it keeps running after contact ends.
		if (contact && madecontact == "start" || madecontact == "yes") {
			
			
			aniover = false;
			
			
			// loopswitch stays "yes" while vibbing_a is set and becomes "midbreak" once it clears,
			// which ends the loop.
			if (Time.time > nextframe) {
				
				loopswitch = "yes";
				if (!(vibbing_a)) {
					loopswitch = "midbreak";
				}
				
			}
			
			
			
			
			
			
			if (Time.time > nextframe && index <= 5) { //fadein
				
				frame = Boo.Lang.Runtime.RuntimeServices.UnboxInt32 (vibestart [index]);
				
				renderer.material.SetTexture ("_VIBES", textures [frame]);
				
				index++;
				once = true;
				
				
				madecontact = "yes";
				
				nextframe = Time.time + framerate;
				
				//between
			} else if (Time.time > nextframe && index == 6) {
				
				
				// Loop phase: index swings between 6 and 7, drawing textures 6 and 7, and each
				// step copies loopswitch into madecontact.
				frame = Boo.Lang.Runtime.RuntimeServices.UnboxInt32 (vibemid [index - 6]);
				
				
				
				renderer.material.SetTexture ("_VIBES", textures [frame]);
				
				index++;
				once = true;
				
				
				madecontact = loopswitch;
				
				nextframe = Time.time + framerate;
				
				
				//initial loop
			} else if (Time.time > nextframe && index == 7) {
				
				
				frame = Boo.Lang.Runtime.RuntimeServices.UnboxInt32 (vibemid [index - 6]);
				
				renderer.material.SetTexture ("_VIBES", textures [frame]);
				
				index--;
				
				once = true;
				madecontact = loopswitch;
				
				nextframe = Time.time + framerate;
				
			}
			
			
			
		}
		
		
		
		
		
		
		// This reads as contact || (!contact && "midbreak" && !vibbing_a), so the end block also
		// runs during contact, where it draws only once index is 8 or more.
		if (contact || !(contact) && madecontact == "midbreak" && !(vibbing_a)) {
			
			
			
			// Leaving the loop jumps straight to the end phase at index 8.
			if (index == 6 && madecontact == "midbreak" || index == 7 && madecontact == "midbreak") {
				index = 8;
			}
			
			if (Time.time > nextframe && index >= 8 && index < 13) {
				
				
				
				frame = Boo.Lang.Runtime.RuntimeServices.UnboxInt32 (vibeend [index - 8]);
				
				renderer.material.SetTexture ("_VIBES", textures [frame]);
				
				index++;
				
				nextframe = Time.time + framerate;
				
				//end
			}
			if (Time.time > nextframe && index == 13) {
				
				
				
				
				
				frame = Boo.Lang.Runtime.RuntimeServices.UnboxInt32 (vibeend [index - 8]);
				renderer.material.SetTexture ("_VIBES", textures [frame]);
				
				

				
				
				
				
				
				once = false;
				index = 0;
				madecontact = "reset";
				
				
				// Returning skips the check below, so "reset" lasts at least until the next frame.
				return;
				
			}
			
			
			
		}
		
		// A new ripple can start only after contact has ended, the reset is done and the loop flag
		// is clear.
		if (!(contact) && madecontact == "reset" && !(vibbing_a)) {
			
			madecontact = "start";
			audonce = false;
			aniover = true;
			
			
		}
		
		
	}

	public virtual void OnCollisionEnter (Collision col)
	{
		
		
		
		
		
		contact = true;
		nocontact = false;
		
		
		// Only the first contact point is used. Unity's Vector3 equality allows tiny differences,
		// so only normals along the x or z axis move the locater.
		if (col.contacts [0].normal == new Vector3 (-1f, 0, 0) || col.contacts [0].normal == new Vector3 (1f, 0, 0)) {
			Vector3 pos = locater.position;
			pos.x = col.contacts [0].point.x;
			
			// Hits facing along x put the locater at the contact point, nudged 0.2 along z; hits
			// facing along z nudge it 0.25 back along x. Its height is kept in both cases.
			pos.z = col.contacts [0].point.z + .2f;
			locater.position = pos;
			
			
			
			
			
			
			
			
			
		} else if (col.contacts [0].normal == new Vector3 (0, 0, -1f) || col.contacts [0].normal == new Vector3 (0, 0, 1f)) {
			
			Vector3 pos = locater.position;
			pos.x = col.contacts [0].point.x - .25f;
			
			pos.z = col.contacts [0].point.z;
			locater.position = pos;
			
			
		}
	}
	
	
	
	public virtual void OnCollisionExit (Collision col)
	{
		
		
		
		
		contact = false;
		nocontact = true;
		
		maponce = false;
	}


	
	public virtual IEnumerator audiofinished ()
	{
		
		yield return new WaitForSeconds (0.75f);

		// The scene name picks which ambience and eyes-closed flags are switched off.
		if (Application.loadedLevelName == "MUSEUM_HALLWAY_ABC"){
			FMODsound.ambience_off = true;
			EYES_CLOSED_MASTER.eyesclosedtrigger = false;
			
			
		} else if (Application.loadedLevelName == "APARTMENT"){
			FMODsound.apart_ambience_off = true;
			APART_EYES_CLOSED_MASTER.APARTeyesclosedtrigger = false;
			
			
		}
		
		
	}

	public void Main()
	{

		looplenght = 10;
		
	}
}
