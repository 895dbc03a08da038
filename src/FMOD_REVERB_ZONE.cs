/*
 * Places a named FMOD reverb preset at this object's position and keeps it following the object.
 * Start gets the event system from the FMODsystem on the object tagged FMOD_SOUND_CONTROL, creates
 * a reverb and loads the preset named reverbName into it. It then applies the preset with
 * MinimumDistance and MaximumDistance. Update re-sends the position each frame, and OnDestroy
 * releases the reverb.
 */
using System;
using UnityEngine;

[Serializable]
public class FMOD_REVERB_ZONE : MonoBehaviour
{

	private FMOD.EventReverb reverb;

	private FMOD.VECTOR pos;

	public string reverbName;

	public float MinimumDistance
		= 5;

	public float MaximumDistance
		= 10;

	public GameObject SoundController;

	private FMODsystem SoundSystem;
	
	private FMOD.EventSystem eventsystem;

	private int index;

	private FMOD.REVERB_PROPERTIES rProperties;

	public virtual void Awake()
	{
		SoundController = GameObject.FindWithTag("FMOD_SOUND_CONTROL");
	}

	public virtual void Start()
	{
		
		if(SoundController == null)
		{
			Debug.LogError((((("FMODsystem for " + this) + " on ") + transform.name) + " not found!"));
			
			Destroy(this);

			// Returning here keeps the FMOD calls below from running against an unset event
			// system.
			return;
		}
		else
		{
			FMODsystem _systemScript = (FMODsystem)SoundController.GetComponent(typeof(FMODsystem));
			
			eventsystem = _systemScript.getEventSystem();
			
			FMOD.System system = _systemScript.getSystem();
		}
		
		FMOD.RESULT result = eventsystem.createReverb(ref reverb);
		
		// ERRCHECK only logs, so a failed step does not stop the later ones.
		this.ERRCHECK(result);
		
		result = eventsystem.getReverbPreset(reverbName, ref rProperties, ref index);
		
		this.ERRCHECK(result);
		
		result = reverb.setProperties(ref rProperties);
		
		this.ERRCHECK(result);
		
		pos = VectorConvert(transform.position);
		
		result = reverb.set3DAttributes(ref pos, MinimumDistance, MaximumDistance);
		
		this.ERRCHECK(result);
	}

	public virtual void Update()
	{
		pos = VectorConvert(transform.position);
		
		FMOD.RESULT result = reverb.set3DAttributes(ref pos, MinimumDistance, MaximumDistance);
		
		this.ERRCHECK(result);
	}

	public virtual void OnDestroy()
	{
		// The reverb lives in the event system, so it is freed with the zone; a zone that found
		// no controller never made one.
		if (reverb != null)
			reverb.release();
	}

	/// <summary>
	/// The object name in the message tells zones apart when several of them log errors.
	/// </summary>
	public virtual void ERRCHECK(FMOD.RESULT result)
	{
		if (result != FMOD.RESULT.OK)
		  
			Debug.Log("FMOD error! " + result + " - " + FMOD.Error.String(result) + " on Object " + gameObject.name);
	}

	public virtual FMOD.VECTOR VectorConvert(Vector3 Vector)
	{
		return new FMOD.VECTOR { x = Vector.x, y = Vector.y, z = Vector.z };
	}
}
