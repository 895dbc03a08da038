/*
 * Plays one FMOD music cue, chosen by id, and keeps one copy alive across scene loads, in the same
 * way as the BC music object. The sound controller is looked up in Awake, and Start prepares the
 * cue and resets the music system. Every frame, Update sends volume to FMOD and, for id 21, sends
 * CC_STATUS to parameter 1. Begin and end requests arrive through the static flags: beginning
 * starts the cue at once with a 2 s fade-in, while ending stops the cue immediately. The object
 * destroys itself outside its listed scenes.
 */
using System;
using UnityEngine;
using System.Collections;

[Serializable]
public class FMODmusicCC : MonoBehaviour
{
	
	[NonSerialized]
	public static GameObject instance_musicCC;
	protected FMOD.EventSystem eventsystem;
	protected FMOD.System     system;
	private FMOD.MusicSystem musicsystem;
	private FMOD.MusicPrompt musiccue;	
	protected FMOD.RESULT     result;
	public GameObject SoundController;

	public int id = 0; //courtyard = 21, leg hall = 45, arm hall = 22
	public float volume;
	public float fade_volume;
 

	//---------------- MUSIC 21(court): 1-3 cue state-------------------//
	[NonSerialized]
	public static float CC_STATUS = 0.5f;	
	[NonSerialized]
	public static bool begin_CC = false;
	[NonSerialized]
	public static bool end_CC = false;
	[NonSerialized]
	public static bool reset_CC = false;
	//MUSIC 21(court): 1-3 cue state-------------------//


	public void Awake()
	{
		// Looked up before the single-copy check, so a duplicate also searches before it is
		// destroyed.
		SoundController = GameObject.FindWithTag("FMOD_SOUND_CONTROL");

		if(instance_musicCC)
		{
			Destroy(gameObject);
		}else{
			DontDestroyOnLoad(gameObject);
			instance_musicCC = gameObject;
		}

		// Statics survive scene loads, so each Awake, including a duplicate's, puts them back to
		// their defaults.
		CC_STATUS = 0.5f;
		
		begin_CC = false;
		end_CC = false;
	}

	public void Start ()
	{
		if(!SoundController)
		{
			Debug.LogError("FMODsystem for " + this + " on " + transform.name + " not found!");
			Destroy(this);
			return;
		}
		
		FMODsystem fmodsystem = (FMODsystem)SoundController.GetComponent(typeof(FMODsystem));
		
		eventsystem = fmodsystem.getEventSystem();
		system = fmodsystem.getSystem();
		
		result = eventsystem.getMusicSystem(ref musicsystem);
		ERRCHECK(result);

		result = musicsystem.prepareCue((uint)id, ref musiccue);
		ERRCHECK(result);

		result = musicsystem.reset();
		ERRCHECK(result);
	}
	
	
	public void Update ()
	{	

		if(reset_CC == true)
		{
			ResetMus();
			reset_CC = false;
		}


		// Destroy is deferred, so the volume and cue calls below still run for this frame.
		if(Application.loadedLevelName != "HALLWAY"&&
		   Application.loadedLevelName != "OUTSIDE_APART"&&
		   Application.loadedLevelName != "APARTMENT"&&
		   Application.loadedLevelName != "CYCLING_TO_SHOP"&&
		   Application.loadedLevelName != "SHOP"&&
		   Application.loadedLevelName != "OUTSIDE_SHOP"&&
		   Application.loadedLevelName != "NIGHTMARE_WORLD"
			)
		{
			print("destroy");
				Destroy(this.gameObject);
		}
		
		result = musicsystem.setVolume(volume);
		ERRCHECK(result);
		
		if(id == 21)
		{	//---------------- MUSIC 21(court): 1-3 cue state-------------------//
			// Parameter 1 follows CC_STATUS every frame, so a change made elsewhere reaches FMOD
			// on the next Update.
			result = musicsystem.setParameterValue(1, CC_STATUS);
			ERRCHECK(result);
			//MUSIC 21(court): 1-3 cue state-------------------//
		}

		
		if(id == 21)
		{	//---------------- MUSIC 21(court): 1-3 cue state-------------------//
			if (begin_CC == true)
			{
					// The cue starts in this frame while volume rises from 0 to fade_volume over 2
					// s; at 50 fps that takes about 100 frames.
					BeginMus();
					StartCoroutine( FadeInSound(2) );
					begin_CC = false;
			}
			if (end_CC == true)
			{
					// Ends the cue at once without a fade; volume keeps its current value for the
					// next begin.
					EndMus();
					end_CC = false;
			}
			//MUSIC 21(court): 1-3 cue state-------------------//
		}

	}

	
	/// <summary>
	/// Logs any result other than OK and never throws, so the calls after it still run.
	/// </summary>
	public virtual void ERRCHECK(FMOD.RESULT result)
	{
		if (result != FMOD.RESULT.OK)
		{
			Debug.Log("FMOD error! " + result + " - " + FMOD.Error.String(result) + " on Object "+ gameObject.name);
		}
	}


	/// <summary>
	/// Moves volume from 0 to fade_volume over fadetime seconds; Lerp clamps the overshoot on the
	/// last frame.
	/// </summary>
	public virtual IEnumerator  FadeInSound(float fadetime) {
	     float i = 0.0f;
	     float rate = 1.0f/fadetime;
	     while (i < 1.0f) {
	         i += Time.deltaTime * rate;
	         volume = Mathf.Lerp(0.0f, fade_volume, i);
	         yield return null;
	     }
	}

 	public virtual IEnumerator  FadeOutSound(float fadetime) {
	     float i = 0.0f;
	     float rate = 1.0f/fadetime;
	     while (i < 1.0f) {
	         i += Time.deltaTime * rate;
	         volume = Mathf.Lerp(fade_volume, 0.0f, i);
	         yield return null;
	     }
	}

	public virtual void  BeginMus() {

		result = musiccue.begin();
		ERRCHECK(result);
	}

	public virtual void  EndMus() {

		result = musiccue.end();
		ERRCHECK(result);
	}

	/// <summary>
	/// Repeats Start's setup using the stored SoundController, then sets CC_STATUS to 0.5 and
	/// raises begin_CC so that Update restarts the cue with a fade-in.
	/// </summary>
	public virtual void ResetMus()
	{
		if(!SoundController)
		{
			Debug.LogError("FMODsystem for " + this + " on " + transform.name + " not found!");
			Destroy(this);
			return;
		}
		
		FMODsystem fmodsystem = (FMODsystem)SoundController.GetComponent(typeof(FMODsystem));
		
		eventsystem = fmodsystem.getEventSystem();
		system = fmodsystem.getSystem();
		
		
		result = eventsystem.getMusicSystem(ref musicsystem);
		ERRCHECK(result);
		
		result = musicsystem.prepareCue((uint)id, ref musiccue);
		ERRCHECK(result);

		result = musicsystem.reset();
		ERRCHECK(result);



		CC_STATUS = 0.5f;

		begin_CC = true;
	}

	public void Main()
	{
		instance_musicCC = gameObject;
	}
	

}
