/*
 * Plays FMOD music cue 46 or 52, chosen by id, and fades it with a curve. Awake clears the static
 * flags and STATUS values, and Start prepares the cue and resets the music system. Every frame,
 * Update sends volume to FMOD and sends GB_STATUS (id 46, parameter 3) or GA_STATUS (id 52,
 * parameter 4). It also acts on the begin/end flags for its id. Beginning cancels pending
 * coroutines, resets the music system and fades in over 6 s. Ending fades out over 6 s, then ends
 * the cue and resets the music system.
 */
using System;
using UnityEngine;
using System.Collections;

[Serializable]
public class FMODmusicGRAVE : MonoBehaviour
{
	
	protected FMOD.EventSystem eventsystem;
	protected FMOD.System     system;
	private FMOD.MusicSystem musicsystem;
	private FMOD.MusicPrompt musiccue;	
	protected FMOD.RESULT     result;
	public GameObject SoundController;

	public int id = 0; // leg hall = 46, arm hall = 52
	public float volume;
	public float fade_volume;
	

	//---------------- MUSIC 46(leg): 1-3 cue state-------------------//	
	[NonSerialized]
	public static bool begin_GA = false;
	[NonSerialized]
	public static bool end_GA = false;

	[NonSerialized]
	public static bool begin_GB = false;
	[NonSerialized]
	public static bool end_GB = false;
	//MUSIC 46(leg): 1-3 cue state-------------------//

	[NonSerialized]
	public static float GB_STATUS;
	[NonSerialized]
	public static float GA_STATUS;
	/// <summary>
	/// Shapes the fade: progress from 0 to 1 is mapped through this curve, and the result is
	/// clamped to 0..1 before it scales fade_volume.
	/// </summary>
	public AnimationCurve anicurve;
	private float anipoint;
	private float anipoint_answer;


	public virtual void Awake()
	{
		// These statics are shared by every copy and outlive scene loads, so each Awake sets them
		// back to their defaults.
		GA_STATUS = 0;
		GB_STATUS = 0;

		begin_GA = false;
		end_GA = false;

		begin_GB = false;
		end_GB = false;
	}

	public virtual void Start ()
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
		
		result = eventsystem.getMusicSystem(ref musicsystem);
		ERRCHECK(result);

		result = musicsystem.prepareCue((uint)id, ref musiccue);
		ERRCHECK(result);

		result = musicsystem.reset();
		ERRCHECK(result);
	}
	
	
	public virtual void Update ()
	{	
		result = musicsystem.setVolume(volume);
		ERRCHECK(result);



		// Only ids 46 and 52 send a parameter; any other id only gets volume updates.
		if(id == 46)
		{
			//---------------- MUSIC 46(leg): 1-3 cue state-------------------//
			result = musicsystem.setParameterValue(3, GB_STATUS);
			ERRCHECK(result);
			//MUSIC 46(leg): 1-3 cue state-------------------//
		}else if(id == 52)
		{
			//---------------- MUSIC 52(arm): 1-3 cue state------------------//
			result = musicsystem.setParameterValue(4, GA_STATUS);
			ERRCHECK(result);
			//MUSIC 52(arm): 1-3 cue state------------------//
		}
		


		//---------------- MUSIC: Grave Mus-------------------//
		if(id == 46)
		{
			if (begin_GB == true)
			{
					// Stops a fade-out and EndMus still pending from an earlier end, so they
					// don't end this cue.
					StopAllCoroutines();
					BeginMus();
					StartCoroutine( FadeInSound(6) );
					begin_GB = false;
			}
			if (end_GB == true)
			{
					// The cue ends 6.1 s after the request, which is 0.1 s after the 6 s fade-out
					// has brought the volume to 0.
					StartCoroutine( FadeOutSound(6) );
					StartCoroutine( EndMus() );
					end_GB = false;
			}
		}else if(id == 52)
		{
			if (begin_GA == true)
			{
					// The same cancel as in the id 46 branch, so a pending end cannot cut off this
					// new start.
					StopAllCoroutines();
					BeginMus();
					StartCoroutine( FadeInSound(6) );
					begin_GA = false;
			}
			if (end_GA == true)
			{
					StartCoroutine( FadeOutSound(6) );
					StartCoroutine( EndMus() );
					end_GA = false;
			}
			//MUSIC 46(leg): Grave Mus-------------------//
		}
	}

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

			 // anipoint equals i clamped to 0..1. For example, at i 0.5 with a curve value of
			 // 0.25, volume becomes 0.25 × fade_volume.
			 anipoint = Mathf.Lerp(0.0f, 1.0f, i);
			 anipoint_answer = anicurve.Evaluate(anipoint);
	         volume = Mathf.Lerp(0.0f, fade_volume, Mathf.InverseLerp(0, 1, anipoint_answer));
	         yield return null;
	     }
	}

 	public virtual IEnumerator  FadeOutSound(float fadetime) {
	     float i = 0.0f;
	     float rate = 1.0f/fadetime;
		 
	     while (i < 1.0f) {
	         i += Time.deltaTime * rate;
			 // Walks the curve from 1 back to 0, so the fade-out is the fade-in played in reverse
			 // along the same shape.
			 anipoint = Mathf.Lerp(1.0f, 0.0f, i);
			 anipoint_answer = anicurve.Evaluate(anipoint);
	         volume = Mathf.Lerp(0.0f, fade_volume, Mathf.InverseLerp(0, 1, anipoint_answer));
	         yield return null;
	     }
	}

	public virtual void  BeginMus() {

		// The music system is reset before the cue begins, and EndMus resets it again after
		// ending, so each start begins from a reset.
		result = musicsystem.reset();
		ERRCHECK(result);

		result = musiccue.begin();
		ERRCHECK(result);
	}

	public virtual IEnumerator  EndMus() {

		// 6.1 s is just longer than the 6 s fade-out that Update starts alongside this coroutine.
		yield return new WaitForSeconds(6.1f);

		result = musiccue.end();
		ERRCHECK(result);

		result = musicsystem.reset();
		ERRCHECK(result);
	}


}
