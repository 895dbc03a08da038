using System;
using UnityEngine;

/// <summary>
/// Owns the one shared FMOD event system. The event system and the low-level system are static, so
/// every sound script gets the same pair through getEventSystem and getSystem.
/// </summary>
[Serializable]
public class FMODsystem : MonoBehaviour
{
	//Declaring Objects with using the framework
	[NonSerialized]
	public static GameObject instance;
	[NonSerialized]
	public static FMOD.EventSystem  eventsystem;
	[NonSerialized]
	public static FMOD.System       system;	
	private FMOD.EventCategory      masterGroup;
	public string                   MediaPath = 	"Assets/FMOD/media/";
	public string                   fevFile = 		"FMOD_GAMES_INT.fev";
    private FMOD.RESULT             result;

	
	// Use this for initialization
	void Awake()
	{
		if (instance)
		{
			UnityEngine.Object.Destroy(gameObject);
		}
		else
		{
			UnityEngine.Object.DontDestroyOnLoad(gameObject);
			instance = gameObject;
		}
	}
	
	// Use this for initialization
	void Start ()
	{	
		// The sound scripts also call getEventSystem in their own Start, so whichever runs first
		// creates the system; the null check keeps it from being created twice.
		getEventSystem();	// Creates FMOD event system		
	}

    /*
    *	converts Unity Vector to a more FMOD friendly vector.
    **/
    public virtual FMOD.VECTOR VectorConvert(Vector3 Vector)
	{
    	FMOD.VECTOR fmodvec;
    	
    	fmodvec.x = Vector.x;
    	fmodvec.y = Vector.y;
    	fmodvec.z = Vector.z;
    	
    	return fmodvec;
    }

    /*
    *
    *	Retrieves a reference to the event system (and creates
    *	it if necessary).
    */
    public virtual FMOD.EventSystem getEventSystem()
	{
		if (eventsystem == null)
		{	
			ERRCHECK(		FMOD.Event_Factory.EventSystem_Create(ref eventsystem));	
			result = 		eventsystem.getSystemObject(ref system);
			// 64 is the most channels it can use at once. The occlusion low-pass flag is needed
			// for occlusion to filter the sound.
			result = 		eventsystem.init(64, FMOD.INITFLAGS.OCCLUSION_LOWPASS | FMOD.INITFLAGS.ENABLE_PROFILE | FMOD.INITFLAGS.SOFTWARE_REVERB_LOWMEM, IntPtr.Zero, FMOD.EVENT_INITFLAGS.NORMAL);
			ERRCHECK(result);
				
			ERRCHECK(		eventsystem.getCategory("master", ref masterGroup));

			// Only one listener is used, so every 3D sound is heard from that single point.
			result = 		eventsystem.set3DNumListeners(1);
			result =		eventsystem.setMediaPath(MediaPath); 
			ERRCHECK(result);
	
			// setMediaPath must come before load so the fev file is found inside MediaPath.
			result = 		eventsystem.load(fevFile);
			if (result == FMOD.RESULT.ERR_FILE_NOTFOUND)
			{	
				Debug.Log("File " + fevFile +" not found in"+ MediaPath);
			}
			
			ERRCHECK(result);			
			// One update here lets the load take effect before anything asks for groups or events.
			eventsystem.update();			
			Debug.Log("FMOD EventSystem init! " + result);			
		}
		return eventsystem;
	}

    /*
    *
    *	Retrieves a reference to the system (and creates
    *	the event system if necessary).
    */    
    public virtual FMOD.System getSystem()
	{
		if (eventsystem == null){
			getEventSystem();
		}
		return system;
	}

    /*
    *
    *	Used to check for errors within FMOD.
    */
    public virtual void ERRCHECK(FMOD.RESULT result)
	{	
		if (result != FMOD.RESULT.OK)
		{	
			Debug.Log("FMOD error! " + result + " - " + FMOD.Error.String(result));
		}
    }

    /*
    *
    *	Needed updating for the FMOD API to work correctly.
    */
    void Update()
	{
		// Both must be updated every frame, or 3D positions and parameter changes will never be
		// applied.
		if (eventsystem != null && system != null)
		{
		try{
				system.update();
				eventsystem.update();
		   }
		catch (Exception)
		   {
			  Debug.Log("It ain't workin' gov");
		   }
		}	
	}

    /*
    *
    *	Called when the scene shuts down.
    */
    public virtual void Shutdown()
	{
		FMOD.RESULT result = new FMOD.RESULT();

        if (eventsystem != null)
		{
			Debug.Log("released System");

            // Releasing the event system also ends the system under it, so only the reference to
            // it is cleared here.
            result = eventsystem.release();
            ERRCHECK(result);
			
			Debug.Log("released Event System");				
		  		ERRCHECK(result);	
			system = null;
		}
		// Because eventsystem is static, after a release the next getEventSystem call builds a new
		// one.
		eventsystem = null;
	}
	
	//delete everything when object disables
	void OnDisable()
	{
		// Only the kept instance releases the shared static system; the duplicate destroyed in
		// Awake leaves it to the sounds that use it.
		if (instance == gameObject)
			Shutdown();
	}

	public virtual void Main()
	{
		instance = gameObject;
	}
}
