/*
 * Plays one FMOD event and drives it from static flags that other scripts set. The inspector
 * strings group, UseEvent and category pick the event. Awake sets a few flags from the event name
 * and the loaded scene. Start gets the event system from the FMODsystem component on the object
 * tagged FMOD_SOUND_CONTROL, fetches the event and its category, and caches the one named
 * parameter the event uses. Each Update then pushes volume, parameter values and, for positional
 * events, position and velocity, and reacts to the flags for its event. Because the flags are
 * static, a flag that Update clears is used up by whichever matching instance runs first in that
 * frame.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]

public class FMODsound : MonoBehaviour
{ 
	int index;
	
	/// <summary>
	/// Handles filled in Start; Thing is the event instance that every later call starts, stops,
	/// pauses or parameterises, so nothing here works unless Start reached the getEvent call.
	/// </summary>
	protected FMOD.EventSystem eventsystem;
	protected FMOD.System        system;
	protected FMOD.EventGroup    Group;
	protected FMOD.EventCategory mastercategory;
	protected FMOD.Event         Thing;
	
	/// <summary>
	/// Holds the last FMOD return code; many calls store into it without an ERRCHECK, so it may
	/// reflect an earlier call when it is checked.
	/// </summary>
	protected FMOD.RESULT result;
	
	protected FMOD.EventParameter occlusionLevel;

	protected float occlusionLevelFloat;
	
	protected FMOD.ChannelGroup channelgroup;
	protected FMOD.DSP          lowpassEffect;

	
	/// <summary>
	/// UseEvent names the event inside group and also selects the branch taken in Awake, Start and
	/// Update; category defaults to "master".
	/// </summary>
	public string              group;
	public string              UseEvent;
	public string              category = "master";
	
	/// <summary>
	/// Awake always looks this up; Start repeats the lookup in several branches, and if it is still
	/// missing Start removes this component.
	/// </summary>
	public GameObject SoundController;

	/// <summary>
	/// Static control flags that other scripts set. Flags such as walking or player_talking are
	/// levels that stay set while the sound should play. Most others are one-shot requests that
	/// Update clears once it has acted on them.
	/// </summary>
	public static bool walking;
	/// <summary>
	/// Per instance: when a WALKING instance sees it set, Update starts a two-second fade-out and
	/// clears it in the same frame, so only one fade starts.
	/// </summary>
	public bool fadewalk = false;
	public static bool eating;
	public static bool banana_walk;
	public static bool angry_walking;
	public static bool janitor_walking_start;
	public static bool janitor_walking_end;
	public static bool snail_mus_start;
	public static bool snail_mus_end;
	public static bool snail_sing_start;
	public static bool snail_sing_end;
	public static bool dot_start;
	public static bool dot_end;
	/// <summary>
	/// Both start true, so the first Update of a GUIDE_AMBIENT or GUIDE instance starts the event
	/// unless another script clears the flag first; Awake also re-raises them in the listed scenes.
	/// </summary>
	public static bool guide_ambience_on = true;
	public static bool guide_off = false;
	public static bool guide_on = true;
	public static bool number_collected;
	/// <summary>
	/// Pushed to COLLECT_PITCH just before the one-shot starts, so set it before raising
	/// number_collected.
	/// </summary>
	public static float collected_pitch;
	public static bool dream_start;
	public static bool hitbycar;
	public static bool bike_boost;
	public static bool guide_ambience_off;
	public static bool fmodpunch;
	public static bool doorclosed;
	public static bool dooropen;
	public static bool dingding;
	public static bool dingding2;
	public static bool player_selected;
	public static bool cycling_on;
	public static bool cycling_off;
	public static bool oldbike_cycling_on;
	public static bool oldbike_cycling_off;
	public static bool stranger_cycling_off;
	public static bool stranger_cycling_on;
	public static bool stranger_newcycling_on;
	public static bool stranger_newcycling_off;
	public static bool ideacollected;
	public static float idea_pitch;
	public static bool bang;
	public static bool end_mus;
	public static bool player_talking;
	public static bool shopkeeper_talking;
	public static bool security_talking;
	public static bool janitor_talking;
	public static bool item_used;
	public static bool jump_off_bike;
	public static bool jump_on_bench;
	public static bool beaming_down;
	public static bool beaming_down_end;
	public static bool raining;
	public static bool raining_end;
	/// <summary>
	/// Rain, wind and heart rate values are pushed to their parameters every frame, whether or not
	/// the event is playing.
	/// </summary>
	public static float rain_strength = 0;
	public static bool wind_on;
	public static bool wind_off;
	public static float wind_strength = 0;
	public static bool lighton;
	public static bool circuit_switch;
	public static bool night_mus_on;
	public static bool night_mus_off;
	public static bool flowers_grow;
	public static bool stranger_boost;
	public static bool transaction;
	public static bool begin_heart;
	public static bool end_heart;
	public static float heart_rate = 0;
	public static bool beams_on;
	public static bool beams_off;
	public static bool teleport_on;
	public static bool teleport_off;
	public static float teleport_seek = 0;
	public static bool ambience_on;
	public static bool ambience_off;
	public static bool ambience_pause_on;
	public static bool ambience_pause_off;
	public static bool apart_ambience_on;
	public static bool apart_ambience_off;
	public static bool apart_ambience_pause_on;
	public static bool apart_ambience_pause_off;
	public static bool drips_on;
	public static bool drips_off;
	/// <summary>
	/// beep_off is shared by all CAR_HORN instances, unlike beep, which belongs to each instance.
	/// </summary>
	public static bool beep_off = false;
	
	/// <summary>
	/// Speed and floor values are written into their event parameters each frame; Awake resets
	/// oldbikespeed to 0.35 only in one scene.
	/// </summary>
	public static float bikespeed = 0.35f;
	public static float oldbikespeed = 0.35f;
	public static float stranger_bikespeed = 0.35f;
	public static float stranger_newbikespeed = 0.35f;
	public static float floorvalue = 0.5f;
	public static float angry_floorvalue = 0.5f;
	public static float janitor_floorvalue = 0.5f;
	
	/// <summary>
	/// Latch for the level-style flags: true means the event is not yet started, false means Begin
	/// has run and End is still owed.
	/// </summary>
	private bool once = true;
	
	/// <summary>
	/// FMOD copies of Unity vectors, rebuilt before each set3DAttributes call.
	/// </summary>
	protected FMOD.VECTOR    pos;
	protected FMOD.VECTOR    vel ;
	protected FMOD.VECTOR    orient;
	protected FMOD.VECTOR    forward;

    protected GameObject Controller;
    protected Rigidbody  me;

    /// <summary>
    /// Filled by getRange in Start with the bounds of whichever parameter this event caches.
    /// </summary>
    public float rangemin;
    public float rangemax;
	
	
	/// <summary>
	/// Sent to the event by setVolume every frame; the fade coroutines overwrite it, so a fade in
	/// progress decides the level.
	/// </summary>
	public float volume;
	/// <summary>
	/// Target of FadeInSound and starting level of FadeOutSound.
	/// </summary>
	public float fade_volume;

	/// <summary>
	/// Start assigns it from a tagged object for the listed events; the GUIDE branch of Update
	/// reads it, but Start does not assign it for GUIDE, so there it must come from the inspector.
	/// </summary>
	public Transform player_pos;
	
	/// <summary>
	/// Parameter handles, each fetched in Start only for the event that uses it.
	/// </summary>
	private FMOD.EventParameter LOCATION;
	private FMOD.EventParameter SPEED;
	private FMOD.EventParameter OLDBIKE_SPEED;
	private FMOD.EventParameter STRANGER_SPEED;
	private FMOD.EventParameter STRANGER_NEWSPEED;
	private FMOD.EventParameter ANGRY_LOCATION;
	private FMOD.EventParameter JANITOR_LOCATION;
	private FMOD.EventParameter DISTANCE_TO_DOT;
	private FMOD.EventParameter GUIDE_DIST;
	private FMOD.EventParameter COLLECT_PITCH;
	private FMOD.EventParameter BIRD_STATE;
	private FMOD.EventParameter IDEA_PITCH;
	private FMOD.EventParameter RAIN_STRENGTH;
	private FMOD.EventParameter WIND_STRENGTH;
	private FMOD.EventParameter HEART_RATE;
	private FMOD.EventParameter TELEPORT_SEEK;

	
	/// <summary>
	/// Distance is measured on the XZ plane only, so height differences are ignored.
	/// </summary>
	private float distance, distance_result;
	/// <summary>
	/// Velocity is a finite difference between frames; oldposition starts at the zero vector, so
	/// the first computed velocity is the position divided by that frame's deltaTime.
	/// </summary>
	public Vector3 currentpos, oldposition;
	public float velx, vely, velz;
	public Vector3 curvelocity;
	private GameObject player_trans;
	private Vector3 entrance_pos = new Vector3 (-5,0,0);
	private float main_distance;
	/// <summary>
	/// Limits each car object to one horn request; it is set only when a beep is actually queued.
	/// </summary>
	private bool hasPlayed = false;
	/// <summary>
	/// Per-instance horn request raised by OnTriggerEnter and consumed by the CAR_HORN branch of
	/// Update.
	/// </summary>
	private bool beep = false;
	
	
	/// <summary>
	/// Runs before Start, so the flags raised here are already set when the first Update checks
	/// them.
	/// </summary>
	public virtual void Awake ()
	{
		SoundController = GameObject.FindWithTag ("FMOD_SOUND_CONTROL");

		// Raises the nightmare music flag and fades volume up from 0 over two seconds; Update's
		// NIGHTMARE_MUS branch then calls Begin.
		if (UseEvent == "NIGHTMARE_MUS" && (Application.loadedLevelName == "NIGHTMARE_WORLD")) {
			night_mus_off = false;
			night_mus_on = true;
			StartCoroutine (FadeInSound(2));
		}
		
		else if (UseEvent == "GUIDE_AMBIENT" && (Application.loadedLevelName == "OUTSIDE_SHOP" || Application.loadedLevelName == "OUTSIDE_APART" || Application.loadedLevelName == "CYCLING_TO_SHOP" || Application.loadedLevelName == "CYCLING_AFTER_THIEF" || Application.loadedLevelName == "OUTSIDE_G&M")) {
			guide_ambience_off = false;
			guide_ambience_on = true;
			return;
		}

		else if (UseEvent == "GUIDE" && (Application.loadedLevelName == "GRAVEYARD")) {
			guide_off = false;
			guide_on = true;
		}
		
		else if (Application.loadedLevelName == "OUTSIDE_G&M")
			oldbikespeed = 0.35f;
	}
	
	/// <summary>
	/// The first chain picks which tagged object becomes player_pos; FindWithTag returns null when
	/// no such object is active, and reading transform from it then throws, so the tag must exist
	/// in the scene.
	/// </summary>
	public virtual void Start ()
	{

		// Matched on the object's name, not on UseEvent.
		if (gameObject.name == "DOT_OF_DEATH")
		{
			SoundController = GameObject.FindWithTag ("FMOD_SOUND_CONTROL");
			player_trans = GameObject.FindWithTag ("PLAYER");
			player_pos = player_trans.transform;
		}

		else if (UseEvent == "IDEA_COLLECTED")
		{
			SoundController = GameObject.FindWithTag ("FMOD_SOUND_CONTROL");
			player_trans = GameObject.FindWithTag ("PLAYER_PARENT");
			player_pos = player_trans.transform;
		}
		else if (UseEvent == "CAR_HORN")
		{
			// In the cycling scenes the horn is measured against the object tagged PLAYER_PARENT,
			// elsewhere against the one tagged PLAYER.
			if (Application.loadedLevelName == "CYCLING_TO_SHOP" || Application.loadedLevelName == "CYCLING_AFTER_THIEF")
			{
				SoundController = GameObject.FindWithTag ("FMOD_SOUND_CONTROL");
				player_trans = GameObject.FindWithTag ("PLAYER_PARENT");
				player_pos = player_trans.transform;
			}

			else
			{
				SoundController = GameObject.FindWithTag ("FMOD_SOUND_CONTROL");
				player_trans = GameObject.FindWithTag ("PLAYER");
				player_pos = player_trans.transform;
			}
		}
		
		else if (this.gameObject.tag == "ANGRY_NEIGHBOUR") 
		{
			SoundController = GameObject.FindWithTag ("FMOD_SOUND_CONTROL");
			player_trans = GameObject.FindWithTag ("PLAYER");
			player_pos = player_trans.transform;
		}
		
		else if (this.gameObject.tag == "JANITOR") 
		{
			SoundController = GameObject.FindWithTag ("FMOD_SOUND_CONTROL");
			player_trans = GameObject.FindWithTag ("PLAYER");
			player_pos = player_trans.transform;
		}
		
		else if (UseEvent == "SNAIL_MUS") 
		{
			SoundController = GameObject.FindWithTag ("FMOD_SOUND_CONTROL");
			player_trans = GameObject.FindWithTag ("PLAYER_PARENT");
			player_pos = player_trans.transform;
		}
		
		else if (UseEvent == "SNAIL_SING") 
		{
			SoundController = GameObject.FindWithTag ("FMOD_SOUND_CONTROL");
			player_trans = GameObject.FindWithTag ("PLAYER_PARENT");
			player_pos = player_trans.transform;
		}
		
		else if (this.gameObject.tag == "BANANA") 
		{
			// Looks up an object tagged BANANA while this object carries that tag too, so the
			// found object may be this one.
			SoundController = GameObject.FindWithTag ("FMOD_SOUND_CONTROL");
			player_trans = GameObject.FindWithTag ("BANANA");
			player_pos = player_trans.transform;
		}
		
		else if (this.gameObject.tag == "FLOWERS_GROW") 
		{
			SoundController = GameObject.FindWithTag ("FMOD_SOUND_CONTROL");
			player_trans = GameObject.FindWithTag ("PLAYER");
			player_pos = player_trans.transform;
		}
		
		else if (UseEvent == "BIRD") 
		{
			SoundController = GameObject.FindWithTag ("FMOD_SOUND_CONTROL");
			player_trans = GameObject.FindWithTag ("PLAYER");
			player_pos = player_trans.transform;
		}
		
		// On failure only this component is removed; the return stops the FMOD lookups below from
		// running with a null controller.
		if (!SoundController)
		{
			Debug.LogError ("FMODsystem for " + this + " on " + this.transform.name + " not found!");
			Destroy (this);
			return;
		}
		
		else
		{
			FMODsystem source = (FMODsystem)SoundController.GetComponent (typeof(FMODsystem));
			eventsystem = source.getEventSystem();
			system = source.getSystem();
		}
		
		// ERRCHECK only logs, so a failed group or event lookup still continues, and later calls
		// on Group or Thing fail or throw.
		result = eventsystem.getGroup(group, false, ref Group);		
		
		ERRCHECK(result);
		result = Group.getEvent(UseEvent, FMOD.EVENT_MODE.USERDSP, ref Thing);
		ERRCHECK(result);
		result = eventsystem.getCategory(category, ref mastercategory);
		ERRCHECK(result);

		// Sets an initial 3D position for these events. This list differs from the per-frame list
		// in Update: objects such as GALLERY_AMBIENCE, DRIPS or the PIANO tag get their position
		// only here, while the door and bell events get it only in Update.
		if (gameObject.name == "DOT_OF_DEATH" ||
		    UseEvent == "WALKING" ||
		    UseEvent == "EATING" ||
		    gameObject.name == "ANGRY_NEIGHBOUR" ||
		    UseEvent == "JANITOR_WALKING" ||
		    UseEvent == "SNAIL_MUS" ||
		    UseEvent == "SNAIL_SING" ||
		    gameObject.tag == "PIANO" ||
		    UseEvent == "BAG_BOMB" ||
		    UseEvent == "SHOPKEEPER_TALKING" ||
		    UseEvent == "SECURITY_TALKING" ||
		    UseEvent == "JANITOR_TALKING" ||
		    UseEvent == "NEON_LIGHT" ||
		    UseEvent == "CIRCUIT_SWITCH" ||
		    UseEvent == "FLOWERS_GROW" ||
		    UseEvent == "GUIDE" ||
		    UseEvent == "CAR_HORN" ||
		    UseEvent == "STRANGER_BOOST" ||
		    UseEvent == "STRANGER_BIKE" ||
		    UseEvent == "STRANGER_NEWBIKE" ||
		    UseEvent == "GALLERY_AMBIENCE" ||
		    UseEvent == "DRIPS") {
			currentpos = transform.position;
			// Example: x moving from 1.0 to 1.5 in a 0.02 s frame gives velx = 0.5 / 0.02 = 25
			// units per second.
			velx = (currentpos.x - oldposition.x) / Time.deltaTime;
			vely = (currentpos.y - oldposition.y) / Time.deltaTime;
			velz = (currentpos.z - oldposition.z) / Time.deltaTime;
			curvelocity.x = velx;
			curvelocity.y = vely;
			curvelocity.z = velz;
			oldposition = currentpos;
			vel = VectorConvert (curvelocity);
			forward = VectorConvert (transform.forward);
			pos = VectorConvert (transform.position);
			result = Thing.set3DAttributes(ref pos, ref vel, ref forward);
		}

		
		// Only the first matching branch runs, so each instance caches at most one parameter;
		// GUIDE and GUIDE_AMBIENT both use GUIDE_DIST. An event without that parameter only gets a
		// logged error.
		if (UseEvent == "WALKING") {
			result = Thing.getParameter ("LOCATION", ref LOCATION);
			ERRCHECK(result);
			result = LOCATION.getRange (ref rangemin, ref rangemax);
			ERRCHECK(result);
		} 
		
		else if (UseEvent == "BIKE") {
			result = Thing.getParameter ("SPEED", ref SPEED);
			ERRCHECK(result);
			result = SPEED.getRange (ref rangemin, ref rangemax);
			ERRCHECK(result);
		} 
		
		else if (UseEvent == "OLDBIKE") {
			result = Thing.getParameter ("OLDBIKE_SPEED", ref OLDBIKE_SPEED);
			ERRCHECK(result);
			result = OLDBIKE_SPEED.getRange (ref rangemin, ref rangemax);
			ERRCHECK(result);
		} 
		
		else if (UseEvent == "STRANGER_BIKE") {
			result = Thing.getParameter ("STRANGER_SPEED", ref STRANGER_SPEED);
			ERRCHECK(result);
			result = STRANGER_SPEED.getRange (ref rangemin, ref rangemax);
			ERRCHECK(result);
		} 
		
		else if (UseEvent == "STRANGER_NEWBIKE") {
			result = Thing.getParameter ("STRANGER_NEWSPEED", ref STRANGER_NEWSPEED);
			ERRCHECK(result);
			result = STRANGER_NEWSPEED.getRange (ref rangemin, ref rangemax);
			ERRCHECK(result);
		} 
		
		else if (gameObject.name == "ANGRY_NEIGHBOUR") {
			result = Thing.getParameter ("ANGRY_LOCATION", ref ANGRY_LOCATION);
			ERRCHECK(result);
			result = ANGRY_LOCATION.getRange (ref rangemin, ref rangemax);
			ERRCHECK(result);
		} 
		
		else if (UseEvent == "JANITOR_WALKING") {
			result = Thing.getParameter ("JANITOR_LOCATION", ref JANITOR_LOCATION);
			ERRCHECK(result);
			result = JANITOR_LOCATION.getRange (ref rangemin, ref rangemax);
			ERRCHECK(result);
		} 

		else if (gameObject.name == "DOT_OF_DEATH") {
			result = Thing.getParameter ("DISTANCE_TO_DOT", ref DISTANCE_TO_DOT);
			ERRCHECK(result);
			result = DISTANCE_TO_DOT.getRange (ref rangemin, ref rangemax);
			ERRCHECK(result);
		} 
		
		else if (UseEvent == "GUIDE") {
			result = Thing.getParameter ("GUIDE_DIST", ref GUIDE_DIST);
			ERRCHECK(result);
			result = GUIDE_DIST.getRange (ref rangemin, ref rangemax);
			ERRCHECK(result);
		} 
		
		else if (UseEvent == "GUIDE_AMBIENT") {
			result = Thing.getParameter ("GUIDE_DIST", ref GUIDE_DIST);
			ERRCHECK(result);
			result = GUIDE_DIST.getRange (ref rangemin, ref rangemax);
			ERRCHECK(result);
		} 

		else if (UseEvent == "BIRD") {
			result = Thing.getParameter ("BIRD_STATE", ref BIRD_STATE);
			ERRCHECK(result);
			result = BIRD_STATE.getRange (ref rangemin, ref rangemax);
			ERRCHECK(result);
		} 
		
		else if (gameObject.name == "FMOD_NUMBER_COLLECTED") {
			result = Thing.getParameter ("COLLECT_PITCH", ref COLLECT_PITCH);
			ERRCHECK(result);
			result = COLLECT_PITCH.getRange (ref rangemin, ref rangemax);
			ERRCHECK(result);
		} 
		
		else if (UseEvent == "IDEA_COLLECTED") {
			result = Thing.getParameter ("IDEA_PITCH", ref IDEA_PITCH);
			ERRCHECK(result);
			result = IDEA_PITCH.getRange (ref rangemin, ref rangemax);
			ERRCHECK(result);
		}
		
		else if (UseEvent == "RAIN") {
			result = Thing.getParameter ("RAIN_STRENGTH", ref RAIN_STRENGTH);
			ERRCHECK(result);
			result = RAIN_STRENGTH.getRange (ref rangemin, ref rangemax);
			ERRCHECK(result);
		}
		
		else if (UseEvent == "WIND") {
			result = Thing.getParameter ("WIND_STRENGTH", ref WIND_STRENGTH);
			ERRCHECK(result);
			result = WIND_STRENGTH.getRange (ref rangemin, ref rangemax);
			ERRCHECK(result);
		}
		
		else if (UseEvent == "HEARTBEAT") {
			result = Thing.getParameter ("HEART_RATE", ref HEART_RATE);
			ERRCHECK(result);
			result = HEART_RATE.getRange (ref rangemin, ref rangemax);
			ERRCHECK(result);
		}
		
		else if (UseEvent == "TELEPORT") {
			result = Thing.getParameter ("TELEPORT_SEEK", ref TELEPORT_SEEK);
			ERRCHECK(result);
			result = TELEPORT_SEEK.getRange (ref rangemin, ref rangemax);
			ERRCHECK(result);
		}
	}
	
	public virtual void Update ()
	{
		

		// Runs every frame for every event, so volume changes made on Thing elsewhere are
		// overwritten.
		result = Thing.setVolume(volume);
	
		// Continuous parameters are pushed before the flags are checked, so a Begin later in this
		// frame starts with the current value.
		if (UseEvent == "WIND")
			result = WIND_STRENGTH.setValue(wind_strength);
		
		else if (UseEvent == "RAIN")
			result = RAIN_STRENGTH.setValue(rain_strength);
		
		else if (UseEvent == "HEARTBEAT")
			result = HEART_RATE.setValue(heart_rate);
		
		// Positional events get position, velocity and forward direction every frame; the category
		// lookup is repeated here but its handle is not otherwise used in Update.
		if (UseEvent == "WALKING" || 
		    gameObject.name == "DOT_OF_DEATH" || 
		    UseEvent == "CAR_HORN" || 
		    UseEvent == "BIRD" || 
		    gameObject.name == "ANGRY_NEIGHBOUR" || 
		    UseEvent == "JANITOR_WALKING" || 
		    UseEvent == "SNAIL_MUS" || 
		    UseEvent == "SNAIL_SING" || 
		    UseEvent == "DOOR_CLOSED" || 
		    UseEvent == "DOOR_OPEN" || 
		    UseEvent == "SHOP_BELL" || 
		    UseEvent == "SHOP_BELL2" ||
		    UseEvent == "BAG_BOMB" ||
		    UseEvent == "STRANGER_BIKE" ||
		    UseEvent == "STRANGER_NEWBIKE")
		{
			currentpos = transform.position;
			velx = (currentpos.x - oldposition.x) / Time.deltaTime;
			vely = (currentpos.y - oldposition.y) / Time.deltaTime;
			velz = (currentpos.z - oldposition.z) / Time.deltaTime;
			curvelocity.x = velx;
			curvelocity.y = vely;
			curvelocity.z = velz;
			oldposition = currentpos;
			vel = VectorConvert (curvelocity);
			forward = VectorConvert (transform.forward);

			result = eventsystem.getCategory(category, ref mastercategory);
			ERRCHECK(result);

			pos = VectorConvert(transform.position);
			result = Thing.set3DAttributes(ref pos, ref vel, ref forward);
		}
		
		if (UseEvent == "WALKING") 
		{
			if (fadewalk)
			{
				StartCoroutine (FadeOutSound(2));
				fadewalk = false;
			}
			// The floor value is pushed every frame, so surface changes apply while the footsteps
			// loop plays.
			result = LOCATION.setValue(FMODsound.floorvalue);
			ERRCHECK(result);

			// Example: walking becomes true, so Begin runs and once becomes false; later frames
			// with walking still true do nothing; when walking turns false, End runs and once is
			// true again.
			if (walking && once) 
			{
				once = false;
                Begin();
			}
			else if (!walking && !once)
			{
				once = true;
				End();
			}
		} 
		
		else if (UseEvent == "GALLERY_AMBIENCE") 
		{
			// Because of the else-if, an on request wins when both on and off are set in one
			// frame; the off flag stays set and is handled on the next frame. The pause pair works
			// the same way.
			if (ambience_on) 
			{
                Begin();
				ambience_on = false;
			}
			
			else if (ambience_off) 
			{
				End ();
				ambience_off = false;
			}

			if (ambience_pause_on) 
			{
				Thing.setPaused(true);
				ambience_pause_on = false;
			}
			
			else if (ambience_pause_off) 
			{
				Thing.setPaused(false);
				ambience_pause_off = false;
			}
		} 

		else if (UseEvent == "APART_AMBIENCE") 
		{
			if (apart_ambience_on) 
			{
				Begin ();
				apart_ambience_on = false;
			}
			
			else if (apart_ambience_off) 
			{
                End ();
				apart_ambience_off = false;
			}

			if (apart_ambience_pause_on) 
			{
				Thing.setPaused(true);
				apart_ambience_pause_on = false;
			}
			
			else if (apart_ambience_pause_off) 
			{
				Thing.setPaused(false);
				apart_ambience_pause_off = false;
			}
		} 

		else if (UseEvent == "DRIPS") 
		{
			// Unlike the ambience branches, both checks here are independent, so on and off raised
			// in the same frame run Begin and then End.
			if (drips_on) 
			{
                Begin();
				drips_on = false;
			}
			if (drips_off) 
			{
                End();
				drips_off = false;
			}
		} 
		
		else if (UseEvent == "EATING") 
		{
			// One-shot: eating is cleared after Begin and nothing calls End for it.
			if (eating) 
			{
                Begin();
				eating = false;
			}
		} 
		
		else if (UseEvent == "BANANA_WALK") 
		{
			if (banana_walk && once) 
			{
				once = false;
                Begin();
			}
			else if (!banana_walk && !once)
			{
				once = true;
				End();
			}
		} 


		else if (UseEvent == "PLAYER_TALKING") 
		{
			
			if (player_talking && once) 
			{
				once = false;
                Begin();
			}
			else if (!player_talking && !once)
			{
				once = true;
                End();
			}
		} 
		
		else if (UseEvent == "SHOPKEEPER_TALKING") 
		{
			
			if (shopkeeper_talking && once) 
			{
				once = false;
                Begin();
			}
			else if (!shopkeeper_talking && !once)
			{
				once = true;
                End();
			}
		} 
		
		else if (UseEvent == "SECURITY_TALKING") 
		{
			
			if (security_talking && once) 
			{
				once = false;
                Begin();
			}
			else if (!security_talking && !once)
			{
				once = true;
                End();
			}
		} 

		else if (UseEvent == "JANITOR_TALKING") 
		{
			
			if (janitor_talking && once) 
			{
				once = false;
                Begin();
			}
			else if (!janitor_talking && !once)
			{
				once = true;
                End();
			}
		} 


		else if (UseEvent == "BIKE") 
		{
			// The speed is pushed each frame even while stopped, so the next Begin starts at the
			// current speed.
			result = SPEED.setValue(FMODsound.bikespeed);
			
			ERRCHECK(result);
			if (cycling_on)
			{
				cycling_on = false;
                Begin();
			}
			if (cycling_off)
			{
				cycling_off = false;
                End();
			}
		} 
		
		else if (UseEvent == "OLDBIKE") 
		{
			result = OLDBIKE_SPEED.setValue(FMODsound.oldbikespeed);
			
			ERRCHECK(result);
			if (oldbike_cycling_on)
			{
				oldbike_cycling_on = false;
                Begin();
			}
			if (oldbike_cycling_off)
			{
				oldbike_cycling_off = false;
                End();
			}
		} 
		
		else if (UseEvent == "STRANGER_BIKE") 
		{
			result = STRANGER_SPEED.setValue(FMODsound.stranger_bikespeed);
			
			ERRCHECK(result);
			if (stranger_cycling_on)
			{
				stranger_cycling_on = false;
                Begin();
			}
			if (stranger_cycling_off)
			{
				stranger_cycling_off = false;
                End();
			}
		} 
		
		else if (UseEvent == "STRANGER_NEWBIKE") 
		{
			result = STRANGER_NEWSPEED.setValue(FMODsound.stranger_newbikespeed);
			
			ERRCHECK(result);
			if (stranger_newcycling_on)
			{
				stranger_newcycling_on = false;
                Begin();
			}
			if (stranger_newcycling_off)
			{
				stranger_newcycling_off = false;
                End();
			}
		} 
		
		else if (gameObject.name == "ANGRY_NEIGHBOUR") 
		{
			result = ANGRY_LOCATION.setValue(FMODsound.angry_floorvalue);

			ERRCHECK(result);			

			if (angry_walking && once) 
			{
				once = false;
                Begin();
			}
			else if (!angry_walking && !once)
			{
				once = true;
                End();
			}
		} 
		
		else if (UseEvent == "JANITOR_WALKING") 
		{
			result = JANITOR_LOCATION.setValue(FMODsound.janitor_floorvalue);
			
			ERRCHECK(result);
			if (janitor_walking_start)
			{
				janitor_walking_start = false;
                Begin();
			}
			if (janitor_walking_end)
			{
				janitor_walking_end = false;
                End();
			}
		} 
		
		else if (UseEvent == "SNAIL_MUS") 
		{
			if (snail_mus_start)
			{
				snail_mus_start = false;
                Begin();
			}
			if (snail_mus_end)
			{
				snail_mus_end = false;
                End();
			}
		} 
		
		else if (UseEvent == "SNAIL_SING") 
		{
			if (snail_sing_start)
			{
				snail_sing_start = false;
                Begin();
			}
			if (snail_sing_end)
			{
				snail_sing_end = false;
                End();
			}
		} 
		
		else if (gameObject.name == "DOT_OF_DEATH") 
		{
			// Example: with InverseLerp clamped to 0..1, a distance of 3 gives t = 0.5 and a value
			// of 4; a distance of 0 gives 8; any distance of 6 or more gives 0.
			distance = Vector2.Distance(new Vector2(transform.position.x, transform.position.z), new Vector2(player_pos.transform.position.x, player_pos.transform.position.z));
			
			distance_result = Mathf.Lerp(8, 0, Mathf.InverseLerp(0, 6, distance));
			
			result = DISTANCE_TO_DOT.setValue(distance_result);

			ERRCHECK(result);
			
			if (dot_start)
			{
				dot_start = false;
                Begin();
			}
			if (dot_end)
			{
				dot_end = false;
                End();
			}
		} 
		
		else if (UseEvent == "GUIDE") 
		{
			distance = Vector2.Distance(new Vector2(transform.position.x, transform.position.z), new Vector2(player_pos.transform.position.x, player_pos.transform.position.z));
			
			// The two ranges match, so this clamps the distance to 0..10; for example 4 gives 4
			// and 12 gives 10.
			distance_result = Mathf.Lerp(0, 10, Mathf.InverseLerp(0, 10, distance));
			
			result = GUIDE_DIST.setValue(distance_result);
			
			ERRCHECK(result);
			
			if (guide_on)
			{
				guide_on = false;
                Begin();
			}
			if (guide_off)
			{
				guide_off = false;
                End();
			}
		} 
		
		else if (UseEvent == "GUIDE_AMBIENT") 
		{
			if (guide_ambience_on)
			{
				guide_ambience_on = false;
                Begin();
			}
			if (guide_ambience_off)
			{
				guide_ambience_off = false;
                End();
			}
		} 
		
		else if (gameObject.name == "FMOD_NUMBER_COLLECTED")
		{
			if (number_collected)
			{
				// Pitch is set before Begin so this play uses the pitch the collector supplied.
				result = COLLECT_PITCH.setValue(FMODsound.collected_pitch);
                Begin();
				number_collected = false;
			}
		} 
		
		else if (gameObject.name == "FMOD_PLAYER_SELECT")
		{
			if (player_selected)
			{
                Begin();
				player_selected = false;
			}
		} 
		
		else if (gameObject.name == "FMOD_START_DREAM")
		{
			if (dream_start)
			{
                Begin();
				dream_start = false;
			}
		} 
		
		else if (gameObject.name == "FMOD_HIT_BY_CAR")
		{
			if (hitbycar)
			{
                Begin();
				hitbycar = false;
			}
		} 
		
		else if (UseEvent == "BIKE_BOOST")
		{

			if (bike_boost)
			{
                Begin();
				bike_boost = false;
			}
		} 
		
		else if (UseEvent == "TRANSACTION")
		{
			
			if (transaction)
			{
				
				Begin();

				transaction = false;
			}
		} 
		
		else if (gameObject.name == "FMOD_PUNCHED")
		{
			if (fmodpunch)
			{
                Begin();
				fmodpunch = false;
			}
		} 
		
		else if (UseEvent == "DOOR_CLOSED")
		{
			
			if (doorclosed)
			{
				
				// Raises the pitch 12 semitones for these door objects only; the pitch is never
				// reset here, so it stays raised. For other objects ERRCHECK sees the result left
				// by set3DAttributes earlier in this Update.
				if (gameObject.name == "SHOP_OUT" || gameObject.name == "SHOP_IN" || gameObject.name == "MUSEUM_IN" || gameObject.name == "MUSEUM_MAIN_DOOR_OUT")
					result = Thing.setPitch(12, FMOD.EVENT_PITCHUNITS.SEMITONES);

				ERRCHECK(result);

				Begin();

				doorclosed = false;
			}
		}
		
		else if (UseEvent == "DOOR_OPEN")
		{
			if (dooropen)
			{
				
				if (gameObject.name == "SHOP_OUT" || gameObject.name == "SHOP_IN" || gameObject.name == "MUSEUM_IN" || gameObject.name == "MUSEUM_MAIN_DOOR_OUT")
					result = Thing.setPitch(12, FMOD.EVENT_PITCHUNITS.SEMITONES);

				ERRCHECK(result);

                Begin();

				dooropen = false;
			}
		}
		
		else if (UseEvent == "SHOP_BELL")
		{
			if (dingding)
			{
                Begin();
				dingding = false;
			}
		}
		
		else if (UseEvent == "SHOP_BELL2")
		{
			if (dingding2)
			{
                Begin();
				dingding2 = false;
			}
		}
	
		else if (UseEvent == "IDEA_COLLECTED")
		{
			if (ideacollected)
			{
				// As with collected numbers, the pitch parameter is set before the one-shot
				// starts.
				result = IDEA_PITCH.setValue(FMODsound.idea_pitch);
				Begin();
				ideacollected = false;
			}
		} 
		
		else if (UseEvent == "BAG_BOMB")
		{
			if (bang)
			{
                Begin();
				bang = false;
			}
		} 
		
		else if (UseEvent == "USED_ITEM")
		{
			if (item_used)
			{
				Begin();
				item_used = false;
			}
		} 
		
		else if (UseEvent == "JUMP_OFF_BIKE")
		{
			if (jump_off_bike)
			{
                Begin();
				jump_off_bike = false;
			}
		} 
		

		else if (UseEvent == "ON_BENCH")
		{
			if (jump_on_bench)
			{
                Begin();
				jump_on_bench = false;
			}
		} 

		else if (UseEvent == "END_CREDITS_MUS")
		{
			if (end_mus)
			{
                Begin();
				end_mus = false;
			}
		} 

		else if (UseEvent == "BEAMING_DOWN") {

			if (beaming_down) {
				Begin ();
				beaming_down = false;
			}

			if (beaming_down_end) {
				End ();
				beaming_down_end = false;
			}
		} 

		else if (UseEvent == "RAIN") {
			
			if (raining) {
				Begin ();
				raining = false;
			}
			
			if (raining_end) {
				End ();
				raining_end = false;
			}
		} 
		
		else if (UseEvent == "WIND") {
			
			if (wind_on) {
				Begin ();
				wind_on = false;
			}
			
			if (wind_off) {
				End ();
				wind_off = false;
			}
		} 
		
		else if (UseEvent == "NEON_LIGHT")
		{
			if (lighton)
			{
                Begin();
				lighton = false;
			}
		} 
		
		else if (UseEvent == "STRANGER_BOOST")
		{
			if (stranger_boost)
			{
                Begin();
				stranger_boost = false;
			}
		} 
		
		else if (UseEvent == "CIRCUIT_SWITCH")
		{
			if (circuit_switch)
			{
                Begin();
				circuit_switch = false;
			}
		}
		
		else if (UseEvent == "NIGHTMARE_MUS") 
		{
			if (night_mus_on)
			{
                Begin();
				night_mus_on = false;
			}
			// Stops the event and also fades volume from fade_volume down to 0 over two seconds.
			if (night_mus_off)
			{
                End();
				StartCoroutine(FadeOutSound(2));
				night_mus_off = false;
			}
		} 
		
		else if (UseEvent == "FLOWERS_GROW") 
		{
			if (flowers_grow)
			{
                Begin();
				flowers_grow = false;
			}
		} 
		
		else if (UseEvent == "HEARTBEAT") 
		{
			if (begin_heart)
			{
                Begin();
				begin_heart = false;
			}

			if (end_heart)
			{
                End();
				end_heart = false;
			}
		}
		
		else if (UseEvent == "BEAMS") 
		{
			if (beams_on)
			{
                Begin();
				beams_on = false;
			}
			
			if (beams_off)
			{
                End();
				beams_off = false;
			}
		}
		
		else if (UseEvent == "TELEPORT") 
		{
			// The seek value is pushed every frame, before any start or stop request is handled.
			result = TELEPORT_SEEK.setValue(teleport_seek);
			
			if (teleport_on)
			{
                Begin();
				teleport_on = false;
			}
			
			if (teleport_off)
			{
                End();
				teleport_off = false;
			}
		}

		else if (UseEvent == "CAR_HORN") 
		{
			// beep is raised by this object's own trigger, but beep_off is shared, so the first
			// CAR_HORN instance to run clears it for the rest.
			if (beep)
			{
                Begin();
				beep = false;
			} 
			
			if (beep_off)
			{
				End();
				beep_off = false;
			}
		}
	}

	/// <summary>
	/// Every start request in Update goes through here, so a subclass override changes them all.
	/// </summary>
	public virtual void Begin()
	{
		result = Thing.start();
		ERRCHECK(result);
	}
	
	public virtual void End()
	{
		// The false argument is the same for every stop request; errors are only logged.
		result = Thing.stop(false);
		ERRCHECK(result);
	}

//===============================================
// below are additional functions
//===============================================
	
	public virtual void OnDrawGizmos()
	{
		// Unity looks up the icon by file name in the project's Gizmos folder.
		Gizmos.color = Color.magenta;
		Gizmos.DrawIcon(transform.position, "Audio Gizmo.png");
	}
	
	/// <summary>
	/// Only logs; it never throws or returns a status, so callers go on after a failed FMOD call.
	/// </summary>
	public virtual void ERRCHECK(FMOD.RESULT result)
	{
		if (result != FMOD.RESULT.OK)
            Debug.Log("FMOD error! " + result + " - " + FMOD.Error.String(result) + " on Object " + gameObject.name);
	}
	
	/// <summary>
	/// Copies the components one for one, with the same axis order and signs.
	/// </summary>
	public virtual FMOD.VECTOR VectorConvert(Vector3 Vector)
    {
        return new FMOD.VECTOR
        {
            x = Vector.x, 
            y = Vector.y, 
            z = Vector.z
        };
    }

	/// <summary>
	/// i rises by deltaTime / fadetime per frame; with fadetime 2 at 60 frames per second that is
	/// about 120 frames. Lerp clamps i, so the last frame sets exactly fade_volume. A fadetime of 0
	/// makes rate infinite, so it finishes in one frame.
	/// </summary>
	public virtual IEnumerator FadeInSound(float fadetime)
	{
		float i = 0;
		float rate = 1/fadetime;
		
		while (i < 1) 
		{
			i += Time.deltaTime * rate;
			volume = Mathf.Lerp(0, fade_volume, i);
			
			yield return null;
		}
	}

	/// <summary>
	/// Mirror of FadeInSound, from fade_volume down to 0; if a fade-in is still running, both write
	/// volume each frame and the one that runs later wins.
	/// </summary>
	public virtual IEnumerator FadeOutSound(float fadetime){
		float i = 0;
		float rate = 1/fadetime;
		
		while (i < 1) 
		{
			i += Time.deltaTime * rate;
			volume = Mathf.Lerp(fade_volume, 0, i);
			
			yield return null;
		}
	}
	
	public virtual void OnTriggerEnter(Collider col)
	{
		// Only the player triggers a horn, and only while MASTER_CONTROL.killedstate is false.
		if (col.gameObject.tag == "PLAYER" && MASTER_CONTROL.killedstate == false)
		{

			if (this.gameObject.tag == "CAR_TOP")
			{
				// Range with int bounds excludes the upper one, so chance is 0 or 1 and a top-lane
				// car queues a beep half the time. On a miss hasPlayed stays false, so a later
				// entry can try again.
				int chance = UnityEngine.Random.Range(0, 2);

				if (hasPlayed == false && chance == 1 && CAR_SPAWNER_TOP.stop_top == false)
				{
					beep = true;

					hasPlayed = true;
				}
			}

			else if (this.gameObject.tag == "CAR_BOT")
			{
				// Bottom-lane cars queue a beep on the first qualifying entry; both lanes check
				// CAR_SPAWNER_TOP.stop_top.
				if (hasPlayed == false && CAR_SPAWNER_TOP.stop_top == false)
				{
					beep = true;

					hasPlayed = true;
				}
			}
		}
	}
	
	public virtual void Main(){}
}
