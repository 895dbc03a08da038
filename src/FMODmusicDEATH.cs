/*
 * Prepares one FMOD music cue, chosen by id, from the music system of the object tagged
 * FMOD_SOUND_CONTROL, and starts it when playdeathmus is set. Unlike the other music objects, it
 * has no single-copy check, no scene list and no music-system reset in Start. Update sends volume
 * to FMOD every frame, and nothing in this class changes volume unless one of its fade coroutines
 * is started.
 */
using System;
using UnityEngine;
using System.Collections;

[Serializable]
public class FMODmusicDEATH : MonoBehaviour
{
	
	protected FMOD.EventSystem eventsystem;
	protected FMOD.System     system;
	private FMOD.MusicSystem musicsystem;
	private FMOD.MusicPrompt musiccue;	
	protected FMOD.RESULT     result;
	public GameObject SoundController;

	public int id;
	public float volume;
	public float fade_volume;

	//---------------- MUSIC: Game End-------------------//
	[NonSerialized]
	public static bool playdeathmus= false;
	//MUSIC: Game End-------------------//



	public virtual void Awake()
	{
		// Found in Awake so that Start can check it and give up early if it is missing.
		SoundController = GameObject.FindWithTag("FMOD_SOUND_CONTROL");
	}

	public virtual void Start ()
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
	}
	
	
	public virtual void Update ()
	{	
		// Sent every frame, so any change to volume, from the Inspector or a fade, reaches FMOD on
		// the next Update.
		result = musicsystem.setVolume(volume);
		ERRCHECK(result);


			//---------------- MUSIC: Game End-------------------//
	

			if(playdeathmus == true)
			{
				// The flag is cleared right after begin so that the cue is started once per
				// request, not on every frame.
				result = musiccue.begin();
				ERRCHECK(result);
				playdeathmus = false;
			}
			//MUSIC: Game End-------------------//

	}

	
	/// <summary>
	/// Logs any result other than OK and never throws.
	/// </summary>
	public virtual void ERRCHECK(FMOD.RESULT result)
	{
		if (result != FMOD.RESULT.OK)
		{
			Debug.Log("FMOD error! " + result + " - " + FMOD.Error.String(result) + " on Object "+ gameObject.name);
		}
	}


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

	/// <summary>
	/// Waits 4.1 s, long enough for a 4 s fade-out to finish, before ending the cue.
	/// </summary>
	public virtual IEnumerator  EndMus() {

		yield return new WaitForSeconds(4.1f);

		result = musiccue.end();
		ERRCHECK(result);
	}


}
