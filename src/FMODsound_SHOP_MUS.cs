/*
 * Keeps one FMOD event alive for the shop scenes and drives its SHOP_DOOR parameter. As with the
 * museum emitters, Awake keeps the first instance across loads. Start looks up the event and that
 * parameter through the FMOD_SOUND_CONTROL object. Each Update removes the object outside SHOP and
 * OUTSIDE_SHOP, sends volume and the static shop_door_open value to the event, and handles the
 * static on and off flags. The fade coroutines change volume over time, and Update forwards each
 * new value.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class FMODsound_SHOP_MUS : MonoBehaviour{
	
	
	// GLOBAL
	static public GameObject instance_shop_mus;
	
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
	private FMOD.EventParameter SHOP_DOOR;
	
	// Editing variables
	public string group;
	public string UseEvent;
	public string category = "master";
	
	// Scripts
	public GameObject SoundController; // the master script
	
	// On-off
	static public bool shop_mus_on;
	/// <summary>
	/// shop_mus_on starts the event only the first time. After that, once stays true, so later sets
	/// are neither acted on nor cleared. shop_mus_off stops the event on every set.
	/// </summary>
	static public bool shop_mus_off;
	private bool once;
	private bool once1;
	private bool once2;
	
	protected FMOD.VECTOR pos;
	protected FMOD.VECTOR vel;
	protected FMOD.VECTOR orient;
	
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
	
	private GameObject player_trans;
	
	// main area boundaries
	private float main_distance;
	
	/// <summary>
	/// Written into the event's SHOP_DOOR parameter every frame, so other code drives the parameter
	/// by changing this static.
	/// </summary>
	static public float shop_door_open = 1.0f;
	
	public virtual void Awake(){
		SoundController = GameObject.FindWithTag("FMOD_SOUND_CONTROL");
		
		if (instance_shop_mus){
			Destroy(gameObject);
		}
		else{
			DontDestroyOnLoad(gameObject);
			instance_shop_mus = gameObject;
		}
	
	}
	
	// Use this for initialization
	public virtual void Start () {
		// Check if the game controller exists!
		if (SoundController == null){
			// Only this component is removed, and every FMOD lookup below is skipped.
			Debug.LogError("FMODsystem for " + this + " on " + transform.name + " not found!");
			Destroy (this);
			return;
		}
		else{
			FMODsystem SoundControllerScript = (FMODsystem)SoundController.GetComponent(typeof(FMODsystem));
			eventsystem = SoundControllerScript.getEventSystem();
			system = SoundControllerScript.getSystem();
		}
		
		result = eventsystem.getGroup(group, false, ref Group);
		ERRCHECK (result);
		result = Group.getEvent(UseEvent, (FMOD.EVENT_MODE.USERDSP), ref Thing);
		ERRCHECK (result);
		result = eventsystem.getCategory(category, ref mastercategory);
		ERRCHECK (result);
		
		// Handle kept so that Update can write shop_door_open into the parameter each frame.
		result = Thing.getParameter("SHOP_DOOR", ref SHOP_DOOR);
		ERRCHECK (result);
	}
	
	// Update is called once per frame
	public virtual void Update () {
		
		
		// destroy if loading level is not main Area!
		if (Application.loadedLevelName != "SHOP" && 
			Application.loadedLevelName != "OUTSIDE_SHOP") { End(); Destroy (gameObject); }
			
		// set volume of our artifact
		result = Thing.setVolume(volume);
		// The result is not passed to ERRCHECK, so a failed write is silent.
		result = SHOP_DOOR.setValue(shop_door_open);
		
		// if game turns this on, turn on the sound!
		if (shop_mus_on && !once){
			Begin();
			shop_mus_on = false;
			once = true;
		}
		if (shop_mus_off){
			End();
			shop_mus_off = false;
		}
	}
	
	public virtual void Begin(){
			
			result = Thing.start();
			ERRCHECK(result);
	}
	
	public virtual void End(){
		
		// false asks for a non-immediate stop.
		result = Thing.stop(false);
		ERRCHECK(result);
	}
	
	public virtual void OnDrawGizmos (){
		Gizmos.color = Color.magenta;
		Gizmos.DrawIcon(transform.position, "Audio Gizmo.png");
	}
	
	public virtual void ERRCHECK (FMOD.RESULT result)
	{
		if (result != FMOD.RESULT.OK)
		{
			Debug.Log("FMOD error! " + result + " - " + FMOD.Error.String(result) + " on Object " + gameObject.name);
		}
		
	}
	
	public virtual FMOD.VECTOR VectorConvert(Vector3 Vector){
		FMOD.VECTOR fmodVector;
		
		fmodVector.x = Vector.x;
		fmodVector.y = Vector.y;
		fmodVector.z = Vector.z;
		
		return fmodVector;
	}
	
	/// <summary>
	/// Raises volume from 0 to fade_volume over about fadetime seconds, since i grows by deltaTime
	/// / fadetime each frame. For example, fadetime 2 at 50 fps adds 0.01 per frame and finishes
	/// after 100 frames. Lerp clamps i, so the last step lands exactly on fade_volume.
	/// </summary>
	public virtual IEnumerator FadeInSound(float fadetime){

		float i = 0.0f;
		float rate = 1.0f/fadetime;
		while (i < 1.0f){
			
			i += Time.deltaTime * rate;
			volume = Mathf.Lerp(0.0f, fade_volume, i);
			yield return null;
		}
	
	}
	
	/// <summary>
	/// The mirror of FadeInSound, lowering volume from fade_volume to 0 at the same rate. It
	/// changes only the field, and Update sends the value to the event.
	/// </summary>
	public virtual IEnumerator FadeOutSound(float fadetime){

		float i = 0.0f;
		float rate = 1.0f/fadetime;
		while (i < 1.0f){
			
			i += Time.deltaTime * rate;
			volume = Mathf.Lerp(fade_volume, 0.0f, i);
			yield return null;
		}
	
	}
	
	public virtual void Main(){
		// Sets the static directly, without Awake's duplicate check.
		instance_shop_mus = gameObject;
	}
}
