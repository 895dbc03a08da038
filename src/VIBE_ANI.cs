/*
 * Drives a contact animation: while something collides with the object, it plays a sound once,
 * places the _VIBES texture offset from where the player stands relative to the object's extent,
 * and steps through textures in three phases. Indices 0 to 5 are the intro, 6 and 7 ping-pong
 * while a loop counter runs, and 8 to 13 are the outro. Progress lives in index, madecontact
 * ("start", "yes", "midbreak", "reset") and nextframe. In two scenes, static in-range flags from
 * other scripts choose which sound plays.
 */
using System;
using System.Collections;
using UnityEngine;
using Boo.Lang.Runtime;

[Serializable]
public class VIBE_ANI : MonoBehaviour
{
	public GameObject player;

	float x;

	float y;

	public float MainX;

	public float MainY;

	bool maponce;
	
	public AudioSource[] audiotoplay;
	
	float framerate;

	float nextframe;

	float attack;

	float decay;

	float soundlenght0;

	float soundlenght1;

	float looplenght;

	string loopswitch;

	public Texture[] textures;

	bool contact;

	bool nocontact;

	bool once;

	bool audonce;

	bool aniover;

	string madecontact;

	UnityScript.Lang.Array vibestart;

	UnityScript.Lang.Array vibemid;

	UnityScript.Lang.Array vibeend;

	int index;

	int frame;

	float timecheck;

	float poo;
	
	public float tweek;
	
	public VIBE_ANI()
	{
		framerate = 1f / 60;
		attack = framerate;
		decay = framerate;
		loopswitch = "yes";
		nocontact = true;
		aniover = true;
		madecontact = "start";
		// The frame lists hold indices into textures, so textures needs at least 14 entries.
		vibestart = new UnityScript.Lang.Array(new object[]{0, 1, 2, 3, 4, 5});
		vibemid = new UnityScript.Lang.Array(new object[]{6, 7});
		vibeend = new UnityScript.Lang.Array(new object[]{8, 9, 10, 11, 12, 13});
	}

	public virtual void Update()
	{
		renderer.material.SetTextureScale("_TEXTURE1", new Vector2(1, 1));
		// _VIBES repeats once per world unit across the localScale*10 extent that the bounds
		// checks below treat as the object's size.
		renderer.material.SetTextureScale("_VIBES", new Vector2(transform.localScale.x * 10, transform.localScale.z * 10));

		//initial texture move
		renderer.material.SetTextureOffset("_TEXTURE1", new Vector2(MainX, MainY));


		
		// Sound starts only when the object's own AudioSource is idle and audonce is clear, so
		// each contact cycle plays once; audonce is cleared only by the rearm at the end of
		// Update.
		if(audio.isPlaying == false){	
		if(contact == true && audonce == false){
				if(Application.loadedLevelName != "MUSEUM_HALLWAY_ABC" && Application.loadedLevelName != "APARTMENT")
				audio.Play();
				else if(Application.loadedLevelName == "MUSEUM_HALLWAY_ABC"){
					if(SECRET_DOOR_IN_RANGE.secret_door_in_range == false)
					audiotoplay[0].Play();

					if(SECRET_DOOR_IN_RANGE.secret_door_in_range == true){
						MASTER_CONTROL.secretdoorfound = true;
						audiotoplay[1].Play();
						StartCoroutine(audiofinished());
					}
				}
				else if(Application.loadedLevelName == "APARTMENT"){
				if(KEYS_IN_RANGE.keys_in_range == false)
					audiotoplay[0].Play();

					if(KEYS_IN_RANGE.keys_in_range == true){
						MASTER_CONTROL.got_keys = true;
						audiotoplay[1].Play();
						StartCoroutine(audiofinished());
					}		
				}
				audonce = true;	
			}
		}
		
		//! defines what area the player is within, including wether its on a corner or general side to set the offset of the animation texture for the correct place on the texture map.
		
		if(contact == true && maponce == false && aniover == true){

			// Runs only while aniover is true, which lasts from the rearm until the animation
			// starts, so the offset is captured on the frame contact begins and then held.
			if(((player.transform.position.z > transform.position.z + ((transform.localScale.z * 10) / 2) || player.transform.position.x > transform.position.x + ((transform.localScale.x * 10) / 2)) ||
			(player.transform.position.z < transform.position.z - ((transform.localScale.z * 10) / 2) || player.transform.position.x < transform.position.x - ((transform.localScale.x * 10) / 2))) &&
				maponce == false){
					if(gameObject.name == "HALLWAY_C_BOT_AX8"){
						x = (player.transform.position.x - transform.position.x) * -1 - ((transform.localScale.x * 10) /2 -.5f) + tweek;
						y = (player.transform.position.z - transform.position.z) * -1 - ((transform.localScale.z * 10) /2 -.5f) + tweek;
					}
					else if(gameObject.name != "HALLWAY_C_BOT_AX8"){
						x = (player.transform.position.x - transform.position.x) * -1 - ((transform.localScale.x * 10) /2 -.5f);
						y = (player.transform.position.z - transform.position.z) * -1 - ((transform.localScale.z * 10) /2 -.5f);
					}
				
				//set animation texture offset
				renderer.material.SetTextureOffset("_VIBES", new Vector2(x, y));	
			}
			
			
			
			// Each side test pins the axis the player crossed to a texture edge and tracks the
			// other axis. The blocks run in order and later ones overwrite earlier ones, so the
			// four corner tests win.
			if(player.transform.position.z > transform.position.z + ((transform.localScale.z * 10) / 2)){
				x = (player.transform.position.x - transform.position.x) * -1 - ((transform.localScale.x * 10) /2-.5f);
				y = ((transform.localScale.z * 10)-0.5f) * -1;

				renderer.material.SetTextureOffset("_VIBES", new Vector2(x, y));
			}
			if(player.transform.position.z < transform.position.z - ((transform.localScale.z * 10) / 2)){
				x = (player.transform.position.x - transform.position.x) * -1 - ((transform.localScale.x * 10) /2-.5f);
				y = .5f;

				renderer.material.SetTextureOffset("_VIBES", new Vector2(x, y));
			}
			
			// With scale x 0.5 the width is 5, so a player past the right edge pins x to -(5 -
			// 0.5) = -4.5, while y follows the player's z offset.
			if(player.transform.position.x > transform.position.x + ((transform.localScale.x * 10) / 2)){
				x = ((transform.localScale.x * 10)-0.5f) * -1;
				y = (player.transform.position.z - transform.position.z) * -1 - ((transform.localScale.z * 10) /2-.5f);

				renderer.material.SetTextureOffset("_VIBES", new Vector2(x, y));
			}	
			if(player.transform.position.x < transform.position.x - ((transform.localScale.x * 10) / 2)){
				x = .5f;
				y = (player.transform.position.z - transform.position.z) * -1 - ((transform.localScale.z * 10) /2-.5f);

				renderer.material.SetTextureOffset("_VIBES", new Vector2(x, y));
			}
			
			if(player.transform.position.z > transform.position.z + ((transform.localScale.z * 10) / 2) &&
			player.transform.position.x > transform.position.x + ((transform.localScale.x * 10) / 2)){
				x = ((transform.localScale.x * 10) -.5f) * -1;
				y = ((transform.localScale.z * 10) -.5f) * -1;
				
				renderer.material.SetTextureOffset("_VIBES", new Vector2(x, y));
			}
			
			if(player.transform.position.z < transform.position.z - ((transform.localScale.z * 10) / 2) &&
			player.transform.position.x < transform.position.x - ((transform.localScale.x * 10) / 2)){
				x = .5f;
				y = .5f;
				renderer.material.SetTextureOffset("_VIBES", new Vector2(x, y));
			}	
			
			if(player.transform.position.z > transform.position.z + ((transform.localScale.z * 10) / 2) &&
			player.transform.position.x < transform.position.x - ((transform.localScale.x * 10) / 2)){
				x = .5f;
				y = ((transform.localScale.z * 10)-.5f) * -1;
				
				renderer.material.SetTextureOffset("_VIBES", new Vector2(x, y));
			}			
			
			if(player.transform.position.z < transform.position.z - ((transform.localScale.z * 10) / 2) &&
			player.transform.position.x > transform.position.x + ((transform.localScale.x * 10) / 2)){
				x = ((transform.localScale.x * 10)-.5f) * -1;
				y = .5f;
				renderer.material.SetTextureOffset("_VIBES", new Vector2(x, y));
			}
				
		}

			//! all the logic that animates the texture. contains three iterations of the same procedure tied to the state of the trigger and the player.
		
		if((contact == true && madecontact == "start" || madecontact == "yes")){

			aniover = false;
			
			//attack delays to ensure full period of animations in correct order.
			if(Time.time > nextframe){
				looplenght -= 1;
				loopswitch = "yes";
								
				if(looplenght < 1){
					loopswitch = "midbreak";
					looplenght = ((soundlenght0 - (attack * 6) - (decay * 6)) / 2)/framerate;
					}
				}
			//after a while transition to fill animation then loop for exact audio duration, inside (vibestart & vibemid area).
			if(Time.time > nextframe && index <= 5){
				frame = RuntimeServices.UnboxInt32(vibestart[index]);
				renderer.material.SetTexture("_VIBES", textures[frame]);
				index++;
				once = true;
				madecontact = "yes";
				
				nextframe = Time.time + framerate;
			}
			//enter loop while player in contact
			if(Time.time > nextframe && index == 6){
				// Indices 6 and 7 alternate textures 6 and 7; each step copies loopswitch into
				// madecontact, which is how "midbreak" leaves the loop.
				frame = RuntimeServices.UnboxInt32(vibemid[index-6]);
				renderer.material.SetTexture("_VIBES", textures[frame]);
				index++;
				once = true;
				madecontact = loopswitch;
				
				nextframe = Time.time + framerate;
			}
			if(Time.time > nextframe && index == 7){
				frame = RuntimeServices.UnboxInt32(vibemid[index-6]);
				renderer.material.SetTexture("_VIBES", textures[frame]);
				index--;
				once = true;
				madecontact = loopswitch;
				
				nextframe = Time.time + framerate;
			}
		}
		
		// This condition reduces to contact or "midbreak"; coming from the ping-pong, "midbreak"
		// jumps index to 8 to start the outro.
		if(contact == true || contact == false && madecontact == "midbreak"){
			if(index == 6 && madecontact == "midbreak" || index == 7 && madecontact == "midbreak")
				index = 8;
			
			if(Time.time > nextframe && index >= 8 && index < 13){
				frame = RuntimeServices.UnboxInt32(vibeend[index-8]);
				renderer.material.SetTexture("_VIBES", textures[frame]);
				index++;
				nextframe = Time.time + framerate;
			}
			
			// The last outro step shows texture 13, zeroes index and marks "reset"; returning here
			// skips the rearm check until a later frame.
			if(Time.time > nextframe && index == 13){
				frame = RuntimeServices.UnboxInt32(vibeend[index-8]);
				renderer.material.SetTexture("_VIBES", textures[frame]);
				once = false;
				index = 0;
				madecontact = "reset";

				return;
			}
		}
		
		// Rearms only after contact has ended, so staying in contact after an outro replays
		// neither the animation nor the sound; aniover also re-enables the offset placement.
		if(contact == false && madecontact == "reset"){
			madecontact = "start";
			audonce = false;
			aniover = true;
		}



	}

	public virtual void OnCollisionEnter(Collision col)
	{
		contact = true;
		nocontact = false;
	}
	
	/// <summary>
	/// Any collider leaving clears contact, which lets the rearm at the end of Update run.
	/// </summary>
	public virtual void OnCollisionExit(Collision col)
	{
		contact = false;
		nocontact = true;
		maponce = false;
	}
	
	/// <summary>
	/// Waits the second clip's length plus 0.1 s, then clears the eyes-closed flag for the current
	/// scene; other scenes are left untouched.
	/// </summary>
	public virtual IEnumerator audiofinished ()
	{
		yield return new WaitForSeconds(soundlenght1+.1f);
		if(Application.loadedLevelName == "MUSEUM_HALLWAY_ABC")
		EYES_CLOSED_MASTER.eyesclosedtrigger = false;
		else if(Application.loadedLevelName == "APARTMENT")
		APART_EYES_CLOSED_MASTER.APARTeyesclosedtrigger = false;
	}

	/// <summary>
	/// audiotoplay needs two entries with clips. soundlenght1 sets the wait in audiofinished, and
	/// looplenght uses the same formula as the reload in Update.
	/// </summary>
	public virtual void Main()
	{
		soundlenght0 = audiotoplay[0].audio.clip.length;

		soundlenght1 = audiotoplay[1].audio.clip.length;

		looplenght = ((soundlenght0 - (attack * 6) - (decay * 6)) / 2)/framerate;
	}
}
