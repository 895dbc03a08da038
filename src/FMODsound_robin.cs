/*
 * Drives one 3D sound event for a robin and keeps a single instance across scene loads. Awake
 * keeps the first copy and destroys later ones. Start gets the FMOD event system from the tagged
 * sound controller, then fetches the event and its BIRD_STATE parameter. Update then sends volume,
 * position and velocity to the event every frame and acts on the static robin_go and robin_gone
 * requests, which any script can set. Outside the three listed scenes it stops the event and
 * destroys the object.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class FMODsound_robin : MonoBehaviour
{
	
	[System.NonSerialized]
	public static GameObject instance_robin1;
		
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
	public string category = 		"master"; // always master for now
	public GameObject SoundController;
	[System.NonSerialized]
	public static bool robin_go = false;
	[System.NonSerialized]
	public static bool robin_gone = false;
	[System.NonSerialized]
	public static float robin_condition = 0.5f; 
	private bool once = true;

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
	public Transform player_pos;
	private FMOD.EventParameter LOCATION;
	private FMOD.EventParameter BIRD_STATE;


	private float distance;
	private float distance_result;

	public Vector3 currentpos;
	public Vector3 oldposition;
	public float velx;
	public float vely;
	public float velz;
	public Vector3 curvelocity;
	private GameObject player_trans;
	private float main_distance;

	void Awake() //I replaced start with awake so that it runs first
	{
		SoundController = GameObject.FindWithTag("FMOD_SOUND_CONTROL");

		// The static reference survives scene loads, so a copy in a later scene finds it set and
		// removes its whole GameObject.
		if (instance_robin1)
		{
			UnityEngine.Object.Destroy(gameObject);
		}
		else
		{
			UnityEngine.Object.DontDestroyOnLoad(gameObject);
			instance_robin1 = gameObject;
		}
	}
	
	
	
	// Use this for initialization
	void Start () 
	{	
		
		
		SoundController = GameObject.FindWithTag("FMOD_SOUND_CONTROL");
		player_trans = GameObject.FindWithTag("PLAYER");

		player_pos = player_trans.transform;
		
		if (SoundController == null)
		{
			Debug.LogError("FMODsystem for " + this + " on " + transform.name + " not found!");
			UnityEngine.Object.Destroy(this);
			return;
		}		
		else
		{	
			FMODsystem temp = (FMODsystem)SoundController.GetComponent(typeof(FMODsystem));
			eventsystem = 	temp.getEventSystem();
			system = 		temp.getSystem();
		}
		
			// Each lookup uses the previous result: the event system gives the group, and the
			// group gives the event in Thing. ERRCHECK only logs, so execution continues after a
			// failed step.
			result = 		eventsystem.getGroup(group, false, ref Group); 			ERRCHECK(result);
			
			result = 		Group.getEvent(UseEvent, FMOD.EVENT_MODE.USERDSP, ref Thing); 		ERRCHECK(result);

			result = 		eventsystem.getCategory(category, ref mastercategory); 	ERRCHECK(result);

			// Find Velocity with current position and last updated position
			currentpos = gameObject.transform.position;
			// Velocity is the displacement since the last sample divided by frame time; here
			// oldposition still holds its serialized value, so the first sample measures from that
			// point.
			velx =  (currentpos.x - oldposition.x)/ (Time.deltaTime);
			vely =  (currentpos.y - oldposition.y)/ (Time.deltaTime);
			velz =  (currentpos.z - oldposition.z)/ (Time.deltaTime);
			
			
			curvelocity.x = velx;
			curvelocity.y = vely;
			curvelocity.z = velz;
			
			oldposition = currentpos;

			vel =			VectorConvert(curvelocity);

			forward =		VectorConvert(gameObject.transform.forward);
			pos = 			VectorConvert(gameObject.transform.position);

			result = 		Thing.set3DAttributes(ref pos, ref vel, ref forward); 	

			result = 		Thing.getParameter("BIRD_STATE", ref BIRD_STATE); 		ERRCHECK(result);
			
			// Copies the parameter's allowed range into the public rangemin and rangemax, where
			// the Inspector shows it.
			result = 		BIRD_STATE.getRange(ref rangemin, ref rangemax); 		ERRCHECK(result);
		
	}
	
	// Update is called once per frame
	void Update ()
	{
		// Destroy is deferred to the end of the frame, so the rest of Update still runs once after
		// End.
		if (Application.loadedLevelName != "HALLWAY" && Application.loadedLevelName != "OUTSIDE_APART"  && Application.loadedLevelName != "APARTMENT")
		{
			End();
			Destroy(gameObject);
		}
		
		
		// Apply the current volume
		result = Thing.setVolume(volume);
		
		
		// Find Velocity with current position and last updated position
		currentpos = gameObject.transform.position;
		// Example: moving from x = 1.0 to x = 1.1 in a 0.02 s frame gives velx = 0.1 / 0.02 = 5
		// units per second.
		velx =  (currentpos.x - oldposition.x)/ (Time.deltaTime);
		vely =  (currentpos.y - oldposition.y)/ (Time.deltaTime);
		velz =  (currentpos.z - oldposition.z)/ (Time.deltaTime);
		
		
		curvelocity.x = velx;
		curvelocity.y = vely;
		curvelocity.z = velz;
		
		oldposition = currentpos;

		vel =			VectorConvert(curvelocity);

		forward =		VectorConvert(gameObject.transform.forward);
			
		// Get Categories of FMOD sounds created
		result = 		eventsystem.getCategory(category, ref mastercategory); 	ERRCHECK(result);

		// Set PosLoop position to object that the script is attached to	
		pos = 			VectorConvert(gameObject.transform.position);

		result = 		Thing.set3DAttributes(ref pos, ref vel, ref forward); 	

	if(robin_go){
			result = 	BIRD_STATE.setValue(robin_condition);
			Begin();
			robin_go = false;
	}
	if(robin_gone){
			result = 	BIRD_STATE.setValue(robin_condition);
		
			End();
			robin_gone = false;
	}
	}

    /*
    *	Plays the respective event.
    **/ 
    public virtual void Begin()
	{
		result = Thing.start(); 				ERRCHECK(result);
	}

    /*
    *
    *	Stops the respective event.
    */
    public virtual void End()
	{
		// Passing false asks for a non-immediate stop.
		result = 		Thing.stop(false); 			ERRCHECK(result);
	}

    /*
    *
    *	Draws an icon in the Unity Editor (not in game).
    */
    public virtual void OnDrawGizmos() 
	{
    	 Gizmos.color = Color.magenta; //Set a cool color
    	 Gizmos.DrawIcon(transform.position, "Audio Gizmo.png"); 
    }

    /*
    *
    *	Used to check for errors within FMOD.
    */
    public virtual void ERRCHECK(FMOD.RESULT result)
	{	
		// Only logs non-OK results with the object name; it never throws or stops the caller.
		if (result != FMOD.RESULT.OK)
		{	
			Debug.Log("FMOD error! " + result + " - " + FMOD.Error.String(result) + " on Object " + gameObject.name);
		}
    }

    //Converts a Unity vector to an FMOD vector.
    public virtual FMOD.VECTOR VectorConvert(Vector3 Vector)
	{
    	FMOD.VECTOR fmodvec;
    	
    	fmodvec.x = Vector.x;
    	fmodvec.y = Vector.y;
    	fmodvec.z = Vector.z;
    	
    	return fmodvec;
    }
	
	//Fades in the sound.
	public virtual IEnumerator FadeInSound(float fadetime){	
		float i = 0;
		// i runs from 0 to 1 over fadetime seconds: with fadetime 2, rate is 0.5 and a 0.02 s
		// frame adds 0.01, so the fade takes about 100 frames. Mathf.Lerp clamps i, so the last
		// step lands on fade_volume. Only volume changes here; Update applies it.
		float rate = 1.0f/fadetime;
		while(i < 1.0f){
			i += Time.deltaTime * rate;
			volume = Mathf.Lerp(0, fade_volume, i);
			yield return null;
		}

	}	
	
	//Fades out the sound.	
	public virtual IEnumerator FadeOutSound(float fadetime){	
		float i = 0;
		float rate = 1.0f/fadetime;
		while(i < 1.0f){
			i += Time.deltaTime * rate;
			// Lerp clamps i at 1, so the final frame leaves volume at exactly 0.
			volume = Mathf.Lerp(fade_volume, 0, i);

			yield return null;
		}
	}

	public virtual void Main()
	{
		// Sets the shared instance directly, without the duplicate check that Awake performs.
		instance_robin1 = gameObject;
	}
}
