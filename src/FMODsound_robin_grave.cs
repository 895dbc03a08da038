/*
 * Plays one sound event chosen by group and UseEvent, without the other robin script's
 * single-instance rule or scene check. Awake and Start find the tagged sound controller and fetch
 * the event from its FMOD event system. Every instance pushes its volume to the event each frame.
 * Only an instance whose UseEvent is "BIRD_GRAVE" updates position and velocity each frame and
 * handles the static robin_go_grave and robin_gone_grave requests.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class FMODsound_robin_grave : MonoBehaviour
{
		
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
	public static bool robin_go_grave = false;
	[System.NonSerialized]
	public static bool robin_gone_grave = false;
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

	}

	
	void Start () 
	{	
		
		// The player is looked up only for the "BIRD_GRAVE" event; other instances keep player_pos
		// as set in the Inspector.
		if(UseEvent == "BIRD_GRAVE")
		{
			SoundController = GameObject.FindWithTag("FMOD_SOUND_CONTROL");
			player_trans = GameObject.FindWithTag("PLAYER");
	
			player_pos = player_trans.transform;
		}
		// For events other than "BIRD_GRAVE", this check depends on the lookup done in Awake.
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
		
			result = 		eventsystem.getGroup(group, false, ref Group); 			ERRCHECK(result);
			
			result = 		Group.getEvent(UseEvent, FMOD.EVENT_MODE.USERDSP, ref Thing); 		ERRCHECK(result);

			result = 		eventsystem.getCategory(category, ref mastercategory); 	ERRCHECK(result);

			// The first 3D attributes are sent only when the object is named "ROBIN_FLY", whatever
			// UseEvent is.
			if(gameObject.name == "ROBIN_FLY")
			{
			// Find Velocity with current position and last updated position
			currentpos = gameObject.transform.position;
			// oldposition still holds its serialized value here, so this first velocity is
			// measured from that point over one frame time.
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
			}
		
	}

	void Update ()
	{
		
		// Apply the current volume
		result = Thing.setVolume(volume);
		// Position, velocity and facing are refreshed only for "BIRD_GRAVE"; other events keep
		// whatever attributes Start gave them.
		if(UseEvent == "BIRD_GRAVE")
		{
			// Find Velocity with current position and last updated position
			currentpos = gameObject.transform.position;
			// Example: a move of 0.3 units along z during a 0.03 s frame gives velz = 0.3 / 0.03 =
			// 10 units per second.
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
		}


		if(UseEvent == "BIRD_GRAVE")
		{
			// If both flags are set in one frame, the event starts and is then stopped.
			if(robin_go_grave){
				Begin();
				robin_go_grave = false;
			}
			if(robin_gone_grave){		
				End();
				robin_gone_grave = false;
			}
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
    public virtual void OnDrawGizmos() {
    	 Gizmos.color = Color.magenta; //Set a cool color
    	 Gizmos.DrawIcon(transform.position, "Audio Gizmo.png"); 
    }

    /*
    *
    *	Used to check for errors within FMOD.
    */
    public virtual void ERRCHECK(FMOD.RESULT result){	
		// Only logs, with the object name; callers carry on after a failure.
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
	    	
	// Fades in the sound.
	public virtual IEnumerator FadeInSound(float fadetime){	
		float i = 0;
		// Example: fadetime 4 gives rate 0.25; at 0.02 s per frame i grows by 0.005, so volume
		// reaches fade_volume after about 200 frames. Update applies each new volume to the event.
		float rate = 1.0f / fadetime;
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
			// Lerp clamps i at 1, so the final frame sets volume to exactly 0.
			volume = Mathf.Lerp(fade_volume, 0, i);
			
			yield return null;
		}
	}
}
