/*
 * Keeps a single FMOD 3D sound object alive across a set of gallery levels, moves it to a fixed
 * spot in each one, and starts or stops its event when other scripts set static flags. Awake
 * allows only one instance by using a static reference and DontDestroyOnLoad. Start looks up the
 * event through the FMODsystem on the tagged sound controller. Update first checks the loaded
 * level and moves the object, then sends position, velocity, facing and volume to the event, and
 * finally clears the on/off flags.
 */
using UnityEngine;

[System.Serializable]
public class FMODsound_DALI : MonoBehaviour
{
    [System.NonSerialized]public static GameObject instance_DALI; //the one instance kept across level loads
        
    protected FMOD.EventSystem eventsystem = null;
	protected FMOD.System system = null;
	protected FMOD.EventGroup Group = null;
	protected FMOD.EventCategory mastercategory = null;
	protected FMOD.Event Thing = null;
	protected FMOD.RESULT result;
	protected FMOD.EventParameter occlusionLevel;
	protected float occlusionLevelFloat;
	protected FMOD.ChannelGroup channelgroup;
	protected FMOD.DSP lowpassEffect;
	
	public string group;
    public string UseEvent;
	public string category = "master";
    public GameObject SoundController;
	
	/// <summary>
	/// Static request flags that any script can set; Update handles each one and resets it to
	/// false.
	/// </summary>
	[System.NonSerialized]public static bool dali_on;
	[System.NonSerialized]public static bool dali_off;

    /// <summary>
    /// There is one flag per level branch in Update, and only the flag of the level last placed in
    /// stays true.
    /// </summary>
    private bool once1;
	private bool once2;
	private bool once3;
	private bool once4;
	private bool once5;
	
	protected FMOD.VECTOR pos = new FMOD.VECTOR();
	protected FMOD.VECTOR vel = new FMOD.VECTOR();
	protected FMOD.VECTOR orient = new FMOD.VECTOR();
	protected FMOD.VECTOR forward = new FMOD.VECTOR();
	
	protected GameObject Controller = null;
	protected Rigidbody me;
	
    public float rangemin;
    public float rangemax;
	public float volume;
	public float fade_volume;
    public Transform player_pos;
    private float distance;
    private float distance_result;
	
	//Doopler calculations
		public Vector3 currentpos; 
		public Vector3 oldposition;
		public float velx;
		public float vely;
		public float velz;
		public Vector3 curvelocity;
	
	//origin location
		private GameObject player_trans;
		private Vector3 entrance_pos = new Vector3(-5,0,0);
		private float main_distance;
		
	private bool hasPlayed;
	private bool beep;
	
	
	
	public virtual void Awake()
	{
		SoundController = GameObject.FindWithTag("FMOD_SOUND_CONTROL");
        
        // A copy that arrives with a later level finds the stored object and destroys itself, so
        // the first object loaded stays in use.
        if(instance_DALI) //checks to see if object has been instantiated
            Destroy(gameObject);
        else
        {
            DontDestroyOnLoad(gameObject); //tells Unity to keep gameObject across level loads
            instance_DALI = gameObject; //instantiated the instance
        }
        
	}
	
    public virtual void Start()
    {
		
		
		if (SoundController == null)
		{
			Debug.LogError("FMODsystem for " + this + " on " + this.transform.name + " not found!");
			Destroy(this);
			return;
		}
		
		FMODsystem thissystem = (FMODsystem)SoundController.GetComponent(typeof(FMODsystem));
		eventsystem = thissystem.getEventSystem();
		system = thissystem.getSystem();

		
		result = eventsystem.getGroup(group, false, ref Group);
		ERRCHECK(result);
		result = Group.getEvent(UseEvent, FMOD.EVENT_MODE.USERDSP, ref Thing);
		ERRCHECK(result);
		result = eventsystem.getCategory(category, ref mastercategory);
		ERRCHECK(result);
	
			
		currentpos = transform.position;
		velx = (currentpos.x - oldposition.x)/(Time.deltaTime);
		vely = (currentpos.y - oldposition.y)/(Time.deltaTime);
		velz = (currentpos.z - oldposition.z)/(Time.deltaTime);
		curvelocity.x = velx;
		curvelocity.y = vely;
		curvelocity.z = velz;
		oldposition = currentpos;
		
		vel = VectorConvert(curvelocity);
		forward = VectorConvert(transform.forward);
	
		
		pos = VectorConvert(transform.position);

		result = Thing.set3DAttributes(ref pos, ref vel, ref forward);
    }
	
	
    public virtual void Update()
    {
		
		// Outside the six listed levels, the event is stopped and the object destroyed; Unity
		// destroys it only after this frame, so the rest of Update still runs, and afterwards
		// instance_DALI tests false, so a copy loaded later can take over.
		if(Application.loadedLevelName != "MUSEUM_HALLWAY_ABC" && Application.loadedLevelName != "MONA_ROOM" && Application.loadedLevelName != "MAIN_GALLERY"
			&& Application.loadedLevelName != "OUTSIDE_G&M" && Application.loadedLevelName != "SCULPT_ROOM" && Application.loadedLevelName != "JANITOR_INSTALLATION")
		{
			End();
			Destroy(this.gameObject);
		}
		
		// Setting one flag and clearing the others means each level moves the object once, on its
		// first frame there, and moves it again only after a different listed level;
		// JANITOR_INSTALLATION has no branch, so the object stays where it was.
		if(Application.loadedLevelName == "MAIN_GALLERY" && once1 == false)
		{
			transform.position = new Vector3(-2f,1,2.75f);
			once1 = true;
			once2 = false;
			once3 = false;
			once4 = false;
			once5 = false;
		}
		else if(Application.loadedLevelName == "MUSEUM_HALLWAY_ABC" && once2 == false)
		{
			transform.position = new Vector3(-2f,0,-3.25f);
			once2 = true;
			once1 = false;
			once3 = false;
			once4 = false;
			once5 = false;
		}
		else if(Application.loadedLevelName == "MONA_ROOM" && once3 == false)
		{
			transform.position = new Vector3(-2,1,-9.25f);
			once3 = true;
			once1 = false;
			once2 = false;
			once4 = false;
			once5 = false;
		}
		else if(Application.loadedLevelName == "SCULPT_ROOM" && once4 == false)
		{
			transform.position = new Vector3(-12.5f,1,2.75f);
			once4 = true;
			once1 = false;
			once2 = false;
			once3 = false;
			once5 = false;
		}
		else if(Application.loadedLevelName == "OUTSIDE_G&M" && once5 == false)
		{
			transform.position = new Vector3(-2,1,9.75f);
			once5 = true;
			once1 = false;
			once2 = false;
			once3 = false;
			once4 = false;
		}
		
		

		// A move made above in this same frame shows up as a large one-frame velocity: going from
		// x=-2 to x=-12.5 in a 0.02 s frame gives velx = -525.
		currentpos = transform.position;
		velx = (currentpos.x - oldposition.x)/(Time.deltaTime);
		vely = (currentpos.y - oldposition.y)/(Time.deltaTime);
		velz = (currentpos.z - oldposition.z)/(Time.deltaTime);
		curvelocity.x = velx;
		curvelocity.y = vely;		
		curvelocity.z = velz;
		oldposition = currentpos;
		
		vel = VectorConvert(curvelocity);
		forward = VectorConvert(transform.forward);
		
		result = eventsystem.getCategory(category, ref mastercategory);
		ERRCHECK(result);
		
        pos = VectorConvert(transform.position);
        result = Thing.set3DAttributes(ref pos, ref vel, ref forward);
        
		result = Thing.setVolume(volume);
		
		// Both flags are checked in the same frame, so if both are set the event is started and
		// then stopped straight away.
		if(dali_on)
		{
			Begin();
			dali_on = false;
		}
		if(dali_off)
		{
			End();
			dali_off = false;
		}
    }

    public virtual void Begin()
    {
        result = Thing.start();
        ERRCHECK(result);
    }

    public virtual void End()
    {
    
        result = Thing.stop(false);
        ERRCHECK(result);
    }
	
	public virtual void OnDrawGizmos()
	{ 
		Gizmos.color = Color.magenta;
		Gizmos.DrawIcon(this.transform.position, "Audio Gizmo.png"); 
	}
	
	public virtual void ERRCHECK(FMOD.RESULT result)
	{
		if (result != FMOD.RESULT.OK)
		Debug.Log("FMOD error! " + result + " - " + FMOD.Error.String(result) + " on Object " + gameObject.name);
	}
	
	
	public virtual FMOD.VECTOR VectorConvert(Vector3 Vector)
	{
		FMOD.VECTOR Vect = new FMOD.VECTOR();
		Vect.x = Vector.x;
		Vect.y = Vector.y;
		Vect.z = Vector.z;
		return Vect;
	}
	
	/// <summary>
	/// Points the static instance at this object; Main is not a Unity message, so it runs only when
	/// called.
	/// </summary>
	public virtual void Main()
	{
		instance_DALI = gameObject;
	}
    
}
