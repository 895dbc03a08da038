/*
 * Plays one 3D sound event whose TECHNO_PITCH, TECHNO_FREQ and TECHNO_SPREAD parameters follow
 * static floats that any script can write. Awake keeps a single instance across scene loads unless
 * MASTER_CONTROL.player_select is "BANANA"; in that case a copy neither destroys itself nor
 * persists. Start fetches the event and its three parameters from the FMOD event system on the
 * tagged sound controller. Update then sends volume, position, velocity and all three parameter
 * values each frame. It also acts on the techno_on and techno_off requests, and outside HALLWAY
 * and APARTMENT it stops the event and destroys the object.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class FMODsound_techno : MonoBehaviour
{
	
	[System.NonSerialized]
	public static GameObject instance_techno;
		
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
	public string category = 		"master";
	public GameObject SoundController;
	[System.NonSerialized]
	public static float techno_pitch;
	[System.NonSerialized]
	public static float techno_freq;
	[System.NonSerialized]
	public static float techno_spread;
	[System.NonSerialized]
	public static bool techno_on = false;
	[System.NonSerialized]
	public static bool techno_off = false;
	private bool once = true;

	protected FMOD.VECTOR pos;
	protected FMOD.VECTOR vel;
	protected FMOD.VECTOR orient;
	
	protected GameObject Controller;

	protected Rigidbody me;
		
	public float rangemin;
	public float rangemax;

	public float volume;
	public float fade_volume;
	public Transform player_pos;
	private FMOD.EventParameter TECHNO_PITCH;
	private FMOD.EventParameter TECHNO_FREQ;
	private FMOD.EventParameter TECHNO_SPREAD;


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
		
		// With player_select "BANANA", instance_techno stays unset, so every copy survives and
		// none is kept across scene loads.
		if (MASTER_CONTROL.player_select != "BANANA")
		{
			if (instance_techno)
			{
				UnityEngine.Object.Destroy(gameObject);
			}
			else
			{
				UnityEngine.Object.DontDestroyOnLoad(gameObject);
				instance_techno = gameObject;
			}
		}
	}

	// Use this for initialization
	void Start () 
	{	
		FMODsystem tempfmod;
		
		// Start does not search for the controller again and depends on the lookup done in Awake.
		if (SoundController == null)
		{
			Debug.LogError("FMODsystem for " + this + " on " + transform.name + " not found!");
			UnityEngine.Object.Destroy(this);
			return;
		}		
		else
		{	
			tempfmod = (FMODsystem)SoundController.GetComponent(typeof(FMODsystem));
			eventsystem = 	tempfmod.getEventSystem();
			system = 		tempfmod.getSystem();
		}
		
			result = 		eventsystem.getGroup(group, false, ref Group); 			ERRCHECK(result);
			
			result = 		Group.getEvent(UseEvent, FMOD.EVENT_MODE.USERDSP, ref Thing); 		ERRCHECK(result);

			result = 		eventsystem.getCategory(category, ref mastercategory); 	ERRCHECK(result);

			// Find Velocity with current position and last updated position
			currentpos = gameObject.transform.position;
			// Velocity is displacement divided by frame time; oldposition still holds its
			// serialized value here, so the first sample measures from that point.
			velx =  (currentpos.x - oldposition.x)/ (Time.deltaTime);
			vely =  (currentpos.y - oldposition.y)/ (Time.deltaTime);
			velz =  (currentpos.z - oldposition.z)/ (Time.deltaTime);
			
			
			curvelocity.x = velx;
			curvelocity.y = vely;
			curvelocity.z = velz;
			
			oldposition = currentpos;

			vel =			VectorConvert(curvelocity);

			FMOD.VECTOR forward =		VectorConvert(gameObject.transform.forward);
			pos = 			VectorConvert(gameObject.transform.position);

			result = 		Thing.set3DAttributes(ref pos, ref vel, ref forward); 	

			result = 		Thing.getParameter("TECHNO_PITCH", ref TECHNO_PITCH); 		ERRCHECK(result);
			
			// All three getRange calls write into the same rangemin and rangemax, so after Start
			// they hold the TECHNO_SPREAD range.
			result = 		TECHNO_PITCH.getRange(ref rangemin, ref rangemax); 		ERRCHECK(result);

			result = 		Thing.getParameter("TECHNO_FREQ", ref TECHNO_FREQ); 		ERRCHECK(result);
			
			result = 		TECHNO_FREQ.getRange(ref rangemin, ref rangemax); 		ERRCHECK(result);			


			result = 		Thing.getParameter("TECHNO_SPREAD", ref TECHNO_SPREAD); 		ERRCHECK(result);
			
			result = 		TECHNO_SPREAD.getRange(ref rangemin, ref rangemax); 		ERRCHECK(result);				

	
	}
	
	// Update is called once per frame
	void Update ()
	{
		// Destroy takes effect at the end of the frame, so the rest of Update still runs once
		// after End.
		if (Application.loadedLevelName != "HALLWAY" && Application.loadedLevelName != "APARTMENT")
		{
			End();
			Destroy(gameObject);
		}
		
		
		// Apply the current volume
		result = Thing.setVolume(volume);


		// Find Velocity with current position and last updated position
		currentpos = gameObject.transform.position;
		// Example: moving 0.05 units along y in a 0.025 s frame gives vely = 0.05 / 0.025 = 2
		// units per second.
		velx =  (currentpos.x - oldposition.x)/ (Time.deltaTime);
		vely =  (currentpos.y - oldposition.y)/ (Time.deltaTime);
		velz =  (currentpos.z - oldposition.z)/ (Time.deltaTime);
		
		
		curvelocity.x = velx;
		curvelocity.y = vely;
		curvelocity.z = velz;
		
		oldposition = currentpos;

		vel =			VectorConvert(curvelocity);

		FMOD.VECTOR forward =		VectorConvert(gameObject.transform.forward);
			
		// Get Categories of FMOD sounds created
		result = 		eventsystem.getCategory(category, ref mastercategory); 	ERRCHECK(result);

		// Set PosLoop position to object that the script is attached to	
		pos = 			VectorConvert(gameObject.transform.position);

		result = 		Thing.set3DAttributes(ref pos, ref vel, ref forward); 	

		// This code does not clamp the values to the ranges read in Start.
		result = 		TECHNO_PITCH.setValue(techno_pitch);
		result = 		TECHNO_FREQ.setValue(techno_freq);
		result = 		TECHNO_SPREAD.setValue(techno_spread);
		if(techno_on){
				
				Begin();
				techno_on = false;
		}
		if(techno_off){
			
			End();
			techno_off = false;
		}

	}

    /*
    *	Plays the respective event.
    **/
    public virtual void Begin(){
		result = 		Thing.start(); 				ERRCHECK(result);
	}

    /*
    *
    *	Stops the respective event.
    */
    public virtual void End(){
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
		// Example: fadetime 0.5 gives rate 2; at 0.02 s per frame i grows by 0.04 and reaches 1
		// after 25 frames, where Lerp yields fade_volume. Update sends each new volume to the
		// event.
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
			// Lerp clamps i at 1, so the last frame leaves volume at exactly 0.
			volume = Mathf.Lerp(fade_volume, 0, i);
			
			yield return null;
		}	
	}	

	public virtual void Main()
	{
		// Assigns the shared instance directly, bypassing Awake's duplicate and player_select
		// checks.
		instance_techno = gameObject;
	}
}
