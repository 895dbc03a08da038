/*
 * Keeps the game's progress in static fields, which outlive scene loads, and rebuilds each scene
 * from them when it loads. Awake branches on the loaded scene name: it restores props such as the
 * bicycle, snail, cart and ticket, re-creates the inventory icons, and places the player according
 * to doorEntered and the bike flags. Start fades the ambient light in on a first arrival. Update
 * adds icons as items are gained, handles the Jump button for getting on and off a bike, and
 * spawns a parked bicycle once per scene visit. Other scripts set most of these flags, and this
 * class reacts to them.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class MASTER_CONTROL : MonoBehaviour
{
	
	[System.NonSerialized]
	public static bool neveronbike = true;
	/// <summary>
	/// Incremented in every Awake. The shown code never reads or resets it, so it counts the
	/// instances awakened since the statics were set up.
	/// </summary>
	public static int keeper;
	[System.NonSerialized]
	public static string doorEntered;
	[System.NonSerialized]
	public static object bikepos;
	/// <summary>
	/// The newer bicycle, spawned before the milk is bought and outside the two shop scenes.
	/// oldbike_prefab is used at OUTSIDE_SHOP and OUTSIDE_G&amp;M once gotmilk is set.
	/// </summary>
	public GameObject prefab;
	public GameObject oldbike_prefab;
	/// <summary>
	/// Found by tag in Awake in every scene except TITLE_SCREEN. Update reads its position to
	/// decide where a dismounted bike is parked.
	/// </summary>
	public Transform player;
	[System.NonSerialized]
	public static bool robin1once;
	[System.NonSerialized]
	public static string bikelocation;
	[System.NonSerialized]
	public static bool onbike;
	[System.NonSerialized]
	public static bool onoldbike;
	[System.NonSerialized]
	public static Vector3 bikevector;
	[System.NonSerialized]
	public static bool killedstate;
	[System.NonSerialized]
	public static bool rangeonce;
	/// <summary>
	/// An instance field, so it resets with each scene's new instance. It limits the parked-bike
	/// spawn to once per visit, and dismounting clears it so the bike appears where it was just
	/// left.
	/// </summary>
	public bool once;
	[System.NonSerialized]
	public static bool outsideshoparrived;
	[System.NonSerialized]
	public static bool killedoutsideshop;
	[System.NonSerialized]
	public static bool oldbikeonce;

	
	
	[System.NonSerialized]
	public static bool gotmilk;
	[System.NonSerialized]
	public static bool buyingmilk;
	[System.NonSerialized]
	public static bool paidformilk;

	public GameObject milkicon_prefab;

	[System.NonSerialized]
	public static bool milk_icon_posted;

	
	[System.NonSerialized]
	public static bool gotticket;
	public GameObject ticketicon_prefab;
	
	[System.NonSerialized]
	public static bool ticket_icon_posted;
	public GameObject ticket_prefab;
	
	[System.NonSerialized]
	public static bool snailexists = true;
	
	[System.NonSerialized]
	public static bool usedticket;
	[System.NonSerialized]
	public static bool birdhasflown;
	[System.NonSerialized]
	public static Vector3 ticketposition;
	[System.NonSerialized]
	public static bool tickeronground;
	[System.NonSerialized]
	public static bool flowersgrown;
	[System.NonSerialized]
	public static bool cartremoved;
	[System.NonSerialized]
	public static bool outsideGMarrived;
	[System.NonSerialized]
	public static bool janitor_exists;
	[System.NonSerialized]
	public static bool maindoorjammed;
	[System.NonSerialized]
	public static bool cart_in_hall;
	[System.NonSerialized]
	public static bool cart_gunshot;
	public GameObject cart_prefab;
	
	/// <summary>
	/// The icons are parented to this camera, so they keep a fixed screen spot. A local z of 9 puts
	/// them in front of it.
	/// </summary>
	public Camera iconparent;
	
	[System.NonSerialized]
	public static bool secretdoorfound;
	[System.NonSerialized]
	public static bool eyesclosed;
	[System.NonSerialized]
	public static bool secretdoorcomplete;
	[System.NonSerialized]
	public static bool conversation_over;
	[System.NonSerialized]
	public static string player_select;
	public GameObject banana_prefab;
	[System.NonSerialized]
	public static bool fadeout;
	[System.NonSerialized]
	public static bool combination_acquired;
	public GameObject fiveicon_prefab;
	[System.NonSerialized]
	public static bool gotfive;
	[System.NonSerialized]
	public static bool five_icon_posted;
	public GameObject threeicon_prefab;
	[System.NonSerialized]
	public static bool gotthree;
	[System.NonSerialized]
	public static bool three_icon_posted;
	public GameObject eighticon_prefab;
	[System.NonSerialized]
	public static bool goteight;
	[System.NonSerialized]
	public static bool eight_icon_posted;
	[System.NonSerialized]
	public static Vector3 snailposition = new Vector3(.75f,1,-1.6f);
	[System.NonSerialized]
	public static bool needcombination;
	[System.NonSerialized]
	public static bool combination_used;
	[System.NonSerialized]
	public static bool got_keys;
	[System.NonSerialized]
	public static bool keys_icon_posted;
	[System.NonSerialized]
	public static bool keys_used;
	public GameObject keyicon_prefab;
	[System.NonSerialized]
	public static bool APARTeyesclosed;
	public Transform techno_pos;
	public GameObject snail_prefab;
	[System.NonSerialized]
	public static bool grass_is_green;

	// Use this for initialization
	public virtual void Awake()
	{
		// Counts this instance before anything else runs.
		keeper ++;
		// Drops any fade request left over from the previous scene so it does not fire here.
		fadeout = false;
		// The title screen has no object tagged PLAYER, so the lookup is skipped there.
		if (Application.loadedLevelName != "TITLE_SCREEN")
		{
			player = GameObject.FindWithTag("PLAYER").transform;
		}
		if (Application.loadedLevelName == "HALLWAY")
		{
			FMODsound_football.football_pause_off = true;
			if (!CIRCUIT_DOOR.circuidoorlocked)
			{
				// The spread differs by scene: 0.6 here and 0.01 in APARTMENT. Both are set only
				// while CIRCUIT_DOOR.circuidoorlocked is false.
				FMODsound_techno.techno_spread = 0.6f;
				if (GameObject.FindWithTag("TECHNO").transform != null)
				{
					techno_pos = GameObject.FindWithTag("TECHNO").transform;
					techno_pos.position = new Vector3(- 5,1,0);
				}
				FMODsound_techno.techno_on = true;
			}
			FMODsound_football.neigh_door_open = 0;
			FMODsound_football.footballon = true;
		}
		else if (Application.loadedLevelName == "NIGHTMARE_WORLD")
		{
			// Clears all three digits and their icon flags, so they must be collected again on
			// every visit. Update re-posts each icon as its digit is gained.
			combination_acquired = false;
			gotfive = false;
			five_icon_posted = false;
			gotthree = false;
			three_icon_posted = false;
			goteight = false;
			eight_icon_posted = false;
		}
		else if (Application.loadedLevelName == "APARTMENT")
		{
			if (player_select == "PLAYER")
			{
				// Arriving as "PLAYER" resets the hint counter to 0.
				HINT_ARROWS.hint_counter = 0;
				FMODsound_football.football_pause_on = true;
			}
			if (!CIRCUIT_DOOR.circuidoorlocked)
			{
				FMODsound_techno.techno_spread = 0.01f;
				if (GameObject.FindWithTag("TECHNO").transform != null)
				{
					techno_pos.position = new Vector3(0,1,0);
				}
				FMODsound_techno.techno_on = true;
			}
			if (player_select == "BANANA")
			{
				// Cycles the counter through 0 to 3: from 3 it goes to 4 and wraps to 0.
				HINT_ARROWS.hint_counter += 1;
				if (HINT_ARROWS.hint_counter > 3)
				{
					HINT_ARROWS.hint_counter = 0;
				}
				// The banana replaces the player. The text controller and player are hidden, and
				// reloadtitlescreen returns to the title about 14 seconds later.
				Object.Instantiate(banana_prefab, new Vector3(0,1,0), Quaternion.Euler(0,180,0));
				GameObject.FindWithTag("TEXT_CONTROL").SetActive(false);
				GameObject.FindWithTag("PLAYER").SetActive(false);
				StartCoroutine(reloadtitlescreen());
			}
		}
		else if (Application.loadedLevelName == "OUTSIDE_SHOP")
		{
			// A return visit only re-places the player at (-2.25,1,2). A first arrival sets the
			// player riding the new bike: rangeonce is true, speed is 3 and bikelocation is this
			// scene.
			if (outsideshoparrived)
			{
				GameObject.FindWithTag("PLAYER").transform.parent = null;
				GameObject.FindWithTag("PLAYER").transform.position = new Vector3(-2.25f,1,2);
			}
			else if (!outsideshoparrived)
			{
				bikelocation = Application.loadedLevelName;
				neveronbike = false;
				onbike = true;
				bikevector = new Vector3(0,0,0);
				killedstate = false;
				rangeonce = true;
				PLAYER_SCRIPT.speed = 3;
			}
			// A player killed here restarts at (-2.25,1,2) before the milk is bought and at
			// (2.5,1,-2) after. Only the old-bike branches restore speed 3. Each branch clears
			// killedoutsideshop.
			if (!gotmilk)
			{
				if (killedoutsideshop && onbike && !onoldbike)
				{
					GameObject.FindWithTag("PLAYER").transform.parent = null;
					GameObject.FindWithTag("PLAYER").transform.position = new Vector3(-2.25f,1,2);
					PLAYER_SCRIPT.lastmove = "right";
					killedoutsideshop = false;
				}
				else if (killedoutsideshop && !onbike && !onoldbike)
				{
					GameObject.FindWithTag("PLAYER").transform.parent = null;
					GameObject.FindWithTag("PLAYER").transform.position = new Vector3(-2.25f,1,2);
					PLAYER_SCRIPT.lastmove = "right";
					killedoutsideshop = false;
				}
				else if (killedoutsideshop && onoldbike && !onbike)
				{
					PLAYER_SCRIPT.speed = 3;
					GameObject.FindWithTag("PLAYER").transform.parent = null;
					GameObject.FindWithTag("PLAYER").transform.position = new Vector3(-2.25f,1,2);
					PLAYER_SCRIPT.lastmove = "right";
					killedoutsideshop = false;
				}
			}
			else if (gotmilk)
			{
				if (killedoutsideshop && onbike && !onoldbike)
				{
					GameObject.FindWithTag("PLAYER").transform.parent = null;
					GameObject.FindWithTag("PLAYER").transform.position = new Vector3(2.5f,1,-2);
					PLAYER_SCRIPT.lastmove = "right";
					killedoutsideshop = false;
				}
				else if (killedoutsideshop && !onbike && !onoldbike)
				{
					GameObject.FindWithTag("PLAYER").transform.parent = null;
					GameObject.FindWithTag("PLAYER").transform.position = new Vector3(2.5f,1,-2);
					PLAYER_SCRIPT.lastmove = "right";
					killedoutsideshop = false;
				}
				else if (killedoutsideshop && onoldbike && !onbike)
				{
					PLAYER_SCRIPT.speed = 3;
					GameObject.FindWithTag("PLAYER").transform.parent = null;
					GameObject.FindWithTag("PLAYER").transform.position = new Vector3(2.5f,1,-2);
					PLAYER_SCRIPT.lastmove = "right";
					killedoutsideshop = false;
				}
			}
		}
		else if (Application.loadedLevelName == "OUTSIDE_APART")
		{
			if (neveronbike)
			{
				// Before the first ride, the bicycle waits at (1.15,1,0). Renaming it drops the
				// "(Clone)" suffix that Instantiate adds.
				bikepos = new Vector3(1.15f,1,0);
				GameObject bicycle;
				bicycle = ((GameObject)(Instantiate(prefab, (Vector3)bikepos, Quaternion.Euler(0,180,0))));
				bicycle.name = "BICYCLE";
			}
		}
		else if (Application.loadedLevelName == "OUTSIDE_G&M")
		{
			if (outsideGMarrived)
			{
				GameObject.FindWithTag("PLAYER").transform.parent = null;
				GameObject.FindWithTag("PLAYER").transform.position = new Vector3(-2.25f,1,2);
			}
			else if (!outsideGMarrived)
			{
				// A first arrival here puts the player on the old bike with the milk already
				// bought. oldbikeonce is set so that Update later respawns the parked old bike at
				// bikevector, which starts at (4.7,1,-2).
				gotmilk = true;
				bikelocation = Application.loadedLevelName;
				oldbikeonce = true;
				neveronbike = false;
				onoldbike = true;
				onbike = false;
				bikevector = new Vector3(4.7f,1f,-2f);
				killedstate = false;
				rangeonce = true;
				PLAYER_SCRIPT.speed = 3;
			}
			if (snailexists)
			{
				GameObject snail;
				snail = ((GameObject)(Instantiate(snail_prefab, snailposition, Quaternion.Euler(0,180,0))));
				// The snail has no parent, so its local position equals the spawn position.
				snail.transform.localPosition = snailposition;
			}
		}
		else if (Application.loadedLevelName == "CYCLING_TO_SHOP")
		{
			float bikeZ;
			bikeZ = bikevector.z;
			float mappedZ;
			// Maps bikevector.z from [-3.06,0.22] onto [-0.6,3.5]. InverseLerp clamps, so values
			// out of range stick to the ends. Example: bikeZ -1.42 gives t=0.5, and
			// z=-0.6+0.5*4.1=1.45.
			mappedZ = Mathf.Lerp(- 0.6f,3.5f,Mathf.InverseLerp(- 3.06f,0.22f,bikeZ));
			float newZ;
			newZ = mappedZ;
			Vector3 playerPos;
			playerPos = GameObject.FindWithTag("PLAYER").transform.position;
			float assignedZ;
			playerPos.z = assignedZ = newZ;
			Vector3 assignedPos;
			// Transform.position returns a copy, so the z is changed on the local copy and the
			// whole vector is assigned back.
			GameObject.FindWithTag("PLAYER").transform.position = assignedPos = playerPos;
		}
		else if (Application.loadedLevelName == "CYCLING_AFTER_THIEF")
		{
			float bikeZ;
			bikeZ = bikevector.z;
			float mappedZ;
			// Maps [-2.5,3] onto [-3.9,3], clamped. Example: bikeZ 0.25 gives t=0.5, and
			// z=-3.9+0.5*6.9=-0.45.
			mappedZ = Mathf.Lerp(- 3.9f,3f,Mathf.InverseLerp(- 2.5f,3f,bikeZ));
			float newZ;
			newZ = mappedZ;
			Vector3 playerPos;
			playerPos = GameObject.FindWithTag("PLAYER").transform.position;
			float assignedZ;
			playerPos.z = assignedZ = newZ;
			Vector3 assignedPos;
			GameObject.FindWithTag("PLAYER").transform.position = assignedPos = playerPos;
		}
		else if (Application.loadedLevelName == "MAIN_GALLERY")
		{
			if (cartremoved)
			{
				// Once the cart is gone, it is removed from this scene on every load and the bike
				// range flag is cleared.
				Destroy(GameObject.FindWithTag("CART"));
				BICYCLE_SCRIPT.inrange = false;
			}
		}
		else if (Application.loadedLevelName == "MUSEUM_HALLWAY_ABC")
		{
			if (cart_in_hall)
			{
				// Puts the cart back at (-10,1,0) while cart_in_hall is set.
				Instantiate(cart_prefab, new Vector3(- 10,1,0), Quaternion.Euler(0,180,0));
			}
		}
		else if (Application.loadedLevelName == "GRAVEYARD")
		{
			if (tickeronground)
			{
				Instantiate(ticket_prefab, ticketposition, Quaternion.Euler(0,180,0));
			}
			// Cleared on every GRAVEYARD load, whether or not the ticket is respawned.
			BICYCLE_SCRIPT.inrange = false;
		}
		// Rebuilds the posted icons on every load. Icons share slots: milk, five and keys use x
		// -4.5; ticket and three use -4; eight uses -3.5.
		if (milk_icon_posted)
		{
			GameObject milkIcon;
			milkIcon = ((GameObject)(Instantiate(milkicon_prefab, new Vector3(- 4.5f,1,- 3.25f), Quaternion.Euler(0,180,0))));
			milkIcon.transform.parent = iconparent.transform;
			milkIcon.transform.localPosition = new Vector3(- 4.5f,- 3.25f,9);
		}
		// The ticket icon stops being rebuilt once usedticket is set.
		if (ticket_icon_posted && !usedticket)
		{
			GameObject ticketIcon;
			ticketIcon = ((GameObject)(Instantiate(ticketicon_prefab, new Vector3(- 4,1,- 3.25f), Quaternion.Euler(0,180,0))));
			ticketIcon.transform.parent = iconparent.transform;
			ticketIcon.transform.localPosition = new Vector3(- 4,- 3.25f,9);
		}
		// The digit icons come back only while the combination is unused and still acquired.
		// bikeunlocked sets combination_used when the code opens the bike.
		if (!combination_used)
		{
			if (five_icon_posted && combination_acquired)
			{
				GameObject fiveIcon;
				fiveIcon = ((GameObject)(Instantiate(fiveicon_prefab, new Vector3(- 4.5f,1,- 3.25f), Quaternion.Euler(0,180,0))));
				fiveIcon.transform.parent = iconparent.transform;
				fiveIcon.transform.localPosition = new Vector3(- 4.5f,- 3.25f,9);
			}
			if (three_icon_posted && combination_acquired)
			{
				GameObject threeIcon;
				threeIcon = ((GameObject)(Instantiate(threeicon_prefab, new Vector3(- 4,1,- 3.25f), Quaternion.Euler(0,180,0))));
				threeIcon.transform.parent = iconparent.transform;
				threeIcon.transform.localPosition = new Vector3(- 4,- 3.25f,9);
			}
			if (eight_icon_posted && combination_acquired)
			{
				GameObject eightIcon;
				eightIcon = ((GameObject)(Instantiate(eighticon_prefab, new Vector3(- 3.5f,1,- 3.25f), Quaternion.Euler(0,180,0))));
				eightIcon.transform.parent = iconparent.transform;
				eightIcon.transform.localPosition = new Vector3(- 3.5f,- 3.25f,9);
			}
		}
		// All three key flags must agree: gained, posted and not yet used.
		if (keys_icon_posted && got_keys && !keys_used)
		{
			GameObject keyIcon;
			keyIcon = ((GameObject)(Instantiate(keyicon_prefab, new Vector3(- 4.5f,1,- 3.25f), Quaternion.Euler(0,180,0))));
			keyIcon.transform.parent = iconparent.transform;
			keyIcon.transform.localPosition = new Vector3(- 4.5f,- 3.25f,9);
		}
		// The door table applies on foot. While on the new bike only four doors are handled. While
		// on the old bike neither branch runs and the player keeps the scene's default position.
		if (!onbike && !onoldbike)
		{
			if (doorEntered == "APARTMENT")
			{
				GameObject.FindWithTag("PLAYER").transform.position = new Vector3(3.35f,1,- 1.5f);
				PLAYER_SCRIPT.lastmove = "left";
			}
			else if (doorEntered == "HALLWAY")
			{
				GameObject.FindWithTag("PLAYER").transform.position = new Vector3(-0.33f,1,-1.5f);
				PLAYER_SCRIPT.lastmove = "right";
			}
			else if (doorEntered == "TO_OUTSIDE_APART")
			{
				GameObject.FindWithTag("PLAYER").transform.position = new Vector3(0,1,2.4f);
				PLAYER_SCRIPT.lastmove = "down";
			}
			else if (doorEntered == "TO_HALLWAY_FROM_OUTSIDE")
			{
				GameObject.FindWithTag("PLAYER").transform.position = new Vector3(0,1,-1.49f);
				PLAYER_SCRIPT.lastmove = "up";
			}
			else if (doorEntered == "FROM_NIGHTMARE_WORLD")
			{
				GameObject.FindWithTag("PLAYER").transform.position = new Vector3(- 2.7f,1,2.25f);
				PLAYER_SCRIPT.lastmove = "down";
			}
			else if (doorEntered == "TO_NIGHTMARE_WORLD")
			{
				GameObject.FindWithTag("PLAYER").transform.position = new Vector3(1,1,1.75f);
				PLAYER_SCRIPT.lastmove = "down";
			}
			else if (doorEntered == "SHOP")
			{
				GameObject.FindWithTag("PLAYER").transform.position = new Vector3(2.5f,1,1.75f);
				PLAYER_SCRIPT.lastmove = "down";
			}
			else if (doorEntered == "TO_OUTSIDE_SHOP")
			{
				GameObject.FindWithTag("PLAYER").transform.parent = null;
				GameObject.FindWithTag("PLAYER").transform.position = new Vector3(2.5f,1,-2);
				PLAYER_SCRIPT.lastmove = "up";
			}
			else if (doorEntered == "MAIN_GALLERY")
			{
				GameObject.FindWithTag("PLAYER").transform.position = new Vector3(2,1,- 0.89f);
				PLAYER_SCRIPT.lastmove = "up";
			}
			else if (doorEntered == "OUTSIDE_G&M")
			{
				// Each museum door also marks OUTSIDE_G&M as already reached, so a later load
				// there skips the first-arrival setup and the fade-in.
				outsideGMarrived = true;
				GameObject.FindWithTag("PLAYER").transform.parent = null;
				GameObject.FindWithTag("PLAYER").transform.position = new Vector3(3.75f,1,- 0.75f);
				PLAYER_SCRIPT.lastmove = "left";
			}
			else if (doorEntered == "MUSEUM_MAIN_DOOR_OUT")
			{
				outsideGMarrived = true;
				GameObject.FindWithTag("PLAYER").transform.parent = null;
				GameObject.FindWithTag("PLAYER").transform.position = new Vector3(1.5f,1,1.425f);
				PLAYER_SCRIPT.lastmove = "down";
			}
			else if (doorEntered == "TO_SCULPT_ROOM")
			{
				outsideGMarrived = true;
				GameObject.FindWithTag("PLAYER").transform.parent = null;
				GameObject.FindWithTag("PLAYER").transform.position = new Vector3(- 3.75f,1,0);
				PLAYER_SCRIPT.lastmove = "right";
			}
			else if (doorEntered == "MAIN_GALLERY")
			{
				outsideGMarrived = true;
				GameObject.FindWithTag("PLAYER").transform.parent = null;
				GameObject.FindWithTag("PLAYER").transform.position = new Vector3(2,1,- 0.89f);
				PLAYER_SCRIPT.lastmove = "up";
			}
			else if (doorEntered == "TO_MAIN_GALLERY_FROM_SCULPT_ROOM")
			{
				outsideGMarrived = true;
				GameObject.FindWithTag("PLAYER").transform.parent = null;
				GameObject.FindWithTag("PLAYER").transform.position = new Vector3(3.75f,1,0);
				PLAYER_SCRIPT.lastmove = "left";
			}
			else if (doorEntered == "TO_MAIN_GALLERY_FROM_HALLWAY")
			{
				outsideGMarrived = true;
				GameObject.FindWithTag("PLAYER").transform.parent = null;
				GameObject.FindWithTag("PLAYER").transform.position = new Vector3(0,1,2);
				PLAYER_SCRIPT.lastmove = "down";
			}
			else if (doorEntered == "TO_HALLWAY_ABC")
			{
				outsideGMarrived = true;
				GameObject.FindWithTag("PLAYER").transform.parent = null;
				GameObject.FindWithTag("PLAYER").transform.position = new Vector3(0,1,- 1.25f);
				PLAYER_SCRIPT.lastmove = "up";
			}
			else if (doorEntered == "TO_MONA_ROOM")
			{
				outsideGMarrived = true;
				GameObject.FindWithTag("PLAYER").transform.parent = null;
				GameObject.FindWithTag("PLAYER").transform.position = new Vector3(0,1,- 2.5f);
				PLAYER_SCRIPT.lastmove = "up";
			}
			else if (doorEntered == "TO_HALLWAY_ABC2")
			{
				outsideGMarrived = true;
				GameObject.FindWithTag("PLAYER").transform.parent = null;
				GameObject.FindWithTag("PLAYER").transform.position = new Vector3(0,1,1.25f);
				PLAYER_SCRIPT.lastmove = "down";
			}
			else if (doorEntered == "SECRET_DOOR")
			{
				// Unlike the museum doors, SECRET_DOOR does not unparent the player or set
				// outsideGMarrived.
				GameObject.FindWithTag("PLAYER").transform.position = new Vector3(0,1,2);
				PLAYER_SCRIPT.lastmove = "down";
			}
		}
		else if (onbike)
		{
			// These mirror the on-foot positions for the same four doors. APARTMENT differs by
			// 0.01 in x.
			if (doorEntered == "APARTMENT")
			{
				GameObject.FindWithTag("PLAYER").transform.position = new Vector3(3.36f,1,- 1.5f);
				PLAYER_SCRIPT.lastmove = "left";
			}
			else if (doorEntered == "HALLWAY")
			{
				GameObject.FindWithTag("PLAYER").transform.position = new Vector3(-0.33f,1,-1.5f);
				PLAYER_SCRIPT.lastmove = "right";
			}
			else if (doorEntered == "TO_OUTSIDE_APART")
			{
				GameObject.FindWithTag("PLAYER").transform.position = new Vector3(0,1,2.4f);
				PLAYER_SCRIPT.lastmove = "down";
			}
			else if (doorEntered == "TO_HALLWAY_FROM_OUTSIDE")
			{
				GameObject.FindWithTag("PLAYER").transform.position = new Vector3(0,1,- 1.49f);
				PLAYER_SCRIPT.lastmove = "up";
			}
		}
	}
	
	public virtual void Start()
	{
		// Fades ambient light from black to white over 2 seconds. This happens on the first
		// arrival at either outside scene and on every load of NIGHTMARE_WORLD.
		if (Application.loadedLevelName == "OUTSIDE_SHOP" && !outsideshoparrived)
		{
			StartCoroutine(Fadein(Color.black,Color.white,2));
		}
		else if (Application.loadedLevelName == "OUTSIDE_G&M" && !outsideGMarrived)
		{
			StartCoroutine(Fadein(Color.black,Color.white,2));
		}
		else if (Application.loadedLevelName == "NIGHTMARE_WORLD")
		{
			StartCoroutine(Fadein(Color.black,Color.white,2));
		}
	}
	
	// Update is called once per frame
	public virtual void Update()
	{
		// Only these three scenes respond to fadeout, and the nightmare fade takes 1 second
		// instead of 2. In other scenes the flag stays set until the next Awake clears it.
		if (Application.loadedLevelName == "JANITOR_INSTALLATION" && fadeout)
		{
			StartCoroutine(Fadein(Color.white,Color.black,2));
			fadeout = false;
		}
		else if (Application.loadedLevelName == "APARTMENT")
		{
			if (fadeout)
			{
				StartCoroutine(Fadein(Color.white,Color.black,2));
				fadeout = false;
			}
			// The posted flag is set straight away, so the icon is created on one frame only
			// rather than on every frame.
			if (got_keys && keys_icon_posted == false)
			{
				GameObject keyIcon = (GameObject)Object.Instantiate(keyicon_prefab, new Vector3(- 4.5f,1,- 3.25f), Quaternion.Euler(0,180,0));
				keys_icon_posted = true;
				keyIcon.transform.parent = iconparent.transform;
				keyIcon.transform.localPosition = new Vector3(- 4.5f,- 3.25f,9);
			}
		}
		else if (Application.loadedLevelName == "NIGHTMARE_WORLD")
		{
			if (fadeout)
			{
				StartCoroutine(Fadein(Color.white,Color.black,1f));
				fadeout = false;
			}
			// Each digit is posted independently, in the order it is gained. Its flag stops
			// repeats on later frames.
			if (gotfive && five_icon_posted == false)
			{
				GameObject fiveIcon = (GameObject)Object.Instantiate(fiveicon_prefab, new Vector3(- 4.5f,1,- 3.25f), Quaternion.Euler(0,180,0));
				five_icon_posted = true;
				fiveIcon.transform.parent = iconparent.transform;
				fiveIcon.transform.localPosition = new Vector3(- 4.5f,- 3.25f,9);
			}
			if (gotthree && three_icon_posted == false)
			{
				GameObject threeIcon = (GameObject)Object.Instantiate(threeicon_prefab, new Vector3(- 4,1,- 3.25f), Quaternion.Euler(0,180,0));
				three_icon_posted = true;
				threeIcon.transform.parent = iconparent.transform;
				threeIcon.transform.localPosition = new Vector3(- 4,- 3.25f,9);
			}
			if (goteight && eight_icon_posted == false)
			{
				GameObject eightIcon = (GameObject)Object.Instantiate(eighticon_prefab, new Vector3(- 3.5f,1,- 3.25f), Quaternion.Euler(0,180,0));
				eight_icon_posted = true;
				eightIcon.transform.parent = iconparent.transform;
				eightIcon.transform.localPosition = new Vector3(- 3.5f,- 3.25f,9);
			}
		}
		else if (Application.loadedLevelName == "SHOP")
		{
			if (gotmilk && milk_icon_posted == false)
			{
				GameObject milkIcon = (GameObject)Object.Instantiate(milkicon_prefab, new Vector3(- 4.5f,1,- 3.25f), Quaternion.Euler(0,180,0));
				milk_icon_posted = true;
				milkIcon.transform.parent = iconparent.transform;
				milkIcon.transform.localPosition = new Vector3(- 4.5f,- 3.25f,9);
			}
		}
		else if (Application.loadedLevelName == "GRAVEYARD")
		{
			if (gotticket && ticket_icon_posted == false && !usedticket)
			{
				GameObject ticketIcon = (GameObject)Object.Instantiate(ticketicon_prefab, new Vector3(- 4,1,- 3.25f), Quaternion.Euler(0,180,0));
				ticket_icon_posted = true;
				ticketIcon.transform.parent = iconparent.transform;
				ticketIcon.transform.localPosition = new Vector3(- 4,- 3.25f,9);
			}
		}
		// Bike handling is skipped while killedstate is set, in the two cycling scenes, and before
		// the combination is acquired. The else-if chain acts on at most one Jump branch per
		// frame.
		if (!killedstate)
		{
			if (Application.loadedLevelName != "CYCLING_TO_SHOP" && Application.loadedLevelName != "CYCLING_AFTER_THIEF")
			{
				if (combination_acquired)
				{
					// Mounting needs BICYCLE_SCRIPT.inrange and a dismounted state (rangeonce
					// false). Before the milk, bikeunlocked runs the unlock. After it, the player
					// mounts the old bike directly and the scene bicycle is destroyed.
					if (BICYCLE_SCRIPT.inrange && Input.GetButtonDown("Jump") && !rangeonce && !gotmilk)
					{
						StartCoroutine(bikeunlocked());
					}
					else if (BICYCLE_SCRIPT.inrange && Input.GetButtonDown("Jump") && !rangeonce && gotmilk)
					{
						onoldbike = true;
						FMODsound.jump_off_bike = true;
						onbike = false;
						PLAYER_SCRIPT.speed = 3;
						neveronbike = false;
						rangeonce = true;
						Destroy(GameObject.FindWithTag("BICYCLE"));
					}
					else if (Application.loadedLevelName == "OUTSIDE_SHOP" && onbike && Input.GetButtonDown("Jump") && rangeonce && (GameObject.FindWithTag("PLAYER_PARENT") == null || !GameObject.FindWithTag("PLAYER_PARENT").animation.IsPlaying("OUTSIDE_SHOP_INTRO")) && object.Equals(PARK_HERE_OUTSIDE_SHOP.parkinrange, true) && !gotmilk)
					{
						FMODsound.jump_off_bike = true;
						onbike = false;
						once = false;
						PLAYER_SCRIPT.lastmove = "poo";
						PLAYER_SCRIPT.speed = 1.5f;
						bikevector = player.transform.position;
						// The bike is parked 0.25 behind the player in z; for example, player z
						// 1.0 gives bike z 0.75. Walking speed drops to 1.5 from the riding speed
						// of 3.
						bikevector.z = player.transform.position.z - 0.25f;
						bikelocation = Application.loadedLevelName;
						rangeonce = false;
					}
					else if ((Application.loadedLevelName == "OUTSIDE_SHOP" || Application.loadedLevelName == "OUTSIDE_G&M") && onoldbike && Input.GetButtonDown("Jump") && rangeonce && (GameObject.FindWithTag("PLAYER_PARENT") == null || !GameObject.FindWithTag("PLAYER_PARENT").animation.IsPlaying("OUTSIDE_SHOP_INTRO")) && gotmilk)
					{
						FMODsound.jump_off_bike = true;
						onoldbike = false;
						onbike = false;
						once = false;
						PLAYER_SCRIPT.lastmove = "poo";
						PLAYER_SCRIPT.speed = 1.5f;
						bikevector = player.transform.position;
						bikevector.z = player.transform.position.z - 0.25f;
						bikelocation = Application.loadedLevelName;
						rangeonce = false;
					}
					else if (Application.loadedLevelName != "OUTSIDE_SHOP" && Application.loadedLevelName != "OUTSIDE_G&M" && onbike && Input.GetButtonDown("Jump") && rangeonce && GameObject.FindWithTag("PLAYER_PARENT") == null)
					{
						FMODsound.jump_off_bike = true;
						onbike = false;
						once = false;
						PLAYER_SCRIPT.lastmove = "poo";
						PLAYER_SCRIPT.speed = 1.5f;
						bikevector = player.transform.position;
						bikevector.z = player.transform.position.z - 0.25f;
						bikelocation = Application.loadedLevelName;
						rangeonce = false;
					}
					// Spawns the left bike once per visit. The scene must match bikelocation and
					// the player must be on foot after having ridden.
					if (Application.loadedLevelName == bikelocation && !onbike && !onoldbike && !neveronbike && !once)
					{
						// Before the milk, OUTSIDE_SHOP always uses the fixed spot (-0.5,1,-2.83)
						// and ignores bikevector.
						if (Application.loadedLevelName == "OUTSIDE_SHOP" && !gotmilk)
						{
							GameObject bicycle;
							bicycle = ((GameObject)(Instantiate(prefab, new Vector3(- 0.5f,1,- 2.83f), Quaternion.Euler(0,180,0))));
							bicycle.name = "BICYCLE";
							once = true;
						}
						else if (Application.loadedLevelName == "OUTSIDE_SHOP" && gotmilk && !oldbikeonce)
						{
							GameObject oldBicycle;
							oldBicycle = ((GameObject)(Instantiate(oldbike_prefab, new Vector3(- 2.5f,1,- 2.83f), Quaternion.Euler(0,180,0))));
							oldBicycle.name = "BICYCLE";
							// The first old-bike spawn writes its spot into bikevector, so later
							// visits use the next branch at the same place.
							bikevector = new Vector3(- 2.5f,1,- 2.83f);
							oldbikeonce = true;
							once = true;
						}
						else if ( (Application.loadedLevelName == "OUTSIDE_SHOP" || Application.loadedLevelName == "OUTSIDE_G&M") && gotmilk && oldbikeonce)
						{
							GameObject parkedOldBicycle;
							parkedOldBicycle = ((GameObject)(Instantiate(oldbike_prefab, bikevector, Quaternion.Euler(0,180,0))));
							parkedOldBicycle.name = "BICYCLE";
							once = true;
						}
						else if (Application.loadedLevelName != "OUTSIDE_SHOP" && Application.loadedLevelName != "OUTSIDE_G&M")
						{
							// Outside the shop scenes the new bike reappears wherever it was
							// dismounted.
							GameObject parkedBicycle;
							parkedBicycle = ((GameObject)(Instantiate(prefab, bikevector, Quaternion.Euler(0,180,0))));
							parkedBicycle.name = "BICYCLE";
							once = true;
						}
					}
				}
			}
		}
	}
	
	public virtual IEnumerator Fadein(Color startcol, Color endcol, float fadetime)
	{
		// Advances progress by deltaTime/fadetime each frame. With fadetime 2, progress grows 0.5
		// per second and the fade ends after about 2 seconds. Color.Lerp clamps an overshoot, so
		// the last frame lands on endcol.
		float progress = 0;
		float rate = (1f / fadetime);
		while (progress < 1f)
		{
			progress += Time.deltaTime * rate;
			RenderSettings.ambientLight = Color.Lerp(startcol,endcol,progress);
			yield return 0;
		}
	}
	
	public virtual IEnumerator reloadtitlescreen()
	{
		// Timeline: the 2-second fade starts at 12 s and ends near 14 s. The techno stops at 13.5
		// s and the title loads at 14.1 s, just after the fade finishes.
		yield return new WaitForSeconds(12f);
		StartCoroutine(Fadein(Color.white,Color.black,2f));
		yield return new WaitForSeconds(1.5f);
		FMODsound_techno.techno_off = true;
		yield return new WaitForSeconds(0.6f);
		Application.LoadLevel("TITLE_SCREEN");
	}
	
	public virtual IEnumerator bikeunlocked()
	{
		// The first unlock plays the cue, removes the three digit icons by tag, marks the
		// combination used and pauses 0.25 s. Later mounts skip this block.
		if (!combination_used)
		{
			FMODmusicCC.CC_STATUS = 0.5f;
			FMODmusicCC.begin_CC = true;
			FMODsound.item_used = true;
			Destroy(GameObject.FindWithTag("FIVE_ICON"));
			Destroy(GameObject.FindWithTag("THREE_ICON"));
			Destroy(GameObject.FindWithTag("EIGHT_ICON"));
			combination_used = true;
			yield return new WaitForSeconds(0.25f);
		}
		FMODsound.jump_off_bike = true;
		onbike = true;
		onoldbike = false;
		PLAYER_SCRIPT.speed = 3;
		neveronbike = false;
		rangeonce = true;
		// The scene bicycle is destroyed because the player now carries it. A dismount later sets
		// bikevector so Update can spawn it again.
		Destroy(GameObject.FindWithTag("BICYCLE"));
	}

	public virtual void Main()
	{}
}
