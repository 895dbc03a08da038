using UnityEngine;

[System.Serializable]
public class FMODsound_car : MonoBehaviour
{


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
	
	//  Audio Locations
	private bool car_on = true;
	public static bool car_off;
	private bool local_car_off; 

	//	Position
	protected FMOD.VECTOR pos;
	protected FMOD.VECTOR vel;
	protected FMOD.VECTOR orient;
	protected FMOD.VECTOR forward;
	protected GameObject Controller;
	
	public float rangemin;
	public float rangemax;
	public float volume;
	public float fade_volume;

	//  Audio Max Distance
	public Transform player_pos = null;
	private float distance;
	private float distance_result;
	//  Velocity
	public Vector3 currentpos;
	public Vector3 oldposition;
	public float velx;
	public float vely;
	public float velz;
	public Vector3 curvelocity;
	
	GameObject player_trans;
	Vector3 entrance_pos = new Vector3 (-5, 0, 0);
	float main_distance;
	bool hasPlayed;
	bool beep;

	public void Awake()
	{
		SoundController = GameObject.FindWithTag("FMOD_SOUND_CONTROL");
		
		// These scene names reset the flags every time a level loads; car_off is static, so
		// without this reset a stop from an earlier scene would keep every car silent in the next
		// one.
		if (Application.loadedLevelName == "OUTSIDE_SHOP" || Application.loadedLevelName == "OUTSIDE_APART" || Application.loadedLevelName == "CYCLING_TO_SHOP" || Application.loadedLevelName == "CYCLING_AFTER_THIEF")
		{
			car_on = true;
			car_off = false;
			local_car_off = false;
		}
	}

	// Use this for initialization
	public void Start ()
	{
		
		// Only objects tagged CAR_TOP, CAR_BOT or PIANO look up the player and get 3D positioning;
		// any other tag leaves player_pos as set in the inspector.
		if (gameObject.tag == "CAR_TOP" || gameObject.tag == "CAR_BOT" || gameObject.tag == "PIANO")
		{
		
			// In the cycling scenes the player is found through PLAYER_PARENT instead of PLAYER;
			// if the tagged object is missing, the transform lookup throws before the sound system
			// is checked.
			if (Application.loadedLevelName == "CYCLING_TO_SHOP" || Application.loadedLevelName == "CYCLING_AFTER_THIEF")
			{
				SoundController = GameObject.FindWithTag("FMOD_SOUND_CONTROL"); 
			
				player_trans = GameObject.FindWithTag("PLAYER_PARENT");
				player_pos = player_trans.transform;
			}
			else 
			{
				SoundController = GameObject.FindWithTag("FMOD_SOUND_CONTROL"); 
			
				player_trans = GameObject.FindWithTag("PLAYER");
				player_pos = player_trans.transform;
			}
		}
		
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
		
		if (gameObject.tag == "CAR_TOP" || gameObject.tag == "CAR_BOT" || gameObject.tag == "PIANO")
		{
			//update current and old position every rame in case of moving
			currentpos = transform.position;
			// On the first frame oldposition is still zero, so this velocity is the whole world
			// position divided by one frame time, for example 10 units / 0.02 s = 500 units/s.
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
		}
	}
	
	// Update is called once per frame
	public void Update ()
	{
	
		//set the volume again, so that it can change while playing
		result = Thing.setVolume(volume);



		if (gameObject.tag == "CAR_TOP" || gameObject.tag == "CAR_BOT" || gameObject.tag == "PIANO")
		{
			//update current and old position every rame in case of moving
			currentpos = transform.position;
			velx = (currentpos.x - oldposition.x) / Time.deltaTime;
			vely = (currentpos.y - oldposition.y) / Time.deltaTime;
			velz = (currentpos.z - oldposition.z) / Time.deltaTime;
 
			//put converted positions in curvel
			curvelocity.x = velx;
			curvelocity.y = vely;
			curvelocity.z = velz;

			// update the oldposition so that next frame has a reference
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
		}
		
		
		
		
		
		
		if (UseEvent == "CAR_ENGINE"){
			
			// car_on starts true and is cleared after the first start, so the event starts once
			// per component.
			if (car_on) 
			{
				Begin();
				car_on = false;
			}
			// car_off is static and never cleared here, so while it is true every car and piano
			// calls End each frame.
			if (car_off) End();

			
			//clause to stop car audio when levels change based on tags
			if (local_car_off) 
			{
				End ();
				local_car_off = false;
			}
			
			
			
			
		}
		else if (UseEvent == "PIANO"){
			
			if (car_on) 
			{
				Begin();
				car_on = false;
			}
			if (car_off) End();

			
			//clause to stop car audio when levels change based on tags
			if (local_car_off) 
			{
				End ();
				local_car_off = false;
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
		// stop(false) lets the event fade out, because these sounds are not tied to player
		// animations.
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
		// Errors are only logged; execution continues with whatever handle the failed call left.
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
	
	//This code section is specifically for the sounds attached to objects that move. The objects get turned off or on through trigger colliders.
	//This is also not dialogue so it must fade out or it will stop abruptly s it will not be linked with the player animations
	public void OnTriggerEnter(Collider col)
	{
		if (col.gameObject.tag == "ENGINE_OFF_LEFT") 
		{
			// Left-side zones stop top-lane cars and the piano; right-side zones stop only
			// bottom-lane cars.
			if (gameObject.tag == "CAR_TOP" || gameObject.tag == "PIANO")  local_car_off = true;
		}
		else if (col.gameObject.tag == "ENGINE_OFF_RIGHT") 
		{
			if (gameObject.tag == "CAR_BOT") local_car_off = true;
		}
	}
}
