/*
 * Animates a door as a three-frame strip by moving the "_MainTex" offset in steps of 0.25, and
 * raises door, bell and shop-music sound flags at set frame changes. The trigger callbacks pick a
 * direction by setting open or close after checking the level, the collider's tag and story flags
 * in MASTER_CONTROL. Update then steps one frame every 0.1 s until that direction ends. Start
 * picks the first frame from the door the player last came through.
 */
using System;
using UnityEngine;

[Serializable]
public class DOOR_SCRIPT : MonoBehaviour
{
	private float framerate= 0.1f;


	private float nextframe;


	/// <summary>
	/// Starts at 2 with close set, so a door other than the entry door shows frame 2 on the first
	/// due tick and stops there.
	/// </summary>
	private int frame= 2;


	public GameObject door;


	private bool open;


	private bool close= true;


	/// <summary>
	/// Holds the frame shown before the current one; sounds fire only on a given pair of frames, so
	/// each plays once per pass.
	/// </summary>
	private int lastframe;


	public virtual void Start()
	{
		// For the door the player came in through, the closing pass plays from frame 0 instead of
		// showing only frame 2.
		if (MASTER_CONTROL.doorEntered == "APARTMENT" && gameObject.name == "DOOR_APART_IN")
		{
			frame = 0;
			close = true;
		}
		else if (MASTER_CONTROL.doorEntered == "HALLWAY" && gameObject.name == "DOOR_APART_OUT")
		{
			frame = 0;
			close = true;
		}
		else if (MASTER_CONTROL.doorEntered == "TO_HALLWAY_FROM_OUTSIDE" && gameObject.name == "TO_OUTSIDE_APART")
		{
			frame = 0;
			close = true;
		}
		else if (MASTER_CONTROL.doorEntered == "TO_OUTSIDE_APART" && gameObject.name == "TO_HALLWAY_FROM_OUTSIDE")
		{
			frame = 0;
			close = true;
		}
		else if (MASTER_CONTROL.doorEntered == "TO_OUTSIDE_SHOP" && gameObject.name == "SHOP_IN" && !MASTER_CONTROL.onbike && !MASTER_CONTROL.onoldbike)
		{
			frame = 0;
			close = true;
		}
		else if (MASTER_CONTROL.doorEntered == "SHOP" && gameObject.name == "SHOP_OUT")
		{
			frame = 0;
			close = true;
		}
		else if (MASTER_CONTROL.doorEntered == "MAIN_GALLERY" && gameObject.name == "MUSEUM_MAIN_DOOR_OUT")
		{
			frame = 0;
			close = true;
		}
		else if (MASTER_CONTROL.doorEntered == "MUSEUM_MAIN_DOOR_OUT" && gameObject.name == "MUSEUM_IN")
		{
			frame = 0;
			close = true;
		}
	}


	public virtual void Update()
	{
		if (close)
		{
			if (Time.time > nextframe)
			{
				// An opening pass leaves frame at -1, so it is bumped to 0 before a new closing
				// pass.
				if (frame == -1)
				{
					frame++;
				}
				if (frame < 3)
				{
					if (gameObject.name == "SHOP_IN" && frame == 1 && lastframe == 0)
					{
						FMODsound_SHOP_MUS.shop_door_open = 1f;
					}
					if (gameObject.name == "SHOP_OUT" || gameObject.name == "SHOP_IN")
					{
						if (frame == 1 && lastframe == 0)
						{
							FMODsound.dingding = true;
						}
					}
					// The door-closed sound plays as frame 2 follows frame 1, unless the apartment
					// eyes-closed flag is set.
					if (frame == 2 && lastframe == 1 && !MASTER_CONTROL.APARTeyesclosed)
					{
						FMODsound.doorclosed = true;
					}
					door.renderer.material.SetTextureOffset("_MainTex", new Vector2(0f, 0.25f * frame));
					lastframe = frame;
					frame++;
					nextframe = Time.time + framerate;
					// Frame 3 ends the closing pass; the opening branch turns 3 back into 2.
					if (frame == 3)
					{
						close = false;
					}
				}
			}
		}
		else if (open)
		{
			if (Time.time > nextframe)
			{
				if (frame == 3)
				{
					frame--;
				}
				// Counts down 2, 1, 0 and stops at -1; a reversal partway through carries on from
				// the frame the other direction left.
				if (frame <= 2 && frame > -1)
				{
					if (gameObject.name == "SHOP_IN" && frame == 1 && lastframe == 2)
					{
						FMODsound_SHOP_MUS.shop_mus_on = true;
						FMODsound_SHOP_MUS.shop_door_open = 0f;
					}
					if (gameObject.name == "SHOP_OUT" || gameObject.name == "SHOP_IN")
					{
						if (frame == 1 && lastframe == 2)
						{
							FMODsound.dingding2 = true;
						}
					}
					if (frame == 1 && lastframe == 2 && !MASTER_CONTROL.APARTeyesclosed)
					{
						FMODsound.dooropen = true;
					}
					door.renderer.material.SetTextureOffset("_MainTex", new Vector2(0f, 0.25f * frame));
					lastframe = frame;
					frame--;
					nextframe = Time.time + framerate;
					if (frame == -1)
					{
						open = false;
					}
				}
			}
		}
	}


	public virtual void OnTriggerEnter(Collider col)
	{
		// Outside the six listed levels, any collider tagged PLAYER opens the door; those six
		// levels follow their own rules below.
		if (Application.loadedLevelName != "HALLWAY" && Application.loadedLevelName != "MUSEUM_HALLWAY_ABC" && Application.loadedLevelName != "OUTSIDE_SHOP" && Application.loadedLevelName != "SHOP" && Application.loadedLevelName != "OUTSIDE_G&M" && col.tag == "PLAYER" && Application.loadedLevelName != "MAIN_GALLERY")
		{
			open = true;
			close = false;
		}
		else
		{
			if (Application.loadedLevelName == "MAIN_GALLERY")
			{
				// PHYSICAL_PRESENCE opens the gallery door, while the player is kept out when
				// maindoorjammed is set; the return keeps the gallery out of the later branches.
				if (col.tag == "PLAYER" || col.tag == "PHYSICAL_PRESENCE")
				{
					if (col.tag == "PHYSICAL_PRESENCE")
					{
						open = true;
						close = false;
					}
					else if (col.tag == "PLAYER" && !MASTER_CONTROL.maindoorjammed)
					{
						open = true;
						close = false;
					}
				}
				return;
			}
			if (Application.loadedLevelName == "HALLWAY")
			{
				// The outside door needs the keys; the first opening uses them up, playing the
				// item sound and removing the keys icon.
				if (gameObject.name == "TO_OUTSIDE_APART" && MASTER_CONTROL.got_keys)
				{
					if (!MASTER_CONTROL.keys_used)
					{
						FMODsound.item_used = true;
						Destroy(GameObject.FindWithTag("KEYS_ICON"));
						MASTER_CONTROL.keys_used = true;
					}
					open = true;
					close = false;
				}
				else if (gameObject.name != "TO_OUTSIDE_APART")
				{
					open = true;
					close = false;
				}
			}
			else if (Application.loadedLevelName == "OUTSIDE_SHOP" && !MASTER_CONTROL.onbike && !MASTER_CONTROL.onoldbike && col.tag == "PLAYER" || col.tag == "PHYSICAL_PRESENCE")
			{
				open = true;
				close = false;
			}
			else if (Application.loadedLevelName == "SHOP" && MASTER_CONTROL.gotmilk && MASTER_CONTROL.paidformilk && col.tag == "PLAYER")
			{
				open = true;
				close = false;
			}
			else if (Application.loadedLevelName == "SHOP" && !MASTER_CONTROL.gotmilk && !MASTER_CONTROL.paidformilk && col.tag == "PLAYER")
			{
				open = true;
				close = false;
			}
			else if (Application.loadedLevelName == "OUTSIDE_G&M" && col.tag == "PLAYER" && !MASTER_CONTROL.onbike && !MASTER_CONTROL.onoldbike && MASTER_CONTROL.gotticket)
			{
				if (!MASTER_CONTROL.usedticket)
				{
					FMODsound.item_used = true;
					Destroy(GameObject.FindWithTag("TICKET_ICON"));
					MASTER_CONTROL.usedticket = true;
				}
				open = true;
				close = false;
			}
		}
	}


	public virtual void OnTriggerExit(Collider col)
	{
		// Mirrors the entry rules to start the closing pass. By precedence, a PHYSICAL_PRESENCE
		// exit closes the door in every level, and a PLAYER exit closes it outside the three
		// listed levels.
		if (Application.loadedLevelName != "OUTSIDE_SHOP" && Application.loadedLevelName != "SHOP" && Application.loadedLevelName != "OUTSIDE_G&M" && col.tag == "PLAYER" || col.tag == "PHYSICAL_PRESENCE")
		{
			open = false;
			close = true;
		}
		else if (Application.loadedLevelName == "OUTSIDE_SHOP" && !MASTER_CONTROL.onbike && !MASTER_CONTROL.onoldbike && col.tag == "PLAYER" || col.tag == "PHYSICAL_PRESENCE")
		{
			open = false;
			close = true;
		}
		else if (Application.loadedLevelName == "SHOP" && MASTER_CONTROL.gotmilk && MASTER_CONTROL.paidformilk && col.tag == "PLAYER")
		{
			open = false;
			close = true;
		}
		else if (Application.loadedLevelName == "SHOP" && !MASTER_CONTROL.gotmilk && !MASTER_CONTROL.paidformilk && col.tag == "PLAYER")
		{
			open = false;
			close = true;
		}
		else if (Application.loadedLevelName == "OUTSIDE_G&M" && col.tag == "PLAYER" && !MASTER_CONTROL.onbike && !MASTER_CONTROL.onoldbike && MASTER_CONTROL.gotticket)
		{
			open = false;
			close = true;
		}
	}


	public virtual void Main()
	{
	}


}
