/*
 * Animates the _VIBES texture of this object when a collider touches it, offsetting the texture to
 * the player's position, and sets FMODsoundVIBES bang flags. The fourteen textures form three runs
 * selected by index: 0-5 start, 6-7 a middle pair that ping-pongs while the static vibbing flag is
 * set, and 8-13 an ending. madecontact carries the state between frames: start, yes while running,
 * midbreak to leave the loop, and reset after the ending. Reset returns to start only once contact
 * ends and vibbing is off, so each touch plays once.
 */
using System;
using Boo.Lang.Runtime;
using UnityEngine;
using System.Collections;

[Serializable]
public class FMOD_VIBES_ANI : MonoBehaviour
{
	public GameObject player;

	public Transform locater;

	private float x;

	private float y;

	public float MainX;

	public float MainY;

	private bool maponce;

	private float framerate
		= 0.016666668f;

	private float nextframe;

	private float attack
		= 0.016666668f;

	private float decay
		= 0.016666668f;

	private float soundlenght0
		= 3f;

	private float looplenght;

	private string loopswitch
		= "yes";

	public Texture[] textures;

	private bool contact;

	private bool nocontact
		= true;

	private bool once;

	private bool audonce;

	private bool aniover
		= true;

	private string madecontact
		= "start";

	private UnityScript.Lang.Array vibestart;

	private UnityScript.Lang.Array vibemid;

	private UnityScript.Lang.Array vibeend;

	private int index;

	private int frame;

	private float timecheck;

	private float poo;
	
	[NonSerialized]
	public static bool vibbing;
	
	public float tweek;

	// Script Initialization
	public FMOD_VIBES_ANI()
	{
		// Each list holds texture indices stored as boxed values, so Update reads them back
		// through RuntimeServices.UnboxInt32.
		vibestart = new UnityScript.Lang.Array(new object[]{0, 1, 2, 3, 4, 5});
		
		vibemid = new UnityScript.Lang.Array(new object[]{6, 7});
		
		vibeend = new UnityScript.Lang.Array(new object[]{8, 9, 10, 11, 12, 13});
	}
	// Script Initialization ends

	public virtual void OnEnable()
	{
		frame = 0;
		
		renderer.material.SetTexture("_VIBES", textures[frame]);
		
		once = false;
		
		index = 0;
		
		madecontact = "reset";
	}

	public virtual void Update()
	{
		
		// Tiling follows the object's scale times 10, so _VIBES repeats once per world unit when
		// the mesh is 10 units across at scale 1.
		renderer.material.SetTextureScale("_VIBES", new Vector2(transform.localScale.x*10, transform.localScale.z*10));
		
		if(!FMOD_VIBES_ANI.vibbing)
		{
			// audonce limits the bang to one per touch; it is cleared only when the state returns
			// to start.
			if(contact && !audonce)
			{
				if(Application.loadedLevelName == "MUSEUM_HALLWAY_ABC")
				{
					if(!SECRET_DOOR_IN_RANGE.secret_door_in_range)
						
						FMODsoundVIBES.wallbang_on = true;
					
					else
					{
						// Inside the secret door's range, the bang also marks the door found.
						// After 0.75 seconds, audiofinished switches the ambience and clears the
						// eyes-closed trigger.
						if(SECRET_DOOR_IN_RANGE.secret_door_in_range)
						{
							FMODsoundVIBES.Sbang_on = true;
							
							MASTER_CONTROL.secretdoorfound = true;
							
							StartCoroutine(audiofinished());
						}
					}
				}
				
				audonce = true;
			}
			
			// aniover is true only before the animation starts, so the offset is placed on the
			// frame contact begins and then held while the frames play.
			if(contact && !maponce && aniover)
			{
				// The footprint's half-width is localScale*10/2. Inside it, the offset runs from
				// 0.5 at the low edge to -(width-0.5) at the high edge. With localScale.x of 0.5
				// the width is 5, so a player 1 unit past the centre gets x = -1 - 2 = -3.
				if(player.transform.position.z <= transform.position.z + transform.localScale.z*10/2 && player.transform.position.z >= transform.position.z - transform.localScale.z*10/2 && player.transform.position.x <= transform.position.x + transform.localScale.x*10/2 && player.transform.position.x >= transform.position.x - transform.localScale.x*10/2)
				{
					if(gameObject.name == "HALLWAY_C_BOT_AX8")
					{
						x = ((player.transform.position.x - transform.position.x)*-1 - (transform.localScale.x*10/2 - 0.5f)) + tweek;
						y = ((player.transform.position.z - transform.position.z)*-1 - (transform.localScale.z*10/2 - 0.5f)) + tweek;
					}
					else
					{
						if(gameObject.name != "HALLWAY_C_BOT_AX8")
						{
							x = (player.transform.position.x - transform.position.x)*-1 - (transform.localScale.x*10/2 - 0.5f);
							y = (player.transform.position.z - transform.position.z)*-1 - (transform.localScale.z*10/2 - 0.5f);
						}
					}
					
					renderer.material.SetTextureOffset("_VIBES", new Vector2(x, y));
				}
				
				// Outside the footprint, the offset on that axis is clamped to the nearest edge
				// value, either 0.5 or -(width-0.5).
				if(player.transform.position.z > transform.position.z + transform.localScale.z*10/2)
				{
					x = (player.transform.position.x - transform.position.x)*-1 - (transform.localScale.x*10/2 - 0.5f);
					y = (transform.localScale.z*10 - 0.5f)*-1;
					
					renderer.material.SetTextureOffset("_VIBES", new Vector2(x, y));
				}
				
				if(player.transform.position.z < transform.position.z - transform.localScale.z*10/2)
				{
					x = (player.transform.position.x - transform.position.x)*-1 - (transform.localScale.x*10/2 - 0.5f);
					y = 0.5f;
					
					renderer.material.SetTextureOffset("_VIBES", new Vector2(x, y));
				}
				
				if(player.transform.position.x > transform.position.x + transform.localScale.x*10/2)
				{
					x = (transform.localScale.x*10 - 0.5f)*-1;
					y = (player.transform.position.z - transform.position.z)*-1 - (transform.localScale.z*10/2 - 0.5f);
					
					renderer.material.SetTextureOffset("_VIBES", new Vector2(x, y));
				}
				
				if(player.transform.position.x < transform.position.x - transform.localScale.x*10/2)
				{
					x = 0.5f;
					y = (player.transform.position.z - transform.position.z)*-1 - (transform.localScale.z*10/2 - 0.5f);
					
					renderer.material.SetTextureOffset("_VIBES", new Vector2(x, y));
				}
				
				// The corner cases come after the single-axis checks, so they overwrite both
				// values with edge values.
				if(player.transform.position.z > transform.position.z + transform.localScale.z*10/2 && player.transform.position.x > transform.position.x + transform.localScale.x*10/2)
				{
					x = (transform.localScale.x*10 - 0.5f)*-1;
					y = (transform.localScale.z*10 - 0.5f)*-1;
					
					renderer.material.SetTextureOffset("_VIBES", new Vector2(x, y));
				}
				
				if(player.transform.position.z < transform.position.z - transform.localScale.z*10/2 && player.transform.position.x < transform.position.x - transform.localScale.x*10/2)
				{
					x = 0.5f;
					y = 0.5f;
					
					renderer.material.SetTextureOffset("_VIBES", new Vector2(x, y));
				}
				
				if(player.transform.position.z > transform.position.z + transform.localScale.z*10/2 && player.transform.position.x < transform.position.x - transform.localScale.x*10/2)
				{
					x = 0.5f;
					y = (transform.localScale.z*10 - 0.5f)*-1;
					
					renderer.material.SetTextureOffset("_VIBES", new Vector2(x, y));
				}

				if(player.transform.position.z < transform.position.z - transform.localScale.z*10/2 && player.transform.position.x > transform.position.x + transform.localScale.x*10/2)
				{
					x = (transform.localScale.x*10 - 0.5f)*-1;
					y = 0.5f;
					
					renderer.material.SetTextureOffset("_VIBES", new Vector2(x, y));
				}
			}
		}
		
		// This is parsed as (contact && start) || yes: starting needs contact, but once the state
		// is yes the animation keeps going after contact ends.
		if(contact && madecontact == "start" || madecontact == "yes")
		{
			aniover = false;
			// loopswitch is yes only while vibbing is set; otherwise the next middle frame hands
			// over midbreak.
			if(Time.time > nextframe)
			{
				loopswitch = "yes";
				
				if(!FMOD_VIBES_ANI.vibbing)
				
				loopswitch = "midbreak";
			}
			
			// Each step needs Time.time to pass nextframe, about a sixtieth of a second after the
			// previous step, and the else chain allows one step per Update.
			if(!(Time.time <= nextframe) && index <= 5)
			{
				frame = RuntimeServices.UnboxInt32(vibestart[index]);
				
				renderer.material.SetTexture("_VIBES", textures[frame]);
				
				index += 1;
				
				once = true;
				
				madecontact = "yes";
				
				nextframe = Time.time + framerate;
			}
			else
			{
				if(!(Time.time <= nextframe) && index == 6)
				{
					// Indices 6 and 7 alternate by counting up and then down, swapping the two
					// middle textures for as long as madecontact stays yes.
					frame = RuntimeServices.UnboxInt32(vibemid[index - 6]);
					
					renderer.material.SetTexture("_VIBES", textures[frame]);
					
					index += 1;
					
					once = true;
					
					madecontact = loopswitch;
					
					nextframe = Time.time + framerate;
				}
				else
				{
					if(Time.time > nextframe == true && index == 7)
					{
						frame = RuntimeServices.UnboxInt32(vibemid[index - 6]);
						
						renderer.material.SetTexture("_VIBES", textures[frame]);
						
						index -= 1;
						
						once = true;
						
						madecontact = loopswitch;
						
						nextframe = Time.time + framerate;
					}
				}
			}
		}
		
		// The next if is the body of this one: from the middle pair, midbreak jumps to the ending
		// when contact is gone or vibbing is off.
		if(!contact || contact && (madecontact == "midbreak" && !FMOD_VIBES_ANI.vibbing))
		
		if(index == 6 && madecontact == "midbreak" || index == 7 && madecontact == "midbreak")
			
			index = 8;
		
		// Textures 8 to 12 show in turn; setting nextframe here keeps the index-13 check below
		// from firing in the same Update.
		if(!(Time.time <= nextframe) && index >= 8 && index < 13)
		{
			frame = RuntimeServices.UnboxInt32(vibeend[index - 8]);
			
			renderer.material.SetTexture("_VIBES", textures[frame]);
			
			index += 1;
			
			nextframe = Time.time + framerate;
		}
		
		if(!(Time.time <= nextframe) && index == 13)
		{
			frame = RuntimeServices.UnboxInt32(vibeend[index - 8]);
			
			renderer.material.SetTexture("_VIBES", textures[frame]);
			
			once = false;
			
			index = 0;
			
			madecontact = "reset";

			return;
		}
		
		// Staying in reset while contact lasts is what keeps a continuing touch from replaying the
		// animation.
		if(!contact && madecontact == "reset" && !FMOD_VIBES_ANI.vibbing)
		{
			madecontact = "start";
			
			audonce = false;
			aniover = true;
		}
	}

	public virtual void OnCollisionEnter(Collision col)
	{
		contact = true;
		nocontact = false;
		
		// Only the first contact point is used. Unity's Vector3 == allows tiny differences, and a
		// normal along neither the x nor the z axis leaves the locater where it was.
		if(col.contacts[0].normal == new Vector3(-1, 0 ,0) || col.contacts[0].normal == new Vector3(1, 0, 0))
		{
			// transform.position returns a copy, so each coordinate is changed on a local Vector3
			// and then assigned back.
			var locaterposx = locater.position;
			locaterposx.x = col.contacts[0].point.x;
			locater.position = locaterposx;
			var locaterposz = locater.position;
			locaterposz.z = col.contacts[0].point.z + 0.2f;
			locater.position = locaterposz;
		}
		else
		{
			if(col.contacts[0].normal == new Vector3(0, 0 ,-1) || col.contacts[0].normal == new Vector3(0, 0, 1))
			{
				var locaterposx = locater.position;
				locaterposx.x = col.contacts[0].point.x - 0.25f;
				locater.position = locaterposx;
				var locaterposz = locater.position;
				locaterposz.z = col.contacts[0].point.z;
				locater.position = locaterposz;
			}
		}
	}

	public virtual void OnCollisionExit(Collision col)
	{
		contact = false;
		
		nocontact = true;
		
		maponce = false;
	}

	public virtual IEnumerator audiofinished()
	{
		yield return new WaitForSeconds(0.75f);
		
		if(Application.loadedLevelName == "MUSEUM_HALLWAY_ABC")
		{
			FMODsound.ambience_off = true;
			
			FMODsound_crowd.crowd_on = true;
			
			EYES_CLOSED_MASTER.eyesclosedtrigger = false;
		}
		else
		{
			if(Application.loadedLevelName == "APARTMENT")
			{
				FMODsound.apart_ambience_off = true;
				
				APART_EYES_CLOSED_MASTER.APARTeyesclosedtrigger = false;
			}
		}
	}

	public virtual void Main()
	{
		looplenght
			= 10;
	}
}
