using System.Collections;
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class FMODsound_football : MonoBehaviour
{

	//	Football Instance for Singleton
	public static GameObject instance_football;
	
	//	FMOD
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
	
	//	Audio Locations
	public static bool footballon;
	public static bool footballoff;
	public static float neigh_door_open; // how much opened the neighbours door is during the scene
	public static bool circuit_switch; // for switching sound off
	public static bool football_pause_on;
	public static bool football_pause_off;


	//	Position
	protected FMOD.VECTOR pos;
	protected FMOD.VECTOR vel;
	protected FMOD.VECTOR orient;
	protected GameObject Controller;
	protected Rigidbody me;
	
	public float rangemin;
	public float rangemax;
	public float volume;
	public float fade_volume;
	public Transform player_pos = null;
	
	//	Max Audio Distance
	private float distance;
	private float distance_result;
	FMOD.EventParameter NEIGHBOUR_DOOR;
	GameObject player_trans;
	float main_distance;

	public void Awake()
	{
		SoundController = GameObject.FindWithTag("FMOD_SOUND_CONTROL");
		
		// A duplicate that comes with a reloaded scene removes itself, so the broadcast keeps its
		// playback position.
		if (instance_football) Destroy (gameObject);
		else
		{
			DontDestroyOnLoad (gameObject);
			instance_football = gameObject;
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
		
		//get the sound parameters
		if (UseEvent == "FOOTBALL_GAME")
		{
			// NEIGHBOUR_DOOR is fetched only for FOOTBALL_GAME, and Update touches it only under
			// the same check.
			result = Thing.getParameter("NEIGHBOUR_DOOR", ref NEIGHBOUR_DOOR);
			ERRCHECK(result);
			result = NEIGHBOUR_DOOR.getRange(ref rangemin, ref rangemax);
			ERRCHECK(result);
		}
	}
	
	// Update is called once per frame
	public void Update ()
	{
		
		//set the volume again, so that it can change while playing
		result = Thing.setVolume(volume);
		
		// remove the sound object once the player is outside the apartment levels
		if (Application.loadedLevelName != "HALLWAY" && Application.loadedLevelName != "OUTSIDE_APART" && Application.loadedLevelName != "APARTMENT" && Application.loadedLevelName != "NIGHTMARE_WORLD" ) { End(); Destroy(gameObject); }

		if (UseEvent == "FOOTBALL_GAME")
		{
			// neigh_door_open is static and is written by scene scripts; it is sent every frame to
			// set how muffled the sound is through the door.
			result = NEIGHBOUR_DOOR.setValue(neigh_door_open);
		
			if (footballon) 
			{
				Begin();
				footballon = false;
			}
		
			if (footballoff) 
			{
				End();
				footballoff = false;
			}
			// If both pause flags are set in the same frame, pause wins and the resume request
			// waits for the next frame.
			if (football_pause_on) 
			{
				Thing.setPaused(true);
				football_pause_on = false;
			}
			else if (football_pause_off) 
			{
				Thing.setPaused(false);
				football_pause_off = false;
			}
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
		// A fadetime of zero makes rate infinite, so volume jumps to its end value on the first
		// frame.
		float rate = 1 / fadetime;

		while (i < 1.0f)
		{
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
		instance_football = gameObject;
	}
}
