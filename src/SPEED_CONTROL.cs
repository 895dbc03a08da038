/*
 * Paces the cycling levels through a static stage counter. Each time `counter` takes a new value
 * from 1 to 5, `Update` applies that stage once, using `oldcounter` to remember which stage it has
 * already handled. Each stage raises the shared `BGspeed`, shortens the player and stranger frame
 * intervals, moves the spawner tagged IDEA_SYMBOL_SPAWNER1 along z and sets the FMODsound bike
 * speeds, with a branch for each level name. Coroutines play the stranger's animations and delay
 * the stranger's frame-rate change. At stage 5 they stop both car spawners, fade the ambient light
 * to black and load the next level.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class SPEED_CONTROL : MonoBehaviour {

			//INGAME SPEED CONTROL
	[System.NonSerialized]
	public static float BGspeed;
	/// <summary>
	/// `Update` reacts only to the values 1 to 5; any other value leaves everything as it is.
	/// </summary>
	[System.NonSerialized]
	public static int counter=1;
	/// <summary>
	/// Starting at -1 makes stage 1 differ from it on the first `Update`, so stage 1 runs exactly
	/// once.
	/// </summary>
	public int oldcounter= -1;
	
	public void Start () {
		
		//Level determinate start. Starts the cycling sounds for the loaded level.
		if (Application.loadedLevelName=="CYCLING_TO_SHOP"){
			FMODsound.bikespeed=0.35f;
			FMODsound.cycling_on=true;
			FMODsound.stranger_bikespeed=0.35f;
			FMODsound.stranger_cycling_on=true;
		}
		
		else if (Application.loadedLevelName=="CYCLING_AFTER_THIEF"){
			FMODsound.oldbikespeed=0.35f;
			FMODsound.oldbike_cycling_on=true;
			FMODsound.stranger_newbikespeed=0.35f;
			FMODsound.stranger_newcycling_on=true;
		}
		
		//Fade in effect to reveal level.
		StartCoroutine(Fadein(Color.black, Color.white, 2f));
		
		// Statics keep their values across level loads, so without these resets a reloaded level
		// would carry over the last run's `BGspeed` and stage.
		BGspeed = 0.5f;
		counter=1;
		oldcounter=-1;
		StartCoroutine(strangerintro());
	}
	
	public void Update () {
		
		// A branch runs only on the first frame that `counter` holds its value, because the branch
		// then copies `counter` into `oldcounter`. If `counter` jumps over a value, that stage's
		// settings and its 0.25 speed step are never applied.
		if (counter==1 && counter!=oldcounter)
		{
			PLAYER_CYCLE_TO_SHOP.framerate=0.1f;
			STRANGER_CYCLE_TO_SHOP.statframerate=0.1f;
			
			//Determines which level has been loaded, and repositions the idea symbol spawner.
			if (Application.loadedLevelName=="CYCLING_TO_SHOP"){
				Vector3 spawnerPos= GameObject.FindWithTag("IDEA_SYMBOL_SPAWNER1").transform.position;
				spawnerPos.z= -0.25f;
				GameObject.FindWithTag("IDEA_SYMBOL_SPAWNER1").transform.position=spawnerPos;
				FMODsound.bikespeed=0.35f;
				FMODsound.stranger_bikespeed=0.35f;
			}
			
			else if (Application.loadedLevelName=="CYCLING_AFTER_THIEF"){
				Vector3 spawnerPos= GameObject.FindWithTag("IDEA_SYMBOL_SPAWNER1").transform.position;
				spawnerPos.z= -0.25f;
				GameObject.FindWithTag("IDEA_SYMBOL_SPAWNER1").transform.position=spawnerPos;
				FMODsound.oldbikespeed=0.35f;
				FMODsound.stranger_newbikespeed=0.35f;
			}
			
			// For example, the first pass after `Start` takes `BGspeed` from 0.5 to 0.75.
			BGspeed+=0.25f;
			oldcounter=counter;
		}
		
		else if (counter==2 && counter!=oldcounter)
		{
			// The gear animation and the player's faster frame interval take effect at once, while
			// `newspeed2` changes the stranger's interval only 1.5 s later.
			StartCoroutine(gear1());
			PLAYER_CYCLE_TO_SHOP.framerate=0.075f;
			StartCoroutine(newspeed2());
			if (Application.loadedLevelName=="CYCLING_TO_SHOP"){
				Vector3 spawnerPos= GameObject.FindWithTag("IDEA_SYMBOL_SPAWNER1").transform.position;
				spawnerPos.z= -3.75f;
				GameObject.FindWithTag("IDEA_SYMBOL_SPAWNER1").transform.position=spawnerPos;
				FMODsound.bikespeed=0.4f;
				FMODsound.stranger_bikespeed=0.4f;
			}
			
			else if (Application.loadedLevelName=="CYCLING_AFTER_THIEF"){
				Vector3 spawnerPos= GameObject.FindWithTag("IDEA_SYMBOL_SPAWNER1").transform.position;
				spawnerPos.z= 2.75f;
				GameObject.FindWithTag("IDEA_SYMBOL_SPAWNER1").transform.position=spawnerPos;
				FMODsound.oldbikespeed=0.4f;
				FMODsound.stranger_newbikespeed=0.4f;
			}
			
			BGspeed+=0.25f;
			oldcounter=counter;
		}
		
		else if (counter==3 && counter!=oldcounter)
		{
			StartCoroutine(gear2());
			PLAYER_CYCLE_TO_SHOP.framerate=0.05f;
			StartCoroutine(newspeed3());
			if (Application.loadedLevelName=="CYCLING_TO_SHOP"){
				Vector3 spawnerPos= GameObject.FindWithTag("IDEA_SYMBOL_SPAWNER1").transform.position;
				spawnerPos.z= -0.25f;
				GameObject.FindWithTag("IDEA_SYMBOL_SPAWNER1").transform.position=spawnerPos;
				FMODsound.bikespeed=0.45f;
				FMODsound.stranger_bikespeed=0.45f;
			}
			
			else if (Application.loadedLevelName=="CYCLING_AFTER_THIEF"){
				Vector3 spawnerPos= GameObject.FindWithTag("IDEA_SYMBOL_SPAWNER1").transform.position;
				spawnerPos.z= -3.75f;
				GameObject.FindWithTag("IDEA_SYMBOL_SPAWNER1").transform.position=spawnerPos;
				FMODsound.oldbikespeed=0.45f;
				FMODsound.stranger_newbikespeed=0.45f;
			}
			
			BGspeed+=0.25f;
			oldcounter=counter;
		}
		
		else if (counter==4 && counter!=oldcounter)
		{
			StartCoroutine(gear3());
			PLAYER_CYCLE_TO_SHOP.framerate=0.025f;
			StartCoroutine(newspeed4());
			if (Application.loadedLevelName=="CYCLING_TO_SHOP"){
				Vector3 spawnerPos= GameObject.FindWithTag("IDEA_SYMBOL_SPAWNER1").transform.position;
				spawnerPos.z= 1.55f;
				GameObject.FindWithTag("IDEA_SYMBOL_SPAWNER1").transform.position=spawnerPos;
				FMODsound.bikespeed=0.5f;
				FMODsound.stranger_bikespeed=0.5f;
			}
			
			else if (Application.loadedLevelName=="CYCLING_AFTER_THIEF"){
				Vector3 spawnerPos= GameObject.FindWithTag("IDEA_SYMBOL_SPAWNER1").transform.position;
				spawnerPos.z= 1.55f;
				GameObject.FindWithTag("IDEA_SYMBOL_SPAWNER1").transform.position=spawnerPos;
				FMODsound.oldbikespeed=0.45f;
				FMODsound.stranger_newbikespeed=0.5f;
			}
			
			BGspeed+=0.25f;
			oldcounter=counter;
		}
		
		else if (counter==5 && counter!=oldcounter){
			
			//Determines which level is being used and its appropriate animations.
			if (Application.loadedLevelName=="CYCLING_TO_SHOP"){
				
				//Player animation for cycling final sprint upon destination reached.
				StartCoroutine(playerboost());
				// The player's frame interval is halved again, from 0.025 to 0.0125 s, for the
				// final sprint.
				PLAYER_CYCLE_TO_SHOP.framerate=0.0125f;
				FMODsound.bike_boost=true;
				FMODsound.bikespeed=0.65f;
				
				// `oldcounter` is set only inside the two level branches. On any other level the
				// stage-5 check repeats every frame and changes nothing.
				oldcounter=counter;}
			
			else if (Application.loadedLevelName=="CYCLING_AFTER_THIEF"){
				
				//Stranger animation for final sprint upon destination reached.
				StartCoroutine(strangerboost());
				FMODsound.stranger_boost=true;
				FMODsound.stranger_newbikespeed=0.65f;
				STRANGER_CYCLE_TO_SHOP.statframerate=0.0125f;
				oldcounter=counter;
			}
		}
	}
	
	//Fade method to be accessed by other scripts for fade effects.
	public IEnumerator Fadein(Color startcol, Color endcol, float fadetime){
				// `i` rises by `deltaTime` / `fadetime` each frame. With `fadetime` 2 at 60 fps,
				// each step adds about 0.0083, so the lerp reaches `endcol` after about 2 s. The
				// final overshoot past 1 is clamped by `Color.Lerp`.
				float i = 0.0f;
				float rate = 1.0f/fadetime;
				while (i < 1.0f) {
					i += Time.deltaTime * rate;
					RenderSettings.ambientLight = Color.Lerp(startcol, endcol, i);
					yield return null;
				}
	}
	
	
			//ANIMATIONS
	public IEnumerator strangerintro()
	{
		// The 2 s wait matches the 2 s fade-in started in `Start`, so the intro animation begins
		// once the scene is lit.
		yield return new WaitForSeconds(2);
		if (Application.loadedLevelName=="CYCLING_TO_SHOP"){
			GameObject.FindWithTag("STRANGER").animation.Play("STRANGER_INTRO");
			yield return new WaitForSeconds(3.6f);
			GameObject.FindWithTag("STRANGER").animation.Stop("STRANGER_INTRO");
		}
		
		else if (Application.loadedLevelName=="CYCLING_AFTER_THIEF"){
			GameObject.FindWithTag("STRANGER").animation.Play("THIEF_STRANGER_INTRO");
			yield return new WaitForSeconds(3.6f);
			GameObject.FindWithTag("STRANGER").animation.Stop("THIEF_STRANGER_INTRO");
		}
	}
	/// <summary>
	/// Plays the level's clip for 3.1 s and then stops it. On any other level the coroutine ends at
	/// once.
	/// </summary>
	public IEnumerator gear1()
	{
		if (Application.loadedLevelName=="CYCLING_TO_SHOP"){
			GameObject.FindWithTag("STRANGER").animation.Play("GEAR1");
			yield return new WaitForSeconds(3.1f);
			GameObject.FindWithTag("STRANGER").animation.Stop("GEAR1");
		}
		
		else if (Application.loadedLevelName=="CYCLING_AFTER_THIEF"){
			GameObject.FindWithTag("STRANGER").animation.Play("THIEF_GEAR1");
			yield return new WaitForSeconds(3.1f);
			GameObject.FindWithTag("STRANGER").animation.Stop("THIEF_GEAR1");
		}
	}
	public IEnumerator gear2()
	{
		if (Application.loadedLevelName=="CYCLING_TO_SHOP"){
			GameObject.FindWithTag("STRANGER").animation.Play("GEAR2");
			yield return new WaitForSeconds(3.1f);
			GameObject.FindWithTag("STRANGER").animation.Stop("GEAR2");
		}
		
		else if (Application.loadedLevelName=="CYCLING_AFTER_THIEF"){
			GameObject.FindWithTag("STRANGER").animation.Play("THIEF_GEAR2");
			yield return new WaitForSeconds(3.1f);
			GameObject.FindWithTag("STRANGER").animation.Stop("THIEF_GEAR2");
		}
	}
	public IEnumerator gear3()
	{
		if (Application.loadedLevelName=="CYCLING_TO_SHOP"){
			GameObject.FindWithTag("STRANGER").animation.Play("GEAR3");
			yield return new WaitForSeconds(3.1f);
			GameObject.FindWithTag("STRANGER").animation.Stop("GEAR3");
		}
		
		else if (Application.loadedLevelName=="CYCLING_AFTER_THIEF"){
			GameObject.FindWithTag("STRANGER").animation.Play("THIEF_GEAR3");
			yield return new WaitForSeconds(3.1f);
			GameObject.FindWithTag("STRANGER").animation.Stop("THIEF_GEAR3");
		}
	}
	
	/// <summary>
	/// Stops both car spawners, then after 0.1 s starts the player's boost animation. Only
	/// `CYCLING_TO_SHOP` continues past the 5 s wait.
	/// </summary>
	public IEnumerator playerboost()
	{
		CAR_SPAWNER_TOP.stop_top=true;
		CAR_SPAWNER_BOT.stop_bot=true;
		yield return new WaitForSeconds(0.1f);
		GameObject.FindWithTag("PLAYER_PARENT").animation.Play("PLAYER_BOOST");
		yield return new WaitForSeconds(5);
		
		if (Application.loadedLevelName=="CYCLING_TO_SHOP"){
			// The fade runs 2 s while this coroutine waits 3 s, so the screen sits fully black
			// before the sounds are switched off.
			StartCoroutine(Fadein(Color.white, Color.black, 2f));
			yield return new WaitForSeconds(3);
			FMODsound.cycling_off = true;
			FMODsound.stranger_cycling_off = true;
			FMODsound.guide_ambience_off=true;
			FMODsound_car.car_off=true;
			// The short pause lets other `Update` methods see the sound flags before the level is
			// replaced.
			yield return new WaitForSeconds(0.075f);
			Application.LoadLevel("OUTSIDE_SHOP");
		}
	}
	
	/// <summary>
	/// Same sequence as `playerboost`, but with a 2 s boost wait and continuing only in
	/// `CYCLING_AFTER_THIEF`.
	/// </summary>
	public IEnumerator strangerboost()
	{
		CAR_SPAWNER_TOP.stop_top=true;
		CAR_SPAWNER_BOT.stop_bot=true;
		yield return new WaitForSeconds(0.1f);
		GameObject.FindWithTag("STRANGER").animation.Play("THIEF_STRANGER_BOOST");
		yield return new WaitForSeconds(2);
		
		if (Application.loadedLevelName=="CYCLING_AFTER_THIEF"){
			StartCoroutine(Fadein(Color.white, Color.black, 2f));
			yield return new WaitForSeconds(3);
			FMODsound.stranger_newcycling_off=true;
			FMODsound.oldbike_cycling_off=true;
			FMODsound.guide_ambience_off=true;
			FMODsound_car.car_off=true;
			yield return new WaitForSeconds(0.075f);
			Application.LoadLevel("OUTSIDE_G&M");
		}
	}
	/// <summary>
	/// Each `newspeed` coroutine applies the stranger's new frame interval 1.5 s after the
	/// player's, so the stranger speeds up behind the player.
	/// </summary>
	public IEnumerator newspeed2()
	{
		yield return new WaitForSeconds(1.5f);
		STRANGER_CYCLE_TO_SHOP.statframerate=0.075f;
	}
	public IEnumerator newspeed3()
	{
		yield return new WaitForSeconds(1.5f);
		STRANGER_CYCLE_TO_SHOP.statframerate=0.05f;
	}
	public IEnumerator newspeed4()
	{
		yield return new WaitForSeconds(1.5f);
		STRANGER_CYCLE_TO_SHOP.statframerate=0.025f;
	}
}
