/*
 * Feeds this transform's position, velocity and up vector, plus the facing object's forward, to
 * FMOD as 3D listener attributes every frame. Awake finds the object tagged FMOD_SOUND_CONTROL.
 * Start then fetches the event system from its FMODsystem into a static field shared by every
 * instance. If no such object exists, Start logs an error and removes this component.
 */
using System;
using UnityEngine;

[Serializable]
[RequireComponent(typeof(Rigidbody))]
public class FMODPlayer : MonoBehaviour
{
	[NonSerialized]
	public static FMOD.EventSystem eventsystem;

	private FMOD.VECTOR pos;

	private FMOD.VECTOR vel;

	private FMOD.VECTOR forward;

	private int listener;

	private FMOD.VECTOR up;
	
	public FMOD.RESULT result;

	private Rigidbody me;

	public GameObject SoundController;

	public GameObject facing;

	public Vector3 currentpos;

	public Vector3 oldposition;

	public float velx;

	public float vely;

	public float velz;

	public Vector3 curvelocity;

	public virtual void Awake()
	{
		SoundController = GameObject.FindWithTag("FMOD_SOUND_CONTROL");
	}

	public virtual void Start()
	{
		me = (Rigidbody)GetComponent(typeof(Rigidbody));
		
		if(SoundController == null)
		{
			Debug.LogError((("FMODsystem for FMODPlayer on " + transform.name) + " not found!"));
			
			Destroy(this);
		}
		else
		{
			FMODsystem _systemScript = (FMODsystem)SoundController.GetComponent(typeof(FMODsystem));
			
			eventsystem = _systemScript.getEventSystem();
		}
	}
	
	public virtual void Update()
	{
		// Velocity is a finite difference of position per frame: moving 0.1 units along x in a
		// 0.02-second frame gives velx = 5.
		pos = VectorConvert(transform.position);
	
		currentpos = transform.position;
	
		velx = (currentpos.x-oldposition.x)/Time.deltaTime;
		vely = (currentpos.y-oldposition.y)/Time.deltaTime;
		velz = (currentpos.z-oldposition.z)/Time.deltaTime;
	
		curvelocity.x = velx;
		curvelocity.y = vely;
		curvelocity.z = velz;
	
		oldposition = currentpos;
	
		vel = VectorConvert(curvelocity);
	
		forward = VectorConvert(facing.transform.forward);
	      
		up = VectorConvert(transform.up);
	      
		// listener is never assigned, so these attributes always go to listener 0; a failing
		// result is only logged.
		FMOD.RESULT result = eventsystem.set3DListenerAttributes(listener, ref pos, ref vel, ref forward, ref up);
	      
		this.ERRCHECK(result);
	}

	public virtual void ERRCHECK(FMOD.RESULT result)
	{
		if (result != FMOD.RESULT.OK)
		{
			Debug.Log("FMOD error! " + result + " - " + FMOD.Error.String(result));
		}
	}

	public virtual FMOD.VECTOR VectorConvert(Vector3 Vector)
	{
		return new FMOD.VECTOR { x = Vector.x, y = Vector.y, z = Vector.z };
	}

	public virtual void Main()
	{
	}

	static FMODPlayer()
	{
	}

	public FMODPlayer()
	{
	}
}
