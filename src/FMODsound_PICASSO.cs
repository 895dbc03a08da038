/*
 * Keeps one FMOD 3D event alive across the museum scenes and places it at a fixed spot in each
 * room. Awake keeps the first instance across scene loads and destroys later copies. Start gets
 * the event system from the object tagged FMOD_SOUND_CONTROL and looks up the group, event and
 * category named in the inspector. Each Update leaves the museum set behind, moves the emitter
 * once per room entry, works out velocity from the frame's movement, and sends position, velocity,
 * facing and volume to the event. Other code plays or stops the event by setting the static
 * picasso_on or picasso_off flags.
 */
using UnityEngine;

[System.Serializable]
public class FMODsound_PICASSO : MonoBehaviour{
	
	
	// GLOBAL
	static public GameObject instance_PICASSO;
	
	// FMOD variables (state level - WILL NOT BE CHANGING)
	protected FMOD.EventSystem eventsystem;
	protected FMOD.System system = null;
	protected FMOD.EventGroup Group = null;
	protected FMOD.EventCategory mastercategory = null;
	protected FMOD.Event Thing = null;
	protected FMOD.RESULT result;
	protected FMOD.EventParameter occlusionLevel;
	protected float occlusionLevelFloat = 0.0f;
	protected FMOD.ChannelGroup channelgroup = null;
	protected FMOD.DSP lowpassEffect = null;
	
	// Editing variables
	public string group;
	public string UseEvent;
	public string category = "master";
	
	// Scripts
	public GameObject SoundController; // the master script
	
	// On-off
	static public bool picasso_on;
	static public bool picasso_off;
	/// <summary>
	/// Each flag marks the room the emitter was last placed for: 1 main gallery, 2 hallway, 3 Mona
	/// room, 4 sculpture room, 5 outside. Update sets one flag and clears the other four.
	/// </summary>
	private bool once1 = false;
	private bool once2 = false;
	private bool once3 = false;
	private bool once4 = false;
	private bool once5 = false;
	
	protected FMOD.VECTOR pos;
	protected FMOD.VECTOR vel;
	protected FMOD.VECTOR orient;
	protected FMOD.VECTOR forward;
	
	// values given by game controller!
	protected GameObject Controller;
	protected Rigidbody me;
	public float rangemin;
	public float rangemax;
	
	public float volume;
	public float fade_volume;
	
	// player positioning
	public Transform player_pos;
	
	private float distance;
	private float distance_result;

	public Vector3 currentpos;
	/// <summary>
	/// Position from the previous frame, which Start and Update subtract to get velocity. As a
	/// serialized field, its first value comes from the inspector, or is the origin by default.
	/// </summary>
	public Vector3 oldposition;
	public float velx;
	public float vely;
	public float velz;
	public Vector3 curvelocity;
	
	private GameObject player_trans;
	
	// main area boundaries
	private Vector3 entrance_pos = new Vector3(-5.0f, 0.0f, 0.0f);
	private float main_distance;
	
	
	public virtual void Awake(){
		SoundController = GameObject.FindWithTag("FMOD_SOUND_CONTROL");
		
		// If a surviving emitter already exists, this copy destroys its own GameObject, so only
		// one plays across scenes.
		if (instance_PICASSO){
			Destroy(gameObject);
		}
		else{
			DontDestroyOnLoad(gameObject);
			instance_PICASSO = gameObject;
		}
	
	}
	
	// Use this for initialization
	public virtual void Start () {
		// Check if the game controller exists!
		if (SoundController == null){
			Debug.LogError("FMODsystem for " + this + " on " + transform.name + " not found!");
			Destroy (this);
			return;
		}
		else{
			FMODsystem SoundControllerScript = (FMODsystem)SoundController.GetComponent(typeof(FMODsystem));
			eventsystem = SoundControllerScript.getEventSystem();
			system = SoundControllerScript.getSystem();
		}
		
		// ERRCHECK only logs, so each lookup runs no matter what the one before it returned.
		result = eventsystem.getGroup(group, false, ref Group);
		ERRCHECK (result);
		result = Group.getEvent(UseEvent, (FMOD.EVENT_MODE.USERDSP), ref Thing);
		ERRCHECK (result);
		result = eventsystem.getCategory(category, ref mastercategory);
		ERRCHECK (result);
		
		currentpos = this.transform.position;
		
		// Velocity is the distance moved since oldposition divided by this frame's time. On this
		// first pass, oldposition still holds its serialized value.
		velx = (currentpos.x - oldposition.x) / Time.deltaTime;
		vely = (currentpos.y - oldposition.y) / Time.deltaTime;
		velz = (currentpos.z - oldposition.z) / Time.deltaTime;
		
		curvelocity.x = velx;
		curvelocity.y = vely;
		curvelocity.z = velz;
		
		oldposition = currentpos;
		
		vel = VectorConvert(curvelocity);
		forward = VectorConvert(this.transform.forward);
	
		pos = VectorConvert(this.transform.position);
		
		// Gives the event a starting position, velocity and facing before any Update runs. This
		// result is not passed to ERRCHECK.
		result = Thing.set3DAttributes(ref pos, ref vel, ref forward);
		
	}
	
	// Update is called once per frame
	public virtual void Update () {
		
		
		// destroy if loading level is not main Area!
		if (Application.loadedLevelName != "MUSEUM_HALLWAY_ABC" && 
			Application.loadedLevelName != "MONA_ROOM" &&
			Application.loadedLevelName != "MAIN_GALLERY" &&
			Application.loadedLevelName != "OUTSIDE_G&M" && 
			Application.loadedLevelName != "SCULPT_ROOM" &&
			Application.loadedLevelName != "JANITOR_INSTALLATION") { End(); Destroy (gameObject); }
			
		
		// Moves the emitter only on the first frame in a room. Because the other flags are
		// cleared, leaving a room and coming back places the emitter again. A trip through
		// JANITOR_INSTALLATION clears no flag, though.
		if (Application.loadedLevelName == "MAIN_GALLERY" && !once1){
			this.transform.position = new Vector3(-2, 1 , -2.75f);
			once1 = true;
			once2 = false;
			once3 = false;
			once4 = false;
			once5 = false;
		}
		
		else if (Application.loadedLevelName == "MUSEUM_HALLWAY_ABC" && !once2){
			this.transform.position = new Vector3(-2, 1 , -8.5f);
			once2 = true;
			once1 = false;
			once3 = false;
			once4 = false;
			once5 = false;
		}
		
		else if (Application.loadedLevelName == "MONA_ROOM" && !once3){
			this.transform.position = new Vector3(-2, 1 , -14.75f);
			once3 = true;
			once1 = false;
			once2 = false;
			once4 = false;
			once5 = false;
		}
		
		else if (Application.loadedLevelName == "SCULPT_ROOM" && !once4){
			this.transform.position = new Vector3(-12.5f, 1 , -2.75f);
			once4 = true;
			once1 = false;
			once2 = false;
			once3 = false;
			once5 = false;
		}
		
		else if (Application.loadedLevelName == "OUTSIDE_G&M" && !once5){
			this.transform.position = new Vector3(-2, 1 , 4.25f);
			once5 = true;
			once1 = false;
			once2 = false;
			once3 = false;
			once4 = false;
		}
		
		
		
			currentpos = this.transform.position;
		
		// A room teleport counts as motion. Going from the hallway (z -8.5) to the Mona room (z
		// -14.75) in a 0.02 s frame gives velz = -6.25 / 0.02 = -312.5 for that frame.
		velx = (currentpos.x - oldposition.x) / Time.deltaTime;
		vely = (currentpos.y - oldposition.y) / Time.deltaTime;
		velz = (currentpos.z - oldposition.z) / Time.deltaTime;
		
		curvelocity.x = velx;
		curvelocity.y = vely;
		curvelocity.z = velz;
		
		oldposition = currentpos;
		
		vel = VectorConvert(curvelocity);
		forward = VectorConvert(this.transform.forward);
	
		result = eventsystem.getCategory(category, ref mastercategory);
		ERRCHECK (result);
		
		// update positioning
		pos = VectorConvert(this.transform.position);
		
		// set 3d position of the original sound
		result = Thing.set3DAttributes(ref pos, ref vel, ref forward);
		
		// set volume of our artifact
		result = Thing.setVolume(volume);
		
		// if game turns this on, turn on the sound!
		if (picasso_on){
			Begin();
			picasso_on = false;
		}
		if (picasso_off){
			End();
			picasso_off = false;
		}
	}
	
	public virtual void Begin(){
			
			result = Thing.start();
			ERRCHECK(result);
	}
	
	public virtual void End(){
		
		// Passing false asks for a non-immediate stop rather than an instant cut.
		result = Thing.stop(false);
		ERRCHECK(result);
	}
	
	public virtual void OnDrawGizmos (){
		Gizmos.color = Color.magenta;
		Gizmos.DrawIcon(transform.position, "Audio Gizmo.png");
	}
	
	/// <summary>
	/// Logs any non-OK result with FMOD's error text and the object name. It never throws, so
	/// callers carry on.
	/// </summary>
	public virtual void ERRCHECK (FMOD.RESULT result)
	{
		if (result != FMOD.RESULT.OK)
		{
			Debug.Log("FMOD error! " + result + " - " + FMOD.Error.String(result) + " on Object " + gameObject.name);
		}
		
	}
	
	/// <summary>
	/// Copies x, y and z straight across, with no axis flip or scaling.
	/// </summary>
	public virtual FMOD.VECTOR VectorConvert(Vector3 Vector){
		FMOD.VECTOR fmodVector;
		
		fmodVector.x = Vector.x;
		fmodVector.y = Vector.y;
		fmodVector.z = Vector.z;
		
		return fmodVector;
	}
	
	public virtual void Main(){
		// Sets the static directly, without the duplicate check that Awake makes.
		instance_PICASSO = gameObject;
	}
}
