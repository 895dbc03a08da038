/*
 * Plays one FMOD music cue, chosen by id, through the music system of the object tagged
 * FMOD_SOUND_CONTROL, and keeps one copy of itself alive across scene loads. Awake keeps the first
 * copy and resets the static flags. Start prepares the cue and resets the music system. After
 * that, Update sends volume and BC_STATUS to FMOD every frame and acts on begin_BC, end_BC and
 * reset_BC, which are set from elsewhere or by ResetMus. Update clears each flag once it has acted
 * on it, and it destroys the object when the loaded scene is not in its list.
 */
using System;
using UnityEngine;
using System.Collections;

[Serializable]
public class FMODmusicBC : MonoBehaviour
{
	
	[NonSerialized]
	public static GameObject instance_musicBC;
	protected FMOD.EventSystem eventsystem;
	protected FMOD.System     system;
	private FMOD.MusicSystem musicsystem;
	private FMOD.MusicPrompt musiccue;	
	protected FMOD.RESULT     result;
	public GameObject SoundController;

	public int id = 0;  //courtyard = 33, spindle hall = 39
	public float volume;
	public float fade_volume;
 
	private bool once1;
	//---------------- MUSIC 39(spindle): 1-3 cue state-------------------//	
	[NonSerialized]
	public static float BC_STATUS = 0.5f;
	[NonSerialized]
	public static bool begin_BC = false;
	[NonSerialized]
	public static bool end_BC = false;
	[NonSerialized]
	public static bool reset_BC = false;
	//MUSIC 39(spindle): 1-3 cue state-------------------//


	public void Awake()
	{
		// Unity treats a destroyed GameObject as false here, so once the kept copy is destroyed,
		// the next object to wake takes its place.
		if(instance_musicBC)
		{
			Destroy(gameObject);
		}else{
			DontDestroyOnLoad(gameObject);
			instance_musicBC = gameObject;
		}

		// Statics outlive scenes, so they are reset here; a duplicate runs these lines before its
		// own deferred Destroy happens, so it resets them too.
		BC_STATUS= 0.5f;

		begin_BC = false;
		end_BC = false;
	}

	public void Start ()
	{
		SoundController = GameObject.FindWithTag("FMOD_SOUND_CONTROL");
		if(!SoundController)
		{
			Debug.LogError("FMODsystem for " + this + " on " + transform.name + " not found!");
			Destroy(this);
			return;
		}
		
		FMODsystem fmodsystem = (FMODsystem)SoundController.GetComponent(typeof(FMODsystem));
		
		eventsystem = fmodsystem.getEventSystem();
		system = fmodsystem.getSystem();
		
		// The music system must be fetched before a cue can be prepared from it; ERRCHECK only
		// logs, so a failed call does not stop the calls after it.
		result = eventsystem.getMusicSystem(ref musicsystem);
		ERRCHECK(result);

		result = musicsystem.prepareCue((uint)id, ref musiccue);
		ERRCHECK(result);

		result = musicsystem.reset();
		ERRCHECK(result);
	}
	
	
	public void Update ()
	{	
		// reset_BC is handled before the cue logic below, so the begin_BC that ResetMus sets is
		// acted on later in this same frame.
		if(reset_BC == true)
		{
			ResetMus();
			reset_BC = false;
		}


		//---------------- MUSIC: if not first encounter/scene destroy old mus -------------------//
		if(once1 == false)
			SoundController = GameObject.FindWithTag("FMOD_SOUND_CONTROL");

		
		// Destroy is deferred to the end of the frame, so the rest of this Update still runs once
		// after the scene leaves the list.
		if(Application.loadedLevelName != "SHOP"&&
		   Application.loadedLevelName != "OUTSIDE_SHOP"&&
		   Application.loadedLevelName != "CYCLING_AFTER_THIEF"&&
		   Application.loadedLevelName != "OUTSIDE_G&M")
			Destroy(gameObject);
		//MUSIC: if not first encounter/scene destroy old mus -------------------//

	

			result = musicsystem.setVolume(volume);
			ERRCHECK(result);

			if(id == 39)
			{	//---------------- MUSIC 39(spindle): 1-3 cue state-------------------//
				result = musicsystem.setParameterValue(2, BC_STATUS);
				ERRCHECK(result);
				
				
				if (begin_BC == true)
				{
					// With fadetime 0 the rate is infinite, so the first fade step sets volume
					// straight to fade_volume; in SHOP the cue itself begins 4.25 s later.
					StartCoroutine( BeginMus() );
					StartCoroutine( FadeInSound(0) );
					begin_BC = false;
				}
				if (end_BC == true)
				{
					// The 2 s fade and EndMus's 4.1 s wait run side by side, so the cue ends about
					// 2.1 s after the volume reaches 0.
					StartCoroutine( FadeOutSound(2) );
					StartCoroutine( EndMus() );
					end_BC = false;
				}
				//MUSIC 39(spindle): 1-3 cue state-------------------//


			}

	}

	
	/// <summary>
	/// Logs any result other than OK, with its FMOD error text and this object's name; it never
	/// throws, so the caller keeps going.
	/// </summary>
	public virtual void ERRCHECK(FMOD.RESULT result)
	{
		if (result != FMOD.RESULT.OK)
		{
			Debug.Log("FMOD error! " + result + " - " + FMOD.Error.String(result) + " on Object "+ gameObject.name);
		}
	}


	/// <summary>
	/// Adds deltaTime/fadetime to i each frame and writes volume, which Update sends to FMOD. For
	/// example, fadetime 2 at 60 fps adds about 0.0083 per frame and reaches fade_volume after
	/// about 120 frames; Lerp clamps, so an overshoot gives exactly fade_volume.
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

 	/// <summary>
 	/// Mirror of FadeInSound, taking volume from fade_volume down to 0 over fadetime seconds.
 	/// </summary>
 	public virtual IEnumerator  FadeOutSound(float fadetime) {
	     float i = 0.0f;
	     float rate = 1.0f/fadetime;
	     while (i < 1.0f) {
	         i += Time.deltaTime * rate;
	         volume = Mathf.Lerp(fade_volume, 0.0f, i);
	         yield return null;
	     }
	}

	public virtual IEnumerator  BeginMus() {

		//1st time entering the spindle hall, music begins after roll title scene
		if(Application.loadedLevelName == "SHOP")
			yield return new WaitForSeconds(4.25f);

		result = musiccue.begin();
		ERRCHECK(result);
	}

	public virtual IEnumerator  EndMus() {
		yield return new WaitForSeconds(4.1f);
		
		result = musiccue.end();
		ERRCHECK(result);
	}


	/// <summary>
	/// Re-fetches the systems and prepares the cue again, as Start does, using the current
	/// SoundController field. It then sets BC_STATUS to 0.5 and raises begin_BC so that Update
	/// restarts the music with a fade-in. If the controller is missing, only this component is
	/// removed.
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

		BC_STATUS= 0.5f;
		begin_BC = true;
	}

	/// <summary>
	/// Registers this object as the kept copy without the check that Awake makes.
	/// </summary>
	public void Main()
	{
		instance_musicBC = gameObject;
	}
	

}
