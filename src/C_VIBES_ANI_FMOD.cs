/*
 * Drives a floor ripple on a surface the player collides with. On contact it raises a one-shot
 * sound flag chosen by the object's name, shifts the "_VIBES" texture offset so the ripple sits
 * under the player, and plays a flipbook over texture indices 0 to 13. The flipbook is a small
 * state machine kept in the string madecontact ("start", "yes", "midbreak", "reset") together with
 * index and nextframe. The collision callbacks only set the contact flag and place the locater,
 * and Update does the rest. The static vibbing_c holds the middle frames in a loop, and while it
 * is true the sound and offset steps are skipped.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class C_VIBES_ANI_FMOD : MonoBehaviour
{
	public GameObject player;


	public Transform locater;


	private float x;


	private float y;


	public float MainX;


	public float MainY;


	private bool maponce;


	/// <summary>
	/// Seconds between flipbook frames, one sixtieth of a second; each advance sets nextframe to
	/// Time.time plus this.
	/// </summary>
	private float framerate= 0.016666668f;


	private float nextframe;


	private float attack;


	private float decay;


	private float soundlenght0= 3f;


	private float looplenght;


	/// <summary>
	/// Copied into madecontact after each middle frame: "yes" keeps the 6/7 loop going, and
	/// "midbreak" hands over to the end frames.
	/// </summary>
	private string loopswitch= "yes";


	public Texture[] textures;


	private bool contact;


	private bool nocontact= true;


	private bool once;


	private bool audonce;


	/// <summary>
	/// Offset tracking runs only while this is true, so the offset is set in the tick contact
	/// begins and then held until the flipbook has reset and contact has ended.
	/// </summary>
	private bool aniover= true;


	private string madecontact= "start";


	/// <summary>
	/// Boxed texture indices read with index 0 to 5; vibemid is read with index - 6 and vibeend
	/// with index - 8, so index runs from 0 to 13 across the three lists.
	/// </summary>
	private UnityScript.Lang.Array vibestart= new UnityScript.Lang.Array(new object[]
	{
		0,
		1,
		2,
		3,
		4,
		5
	});


	private UnityScript.Lang.Array vibemid= new UnityScript.Lang.Array(new object[]
	{
		6,
		7
	});


	private UnityScript.Lang.Array vibeend= new UnityScript.Lang.Array(new object[]
	{
		8,
		9,
		10,
		11,
		12,
		13
	});


	private int index;


	private int frame;


	private float timecheck;


	private float poo;


	/// <summary>
	/// Static and shared by every instance; while true, the middle frames loop and the
	/// first-contact sound and offset steps are skipped.
	/// </summary>
	[NonSerialized]
	public static bool vibbing_c;


	/// <summary>
	/// Added to both offset axes, and only for the object named HALLWAY_C_BOT_AX8.
	/// </summary>
	public float tweek;


	public C_VIBES_ANI_FMOD()
	{
		attack = framerate;
		decay = framerate;
	}


	/// <summary>
	/// Shows frame 0 and enters "reset" rather than "start", so Update's last block must see no
	/// contact and vibbing_c false before a collision can start the flipbook and re-arm the sound.
	/// </summary>
	public virtual void OnEnable()
	{
		frame = 0;
		renderer.material.SetTexture("_VIBES", this.textures[frame]);
		once = false;
		index = 0;
		madecontact = "reset";
	}


	public virtual void Awake()
	{
		// Update reads player's position during offset tracking, so an object tagged PLAYER must
		// exist when this wakes.
		player = GameObject.FindWithTag("PLAYER") as GameObject;
	}


	public virtual void Update()
	{
		// Tiles "_VIBES" ten times per unit of local scale, the same factor of ten used below to
		// turn scale into world extents.
		renderer.material.SetTextureScale("_VIBES", new Vector2(transform.localScale.x * 10f, transform.localScale.z * 10f));
		if (!vibbing_c)
		{
			// Runs once per contact: audonce is set after the level check, so it is consumed
			// outside APARTMENT too, and only the re-arm block clears it.
			if (contact && !audonce)
			{
				if (Application.loadedLevelName == "APARTMENT")
				{
					if (gameObject.name == "TV_AUD")
					{
						FMODsoundVIBES.tvbang_on = true;
					}
					else if (gameObject.name == "COFFEETABLE_AUD")
					{
						FMODsoundVIBES.coffeetablebang_on = true;
					}
					else if (gameObject.name == "COUCH_AUD")
					{
						FMODsoundVIBES.couchbang_on = true;
					}
					else if (gameObject.name == "BED_AUD")
					{
						FMODsoundVIBES.bedbang_on = true;
					}
					else if (gameObject.name == "DRAWER_AUD")
					{
						FMODsoundVIBES.drawerbang_on = true;
					}
					else if (gameObject.name == "BOOKSHELF_AUD")
					{
						FMODsoundVIBES.bookshelfbang_on = true;
					}
					else if (gameObject.name == "CHAIR_AUD")
					{
						FMODsoundVIBES.chairbang_on = true;
					}
					else if (gameObject.name == "SINK_AUD")
					{
						FMODsoundVIBES.sinkbang_on = true;
					}
					else if (gameObject.name == "COOKER_AUD")
					{
						FMODsoundVIBES.cookerbang_on = true;
					}
					else if (gameObject.name == "KITCHEN_TABLE_AUD")
					{
						FMODsoundVIBES.kitchenbang_on = true;
					}
					else if (gameObject.name == "WALL_BOT_AUD" || gameObject.name == "WALL_TOP_AUD")
					{
						FMODsoundVIBES.c_apartwallbang_on = true;
					}
					// With the keys in range, contact sets the keys sound and got_keys, then
					// audiofinished turns the ambience off after its wait.
					if (KEYS_IN_RANGE.keys_in_range)
					{
						FMODsoundVIBES.keys_on = true;
						MASTER_CONTROL.got_keys = true;
						StartCoroutine(audiofinished());
					}
				}
				audonce = true;
			}
			// Inside the footprint the offset is -(player - centre) - (halfExtent - 0.5). With
			// localScale.x of 1 the half-extent is 5, so the player at the centre gives -4.5, at
			// the +x edge -9.5 and at the -x edge 0.5. The blocks that follow clamp to those edge
			// values when the player is outside on a side or a corner.
			if (contact && !maponce && aniover)
			{
				if (player.transform.position.z <= transform.position.z + transform.localScale.z * 10f / 2f)
				{
					if (player.transform.position.z >= transform.position.z - transform.localScale.z * 10f / 2f)
					{
						if (player.transform.position.x <= transform.position.x + transform.localScale.x * 10f / 2f)
						{
							if (player.transform.position.x >= transform.position.x - transform.localScale.x * 10f / 2f)
							{
								if (gameObject.name == "HALLWAY_C_BOT_AX8")
								{
									x = (player.transform.position.x - transform.position.x) * -1f - (transform.localScale.x * 10f / 2f - 0.5f) + tweek;
									y = (player.transform.position.z - transform.position.z) * -1f - (transform.localScale.z * 10f / 2f - 0.5f) + tweek;
								}
								else if (gameObject.name != "HALLWAY_C_BOT_AX8")
								{
									x = (player.transform.position.x - transform.position.x) * -1f - (transform.localScale.x * 10f / 2f - 0.5f);
									y = (player.transform.position.z - transform.position.z) * -1f - (transform.localScale.z * 10f / 2f - 0.5f);
								}
								renderer.material.SetTextureOffset("_VIBES", new Vector2(x, y));
							}
						}
					}
				}
				// Each outside case uses the edge value for the axis that is out of range; the
				// corner checks after these overwrite the side results when both axes are out.
				if (player.transform.position.z > transform.position.z + transform.localScale.z * 10f / 2f)
				{
					x = (player.transform.position.x - transform.position.x) * -1f - (transform.localScale.x * 10f / 2f - 0.5f);
					y = (transform.localScale.z * 10f - 0.5f) * -1f;
					renderer.material.SetTextureOffset("_VIBES", new Vector2(x, y));
				}
				if (player.transform.position.z < transform.position.z - transform.localScale.z * 10f / 2f)
				{
					x = (player.transform.position.x - transform.position.x) * -1f - (transform.localScale.x * 10f / 2f - 0.5f);
					y = 0.5f;
					renderer.material.SetTextureOffset("_VIBES", new Vector2(x, y));
				}
				if (player.transform.position.x > transform.position.x + transform.localScale.x * 10f / 2f)
				{
					x = (transform.localScale.x * 10f - 0.5f) * -1f;
					y = (player.transform.position.z - transform.position.z) * -1f - (transform.localScale.z * 10f / 2f - 0.5f);
					renderer.material.SetTextureOffset("_VIBES", new Vector2(x, y));
				}
				if (player.transform.position.x < transform.position.x - transform.localScale.x * 10f / 2f)
				{
					x = 0.5f;
					y = (player.transform.position.z - transform.position.z) * -1f - (transform.localScale.z * 10f / 2f - 0.5f);
					renderer.material.SetTextureOffset("_VIBES", new Vector2(x, y));
				}
				if (player.transform.position.z > transform.position.z + transform.localScale.z * 10f / 2f)
				{
					if (player.transform.position.x > transform.position.x + transform.localScale.x * 10f / 2f)
					{
						x = (transform.localScale.x * 10f - 0.5f) * -1f;
						y = (transform.localScale.z * 10f - 0.5f) * -1f;
						renderer.material.SetTextureOffset("_VIBES", new Vector2(x, y));
					}
				}
				if (player.transform.position.z < transform.position.z - transform.localScale.z * 10f / 2f)
				{
					if (player.transform.position.x < transform.position.x - transform.localScale.x * 10f / 2f)
					{
						x = 0.5f;
						y = 0.5f;
						renderer.material.SetTextureOffset("_VIBES", new Vector2(x, y));
					}
				}
				if (player.transform.position.z > transform.position.z + transform.localScale.z * 10f / 2f)
				{
					if (player.transform.position.x < transform.position.x - transform.localScale.x * 10f / 2f)
					{
						x = 0.5f;
						y = (transform.localScale.z * 10f - 0.5f) * -1f;
						renderer.material.SetTextureOffset("_VIBES", new Vector2(x, y));
					}
				}
				if (player.transform.position.z < transform.position.z - transform.localScale.z * 10f / 2f)
				{
					if (player.transform.position.x > transform.position.x + transform.localScale.x * 10f / 2f)
					{
						x = (transform.localScale.x * 10f - 0.5f) * -1f;
						y = 0.5f;
						renderer.material.SetTextureOffset("_VIBES", new Vector2(x, y));
					}
				}
			}
		}
		// && binds tighter than ||, so "start" needs contact to begin, while "yes" keeps the
		// flipbook running after contact ends.
		if (contact && madecontact == "start" || madecontact == "yes")
		{
			aniover = false;
			// Refreshed only when a frame is due; with vibbing_c false this becomes "midbreak", so
			// the middle shows texture 6 once and then moves to the end frames, skipping 7.
			if (Time.time > nextframe)
			{
				loopswitch = "yes";
				if (!vibbing_c)
				{
					loopswitch = "midbreak";
				}
			}
			if (Time.time > nextframe && index <= 5)
			{
				frame = Boo.Lang.Runtime.RuntimeServices.UnboxInt32(vibestart[index]);
				renderer.material.SetTexture("_VIBES", this.textures[frame]);
				index++;
				once = true;
				madecontact = "yes";
				nextframe = Time.time + framerate;
			}
			else if (Time.time > nextframe && index == 6)
			{
				frame = Boo.Lang.Runtime.RuntimeServices.UnboxInt32(vibemid[index - 6]);
				renderer.material.SetTexture("_VIBES", this.textures[frame]);
				index++;
				once = true;
				madecontact = loopswitch;
				nextframe = Time.time + framerate;
				
			}
			else if (Time.time > nextframe && index == 7)
			{
				frame = Boo.Lang.Runtime.RuntimeServices.UnboxInt32(vibemid[index - 6]);
				renderer.material.SetTexture("_VIBES", this.textures[frame]);
				index--;
				once = true;
				madecontact = loopswitch;
				nextframe = Time.time + framerate;
			}
		}
		// End frames run during contact, or after it once the loop has broken with vibbing_c
		// false; index 6 or 7 in "midbreak" jumps straight to 8.
		if (contact || (!contact && madecontact == "midbreak" && !vibbing_c))
		{
			if (index == 6 && madecontact == "midbreak" || index == 7 && madecontact == "midbreak")
			{
				index = 8;
			}
			if (Time.time > nextframe && index >= 8 && index < 13)
			{
				frame = Boo.Lang.Runtime.RuntimeServices.UnboxInt32(vibeend[index - 8]);
				renderer.material.SetTexture("_VIBES", this.textures[frame]);
				index++;
				nextframe = Time.time + framerate;
			}
			// The last frame rewinds index to 0 and enters "reset"; the return leaves the re-arm
			// block to a later tick.
			if (Time.time > nextframe && index == 13)
			{
				frame = Boo.Lang.Runtime.RuntimeServices.UnboxInt32(vibeend[index - 8]);
				renderer.material.SetTexture("_VIBES", this.textures[frame]);
				once = false;
				index = 0;
				madecontact = "reset";
				return;
			}
		}
		// Re-arms once contact is gone and vibbing_c is false, making the sound, the offset
		// tracking and the "start" state available for the next collision.
		if (!contact && madecontact == "reset" && !vibbing_c)
		{
			madecontact = "start";
			audonce = false;
			aniover = true;
		}
	}


	/// <summary>
	/// Only normals equal to one of the four horizontal axis vectors move the locater to the first
	/// contact point, with a fixed nudge on the other axis: +0.2 on z or -0.25 on x.
	/// </summary>
	public virtual void OnCollisionEnter(Collision col)
	{
		contact = true;
		nocontact = false;
		if (col.contacts[0].normal == new Vector3(-1f, 0f, 0f) || col.contacts[0].normal == new Vector3(1f, 0f, 0f))
		{
			// Transform.position returns a copy, so each change has to be written back.
			Vector3 position = this.locater.position;
			position.x = col.contacts[0].point.x;
			this.locater.position = position;
			position = this.locater.position;
			position.z = col.contacts[0].point.z + 0.2f;
			this.locater.position = position;
		}
		else if (col.contacts[0].normal == new Vector3(0f, 0f, -1f) || col.contacts[0].normal == new Vector3(0f, 0f, 1f))
		{
			Vector3 position = this.locater.position;
			position.x = col.contacts[0].point.x - 0.25f;
			this.locater.position = position;
			position = this.locater.position;
			position.z = col.contacts[0].point.z;
			this.locater.position = position;
		}
	}


	public virtual void OnCollisionExit(Collision col)
	{
		// Clearing contact lets the end frames finish and the re-arm block run; maponce is cleared
		// for the next contact.
		contact = false;
		nocontact = true;
		maponce = false;
	}


	/// <summary>
	/// Waits 0.75 s, then, depending on the level, turns the ambience off and clears the
	/// eyes-closed trigger; the apartment waits one more second, 1.75 s in total.
	/// </summary>
	public virtual IEnumerator audiofinished()
	{
		yield return new WaitForSeconds(0.75f);
		if (Application.loadedLevelName == "MUSEUM_HALLWAY_ABC")
		{
			FMODsound.ambience_off = true;
			EYES_CLOSED_MASTER.eyesclosedtrigger = false;
		}
		else if (Application.loadedLevelName == "APARTMENT")
		{
			yield return new WaitForSeconds(1f);
			FMODsound.apart_ambience_off = true;
			APART_EYES_CLOSED_MASTER.APARTeyesclosedtrigger = false;
		}
		yield break;
	}


	public virtual void Main()
	{
		this.looplenght = 10f;
	}


}
