using System.Collections;
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class FMODsound_crowd : MonoBehaviour
{

	/// <summary>
	/// Static handle used to keep only one crowd emitter alive across scene loads.
	/// </summary>
	public static GameObject instance_crowd;
	
	//	FMODstudio
	protected FMOD.EventSystem eventsystem;
	protected FMOD.System system;
	protected FMOD.EventGroup Group;
	protected FMOD.EventCategory mastercategory;
	protected FMOD.Event Thing;
	protected FMOD.RESULT result;
	protected FMOD.EventParameter occlusionLevel;
	protected float occlusionLevelFloat;
	protected FMOD.ChannelGroup channelgroup;
	protected FMOD.DSP lowpassEffect;
	public string group;
	public string UseEvent;
	public string category = "master";
	public GameObject SoundController;
	
	//  Audio Locations
	public static bool crowd_on;
	public static bool crowd_off;
	private bool once1;
	private bool once2;
	private bool once3;
	private bool once4;
	private bool once5;
	
	//	Position
	protected FMOD.VECTOR pos;
	protected FMOD.VECTOR vel;
	protected FMOD.VECTOR orient;
	protected FMOD.VECTOR forward;
	protected GameObject Controller;
	protected Rigidbody me;
	
	public float rangemin;
	public float rangemax;
	public float volume;
	public float fade_volume;
	//  Audio Max Distance
	public Transform player_pos = null;
	// crowd lowpass
	FMOD.EventParameter CROWD_LOWPASS;
	float crowd_lowpass;
	
	private float distance;
	private float distance_result;
	//  Velocity
	public Vector3 currentpos;
	public Vector3 oldposition;
	public float velx;
	public float vely;
	public float velz;
	public Vector3 curvelocity;
	
	Vector3 entrance_pos = new Vector3 (-5, 0, 0);
	float main_distance;
	bool hasPlayed;
	bool beep;

	public void Awake()
	{
		SoundController = GameObject.FindWithTag("FMOD_SOUND_CONTROL");
	
		// A second copy that arrives with a newly loaded scene destroys itself, so the first
		// instance keeps its playing event and flags.
		if (instance_crowd)Destroy (gameObject);
		else
		{
			DontDestroyOnLoad (gameObject);
			instance_crowd = gameObject;
		}
		
		// crowd_on is static and is consumed in Update, so the crowd starts once when the gallery
		// scene first loads.
		if (UseEvent == "CROWD" && Application.loadedLevelName == "MAIN_GALLERY")
		{
			volume = 0.1f;
			crowd_lowpass = 0.1f;
			crowd_on = true;
		}
	}

	// Use this for initialization
	public void Start ()
	{		
		
		//if no sound system was found (FMODsystem for _ not found), deactivate self
		if (SoundController == null)
		{
			Debug.LogError("FMODsystem for " + this + " on " + transform.name + " not found!");
			Destroy(this);
			return;
		}
		//else the sound system was found, so find System and EventSystem from FMODsystem
		else
		{
			FMODsystem CU = (FMODsystem)SoundController.GetComponent(typeof(FMODsystem));
			eventsystem = CU.getEventSystem();
			system = CU.getSystem();
		}
		
		//get Group
		result = eventsystem.getGroup(group, false, ref Group);
		ERRCHECK(result);

		//get event
		result = Group.getEvent(UseEvent, FMOD.EVENT_MODE.USERDSP, ref Thing);
		ERRCHECK(result);
		
		result = eventsystem.getCategory(category, ref mastercategory);
		ERRCHECK(result);
		
		//update current and old position every rame in case of moving
		currentpos = transform.position;
		velx = (currentpos.x - oldposition.x) / Time.deltaTime;
		vely = (currentpos.y - oldposition.y) / Time.deltaTime;
		velz = (currentpos.z - oldposition.z) / Time.deltaTime;
 
		//put converted positions in curvel
		curvelocity.x = velx;
		curvelocity.y = vely;
		curvelocity.z = velz;

		oldposition = currentpos;			
		vel = VectorConvert(curvelocity);
		forward = VectorConvert(transform.forward);
		pos = VectorConvert(transform.position);
		result = Thing.set3DAttributes(ref pos, ref vel, ref forward);

		//set parameters to be used with sound event
		result = Thing.getParameter("CROWD_LOWPASS", ref CROWD_LOWPASS);
		ERRCHECK(result);
		result = CROWD_LOWPASS.getRange(ref rangemin, ref rangemax);
		ERRCHECK(result);
	}
	
	// Update is called once per frame
	public void Update ()
	{
		
		// remove the sound object once the player is outside the gallery levels
		if (Application.loadedLevelName != "MUSEUM_HALLWAY_ABC" && Application.loadedLevelName != "MONA_ROOM" && Application.loadedLevelName != "MAIN_GALLERY" && Application.loadedLevelName != "OUTSIDE_G&M" && Application.loadedLevelName != "SCULPT_ROOM" && Application.loadedLevelName != "JANITOR_INSTALLATION") { End(); Destroy(gameObject); }
		
		//crowd changes positions based on distance player travels through the gallery
		if (Application.loadedLevelName == "MAIN_GALLERY" && !once1)
		{
			// Moving the emitter by whole units in one frame gives a large velocity spike for that
			// frame, for example 6 units / 0.02 s = 300 units/s.
			volume = 0.15f;
			transform.position = new Vector3 (0, 1, 12);
			crowd_lowpass = 0.6f;
			once1 = true;
			once2 = false;
			once3 = false;
			once4 = false;
		}
		else if (Application.loadedLevelName == "MUSEUM_HALLWAY_ABC" && !once2)
		{
			volume = 0.15f;
			transform.position = new Vector3 (0, 1, 6);
			crowd_lowpass = 0.3f;
			once2 = true;
			once1 = false;
			once3 = false;
			once4 = false;
		}
		else if (Application.loadedLevelName == "MONA_ROOM" && !once3)
		{
			volume = 0.15f;
			transform.position = new Vector3 (0, 1, 0);
			crowd_lowpass = 0.1f;
			once3 = true;
			once1 = false;
			once2 = false;
			once4 = false;
		}
		else if (Application.loadedLevelName == "SCULPT_ROOM" && !once4)
		{
			volume = 0.15f;
			transform.position = new Vector3 (-10, 1, 12);
			crowd_lowpass = 0.8f;
			once4 = true;
			once1 = false;
			once2 = false;
			once3 = false;
		}
		else if (Application.loadedLevelName == "OUTSIDE_G&M" && !once5)
		{
			volume = 0.15f;
			// once5 is set and then cleared in the same block, so this move runs on every frame in
			// OUTSIDE_G&M; once4 is cleared but once5 is not kept.
			transform.position = new Vector3 (2.5f, 0, 9.75f);
			once5 = true;
			once1 = false;
			once2 = false;
			once3 = false;
			once4 = false;
			once5 = false;
		}
		
		currentpos = transform.position;
		velx = (currentpos.x - oldposition.x) / Time.deltaTime;
		vely = (currentpos.y - oldposition.y) / Time.deltaTime;
		velz = (currentpos.z - oldposition.z) / Time.deltaTime;
 
		//put converted positions in curvel
		curvelocity.x = velx;
		curvelocity.y = vely;
		curvelocity.z = velz;

		oldposition = currentpos;
	
		//set sound direction, position and velocity
		vel = VectorConvert(curvelocity);
		forward = VectorConvert(transform.forward);

		
		//update eventsystem so that it knows it can change volume
		result = eventsystem.getCategory(category, ref mastercategory);
		ERRCHECK(result);
		
		//set sound position via code (x,y,z), set sounds of direction (he.forward), set velocity (vel)
		pos = VectorConvert(transform.position);
		result = Thing.set3DAttributes(ref pos, ref vel, ref forward);
	
		//set the volume again, so that it can change while playing
		result = Thing.setVolume(volume);
		//set the sound lowpass
		result = CROWD_LOWPASS.setValue(crowd_lowpass);
		
		//These are to play the sound when an object/area is triggered from somewher else which means that the sound is not linked to an animation - always use when sounds will fade rather than stop
		if (crowd_on) 
		{
			Begin();
			crowd_on = false;
		}
		// Both static flags are cleared after use, so any script can request one start or one
		// stop.
		if (crowd_off) 
		{
			End();
			crowd_off = false;
		}

	}
	
	//function used to start audio event	
	public void Begin()
	{
		result = Thing.start();
		ERRCHECK(result);
	}
	
	//function used to end audio event
	public void End()
	{
		result = Thing.stop(false);
		ERRCHECK(result);
	}
	
	//Function to draw icon in scene view to show where sounds are. Only visible in scene view/editor.
	public void OnDrawGizmos ()
	{
		Gizmos.color = Color.magenta;
		Gizmos.DrawIcon(this.transform.position, "Audio Gizmo.png", true);
	}
	
	//Function used to check for errors when astablishing connecting with sounds. Calls fmod error strings to specify error
	//Only useful when debugging/creating sounds
	public void ERRCHECK (FMOD.RESULT result)
	{
		if (result != FMOD.RESULT.OK)
			Debug.Log ("FMOD error! " + result + " - " + FMOD.Error.String(result) + " on Object " + gameObject.name);
	}
		
	public FMOD.VECTOR VectorConvert (Vector3 Vector)
	{
		FMOD.VECTOR temporary = new FMOD.VECTOR();
		temporary.x = Vector.x;
		temporary.y = Vector.y;
		temporary.z = Vector.z;
		return(temporary);
	}
	
	public IEnumerator FadeInSound (float fadetime)
	{
		float i = 0;
		// A fadetime of zero makes rate infinite, so the first step jumps straight to the end
		// value.
		float rate = 1 / fadetime;

		while (i < 1.0f)
		{
			// Progress accumulates with frame time, for example a 2 s fade gains 0.01 per 0.02 s
			// frame, over about 100 frames; the final step can push i past 1, and Lerp clamps it.
			i += Time.deltaTime * rate;
			volume = Mathf.Lerp(0, fade_volume, i);
			yield return null;
		}
	}
	
	public IEnumerator FadeOutSound (float fadetime)
	{
		float i = 0;
		float rate = 1 / fadetime;

		while (i < 1.0f)
		{
			i += Time.deltaTime * rate;
			volume = Mathf.Lerp (fade_volume, 0, i);
			yield return null;
		}
	}
	
	public void Main ()
	{
		instance_crowd = gameObject;
	}
}
