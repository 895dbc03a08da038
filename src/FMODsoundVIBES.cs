/*
 * Plays one FMOD event as a 3D sound at this object's transform, using the event system held by a
 * sound-control object found by tag. Start gets the event system from that object's FMODsystem
 * component and looks up group, event and category by name. After that, Update sends the event its
 * volume, position, a frame-difference velocity and facing on every frame. Other scripts trigger
 * playback by setting the static flag that matches UseEvent, and Update clears it. Objects named
 * LOCATOR_A, LOCATOR_B or LOCATOR_C copy the event's playing state into shader flags on the
 * matching animation classes.
 */
using UnityEngine;

[System.Serializable]
public class FMODsoundVIBES : MonoBehaviour
{	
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
	
	/// <summary>
	/// Names looked up in the FMOD event system in Start; UseEvent also decides which static flag
	/// Update watches.
	/// </summary>
	public string group;
    public string UseEvent;
	public string category = "master";
    public GameObject SoundController;

    protected FMOD.EVENT_STATE isplaying;
	
	//Only one hit on each object at a time
		[System.NonSerialized]public static bool wallbang_on; 
		[System.NonSerialized]public static bool Sbang_on; 
		[System.NonSerialized]public static bool tvbang_on;
		[System.NonSerialized]public static bool coffeetablebang_on;
		[System.NonSerialized]public static bool couchbang_on;
		[System.NonSerialized]public static bool bedbang_on;
		[System.NonSerialized]public static bool drawerbang_on;
		[System.NonSerialized]public static bool bookshelfbang_on;
		[System.NonSerialized]public static bool chairbang_on;
		[System.NonSerialized]public static bool sinkbang_on;
		[System.NonSerialized]public static bool cookerbang_on;
		[System.NonSerialized]public static bool kitchenbang_on;
		
		/// <summary>
		/// These flags are static, so every instance shares them: when one is set true, the first
		/// instance with a matching UseEvent to run Update starts its event and clears the flag,
		/// and any other instance with the same UseEvent sees false.
		/// </summary>
		[System.NonSerialized]public static bool a_apartwallbang_on;
		[System.NonSerialized]public static bool b_apartwallbang_on;
		[System.NonSerialized]public static bool c_apartwallbang_on;
		[System.NonSerialized]public static bool keys_on;
	
	
	protected FMOD.VECTOR pos = new FMOD.VECTOR();
	private FMOD.VECTOR forward = new FMOD.VECTOR();
	protected FMOD.VECTOR vel = new FMOD.VECTOR();
	protected FMOD.VECTOR orient = new FMOD.VECTOR();
	
	protected GameObject Controller = null;
	protected Rigidbody me;
	
    public float rangemin; 
    public float rangemax;
	public float volume;
	public float fade_volume;
    public Transform player_pos;
    private FMOD.EventParameter LOCATION;
    private float distance;
    private float distance_result;
	
	//Doopler calculations
		public Vector3 currentpos; 
		/// <summary>
		/// Holds the previous frame's position; it starts as the zero vector, so the velocity
		/// worked out in Start measures the whole distance from the world origin.
		/// </summary>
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
	/// <summary>
	/// Records whether this locator has switched its shader flag on, so the LOCATOR branches write
	/// the flag only when the state changes.
	/// </summary>
	private bool once;
		
	public virtual void Awake()
	{
		// Awake runs before this object's Start, so Start can count on the controller lookup
		// having already happened.
		SoundController = GameObject.FindWithTag("FMOD_SOUND_CONTROL");
	}
	
    public virtual void Start()
    {
        // The listener transform is picked by MASTER_CONTROL.player_select; if it matches neither
        // string, player_pos keeps whatever was set in the inspector.
        if(MASTER_CONTROL.player_select == "PLAYER")
        {
		this.player_trans = GameObject.FindWithTag("PLAYER");
		player_pos = player_trans.transform;
        }
        else if(MASTER_CONTROL.player_select == "BANANA")
        {
		this.player_trans = GameObject.FindWithTag("BANANA");
		player_pos = player_trans.transform;
        }
		// Without the controller, the component removes itself and returns before it touches the
		// event system.
		if (SoundController == null)
		{
			Debug.LogError("FMODsystem for " + this + " on " + this.transform.name + " not found!");
			Destroy(this);
			return;
		}
		
		FMODsystem thissystem = (FMODsystem)SoundController.GetComponent(typeof(FMODsystem));
		eventsystem = thissystem.getEventSystem();
		system = thissystem.getSystem();

		
		// The event is fetched from the group, so the group must be found first; ERRCHECK only
		// logs a failed lookup, and execution continues.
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
		// Volume is sent again on every frame, so inspector changes to volume take effect while
		// the game runs.
		result = Thing.setVolume(volume);
		// The state read here drives the LOCATOR branches below.
		result = Thing.getState(ref isplaying);
		

		currentpos = transform.position;
		// Velocity on each axis is displacement divided by frame time: moving from x=1.0 to x=1.1
		// in a 0.02 s frame gives velx = 5, and the event uses this for its 3D motion.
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
        // Position, velocity and then forward direction are passed by ref in that order.
        result = Thing.set3DAttributes(ref pos, ref vel, ref forward);
		
		if (gameObject.name == "LOCATOR_A")
		{
			// The state must equal PLAYING plus CHANNELSACTIVE exactly; any other mix of flags
			// counts as not playing and switches the shader off.
			if (isplaying == (FMOD.EVENT_STATE.PLAYING | FMOD.EVENT_STATE.CHANNELSACTIVE) && once == false )
			{
				A_VIBES_ANI_FMOD.vibbing_a = true; //turns on shader
				once = true;
			}
			else if (isplaying != (FMOD.EVENT_STATE.PLAYING | FMOD.EVENT_STATE.CHANNELSACTIVE) && once)
			{
				A_VIBES_ANI_FMOD.vibbing_a = false; //turns off shader
				once = false;
			}
		}
		else if (gameObject.name == "LOCATOR_B")
		{
			if (isplaying == (FMOD.EVENT_STATE.PLAYING | FMOD.EVENT_STATE.CHANNELSACTIVE) && once == false )
			{
				B_VIBES_ANI_FMOD.vibbing_b = true; //turns on shader
				once = true;
			}
			else if (isplaying != (FMOD.EVENT_STATE.PLAYING | FMOD.EVENT_STATE.CHANNELSACTIVE) && once)
			{
				B_VIBES_ANI_FMOD.vibbing_b = false; //turns off shader
				once = false;
			}
		}
		else if (gameObject.name == "LOCATOR_C")
		{
			if (isplaying == (FMOD.EVENT_STATE.PLAYING | FMOD.EVENT_STATE.CHANNELSACTIVE) && once == false )
			{
				C_VIBES_ANI_FMOD.vibbing_c = true; //turns on shader
				once = true;
			}
			else if (isplaying != (FMOD.EVENT_STATE.PLAYING | FMOD.EVENT_STATE.CHANNELSACTIVE) && once)
			{
				C_VIBES_ANI_FMOD.vibbing_c = false; //turns off shader
				once = false;
			}
		}
		
		// Each event name maps to one static flag, and the flag is cleared straight after Begin,
		// so setting it once starts the event once.
		if (UseEvent == "WALL_BANG")
		{
			if (wallbang_on == true)
			{
				Begin();
				wallbang_on = false;
			}
		}
		else if (UseEvent == "SDOOR_BANG")
		{
			if (Sbang_on == true)
			{
				Begin();
				Sbang_on = false;
			}
		}
		else if (UseEvent == "KITCHENTABLE_BANG")
		{
			if(kitchenbang_on == true)
			{
				Begin();
				kitchenbang_on = false;
			}
		}
		else if (UseEvent == "COOKER_BANG")
		{
			if(cookerbang_on == true)
			{
				Begin();
				cookerbang_on = false;
			}
		}
		else if (UseEvent == "SINK_BANG")
		{
			if(sinkbang_on == true)
			{
				Begin();
				sinkbang_on = false;
			}
		}
		else if (UseEvent == "CHAIR_BANG")
		{
			if(chairbang_on == true)
			{
				Begin();
				chairbang_on = false;
			}
		}
		else if (UseEvent == "BOOKSHELF_BANG")
		{
			if(bookshelfbang_on == true)
			{
				Begin();
				bookshelfbang_on = false;
			}
		}
		else if (UseEvent == "DRAWER_BANG")
		{
			if(drawerbang_on == true)
			{
				Begin();
				drawerbang_on = false;
			}
		}
		else if (UseEvent == "TV_BANG")
		{
			if(tvbang_on == true)
			{
				Begin();
				tvbang_on = false;
			}
		}
		else if (UseEvent == "COFFEETABLE_BANG")
		{
			if(coffeetablebang_on == true)
			{
				Begin();
				coffeetablebang_on = false;
			}
		}
		else if (UseEvent == "COUCH_BANG")
		{
			if(couchbang_on == true)
			{
				Begin();
				couchbang_on = false;
			}
		}
		else if (UseEvent == "BED_BANG")
		{
			if(bedbang_on == true)
			{
				Begin();
				bedbang_on = false;
			}
		}
		else if (UseEvent == "APART_WALL_BANG_A")
		{
			if(a_apartwallbang_on == true)
			{
				Begin();
				a_apartwallbang_on = false;
			}
		}
		else if (UseEvent == "APART_WALL_BANG_B")
		{
			if(b_apartwallbang_on == true)
			{
				Begin();
				b_apartwallbang_on = false;
			}
		}
		else if (UseEvent == "APART_WALL_BANG_C")
		{
			if(c_apartwallbang_on == true)
			{
				Begin();
				c_apartwallbang_on = false;
			}
		}
		// This is a separate if rather than part of the chain, but UseEvent can equal only one
		// name, so it behaves the same.
		if (UseEvent == "KEYS_BANG")
		{
			if(keys_on == true)
			{
				Begin();
				keys_on = false;
			}
		}
    }

    /// <summary>
    /// Update calls this when a flag is used up; it is public, so other code can also start the
    /// event directly.
    /// </summary>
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
	
	/// <summary>
	/// Only results other than OK are logged, with the FMOD error text and this object's name;
	/// nothing is thrown, so the caller carries on.
	/// </summary>
	public virtual void ERRCHECK(FMOD.RESULT result)
	{
		if (result != FMOD.RESULT.OK)
		Debug.Log("FMOD error! " + result + " - " + FMOD.Error.String(result) + " on Object " + gameObject.name);
	}
	
	
	/// <summary>
	/// Copies the components one for one with no change of axes or handedness.
	/// </summary>
	public virtual FMOD.VECTOR VectorConvert(Vector3 Vector)
	{
		FMOD.VECTOR Vect = new FMOD.VECTOR();
		Vect.x = Vector.x;
		Vect.y = Vector.y;
		Vect.z = Vector.z;
		return Vect;
	}
    
}
