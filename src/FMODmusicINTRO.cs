/*
 * Plays one FMOD music cue from a Unity component. Start finds the object tagged as the sound
 * controller, gets its event and music systems, prepares the cue for `id` and resets the music
 * system. Update sends `volume` to the music system every frame, so the fade coroutines work just
 * by changing that field. The static flags begin_TM and end_TM are shared by all instances, and
 * only an instance with id 19 acts on them.
 */
using System;
using System.Collections;
using UnityEngine;

[Serializable]
public class FMODmusicINTRO : MonoBehaviour
{
	protected FMOD.EventSystem eventsystem;
	protected FMOD.System system;
	private FMOD.MusicSystem musicsystem;
	private FMOD.MusicPrompt musiccue;
	protected FMOD.RESULT result;
	public GameObject SoundController;
	public int id;
	public float volume;
	public float fade_volume;
	[NonSerialized]
	public static bool playdeathmus;
	[NonSerialized]
	public static bool begin_TM;
	[NonSerialized]
	public static bool end_TM;

	public virtual void Awake()
	{
		// Statics outlive a scene load, so each Awake clears the shared triggers.
		begin_TM = false;
		end_TM = false;
	}

	public virtual void Start()
	{
		SoundController = GameObject.FindWithTag("FMOD_SOUND_CONTROL");
		if (SoundController == null)
		{
			Debug.LogError("FMODsystem for " + this + " on " + transform.name + " not found!");
			UnityEngine.Object.Destroy(this);
			return;
		}
		else
		{
			FMODsystem fMODsystem = (FMODsystem)SoundController.GetComponent(typeof(FMODsystem));
			eventsystem = fMODsystem.getEventSystem();
			system = fMODsystem.getSystem();
			result = eventsystem.getMusicSystem(ref musicsystem);
			ERRCHECK(result);
			result = musicsystem.prepareCue((uint)id, ref musiccue);
			ERRCHECK(result);
		}
		result = musicsystem.reset();
		ERRCHECK(result);
		// Setting begin_TM here makes the next Update call BeginMus and start another fade.
		if (Application.loadedLevelName == "TITLE_SCREEN" && id == 19)
		{
			begin_TM = true;
			StartCoroutine(FadeInSound(2f));
		}
	}

	public virtual void Update()
	{
		result = musicsystem.setVolume(volume);
		ERRCHECK(result);
		if (id == 19)
		{
			if (begin_TM)
			{
				BeginMus();
				StartCoroutine(FadeInSound(2f));
				begin_TM = false;
			}
			if (end_TM)
			{
				StartCoroutine(FadeOutSound(2f));
				StartCoroutine(EndMus());
				end_TM = false;
			}
		}
	}

	public virtual void ERRCHECK(FMOD.RESULT result)
	{
		// Zero is FMOD's OK result, so only nonzero codes are logged.
		if (result != 0)
		{
			Debug.Log("FMOD error! " + result + " - " + FMOD.Error.String(result) + " on Object " + gameObject.name);
		}
	}

	public virtual IEnumerator FadeInSound(float fadetime)
	{
		float i = 0f;
		// With fadetime 2, rate is 0.5, so i reaches 1 after about 2 seconds. Mathf.Lerp clamps i,
		// so the last step lands exactly on the target.
		float rate = 1f / fadetime;
		while (i < 1f)
		{
			i += Time.deltaTime * rate;
			volume = Mathf.Lerp(0f, fade_volume, i);
			yield return null;
		}
	}

	public virtual IEnumerator FadeOutSound(float fadetime)
	{
		float i = 0f;
		float rate = 1f / fadetime;
		while (i < 1f)
		{
			i += Time.deltaTime * rate;
			volume = Mathf.Lerp(fade_volume, 0f, i);
			yield return null;
		}
	}

	public virtual void BeginMus()
	{
		result = musiccue.begin();
		ERRCHECK(result);
	}

	public virtual IEnumerator EndMus()
	{
		// This waits 2.1 s, slightly longer than the 2 s fade-out Update starts alongside, so the
		// cue ends after the volume reaches zero.
		yield return new WaitForSeconds(2.1f);
		result = musiccue.end();
		ERRCHECK(result);
	}

	public virtual void Main()
	{
	}
}
