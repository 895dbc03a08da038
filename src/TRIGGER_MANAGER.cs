/*
 * When the shared oldtrigger name differs from newtrigger, finishes the typewriter text of the
 * TEXT_CONTROL that belongs to the old trigger: it stops that target's typeText coroutine and
 * calls finishtypeText on it. The mapping from trigger name to target slot depends on the loaded
 * scene, so the same targetN field refers to a different text in each scene and must be wired in
 * the Inspector to match. checkonce latches after one finish and is cleared only when the two
 * names match again.
 */
using System;
using UnityEngine;

[Serializable]
public class TRIGGER_MANAGER : MonoBehaviour
{
	/// <summary>
	/// Both names are static, so every instance sees the same values; this class only reads them.
	/// </summary>
	[NonSerialized]
	public static string newtrigger;
	
	[NonSerialized]
	public static string oldtrigger;
	
	
	/// <summary>
	/// Stops the same text from being finished again on every frame while the names stay different.
	/// </summary>
	public bool checkonce;
	
	public TEXT_CONTROL target1;
	
	public TEXT_CONTROL target2;
	
	public TEXT_CONTROL target3;
	
	public TEXT_CONTROL target4;
	
	public TEXT_CONTROL target5;
	
	public TEXT_CONTROL target6;
	
	public TEXT_CONTROL target7;
	
	public TEXT_CONTROL target8;


	public virtual void Update()
	{					
		// Both names must be non-null, so nothing happens before they are first set. For example,
		// in APARTMENT, old "TV_TEXT" with new "FRIDGE_TEXT" finishes target3 once.
		if(oldtrigger != null && newtrigger != null && oldtrigger != newtrigger && checkonce == false){
			checkonce = true;
			// Each branch tests only the old name; a name not listed for the current scene just
			// sets checkonce and finishes nothing.
			if(Application.loadedLevelName == "APARTMENT") {
				if(oldtrigger == "FRIDGE_TEXT"){
					target1.StopCoroutine("typeText");
					target1.finishtypeText();
				}
				else if(oldtrigger == "TOILET_TEXT"){
					target2.StopCoroutine("typeText");
					target2.finishtypeText();
				}
				else if(oldtrigger == "TV_TEXT"){
					target3.StopCoroutine("typeText");
					target3.finishtypeText();
				}
			}
			else if(Application.loadedLevelName == "HALLWAY") {
				if(oldtrigger == "BREAKER_TEXT"){
					target1.StopCoroutine("typeText");
					target1.finishtypeText();
				}
				else if(oldtrigger == "STAIRS_TEXT"){
					target2.StopCoroutine("typeText");
					target2.finishtypeText();
				}
				else if(oldtrigger == "LETTERS_TEXT"){
					target3.StopCoroutine("typeText");
					target3.finishtypeText();
				}
				else if(oldtrigger == "MAIN_DOOR_TEXT"){
					target4.StopCoroutine("typeText");
					target4.finishtypeText();
				}
			}
			else if(Application.loadedLevelName == "OUTSIDE_APART") {
				if(oldtrigger == "BIKE_TEXT"){
					target1.StopCoroutine("typeText");
					target1.finishtypeText();
				}
				else if(oldtrigger == "ROAD_BOT_TEXT"){
					target2.StopCoroutine("typeText");
					target2.finishtypeText();
				}
				else if(oldtrigger == "ROAD_LEFT_TEXT"){
					target3.StopCoroutine("typeText");
					target3.finishtypeText();
				}
				else if(oldtrigger == "ROAD_RIGHT_TEXT"){
					target4.StopCoroutine("typeText");
					target4.finishtypeText();
				}
			}
			else if(Application.loadedLevelName == "CYCLING_TO_SHOP") {
				if(oldtrigger == "EVIL_THOUGHT_TEXT"){
					target1.StopCoroutine("typeText");
					target1.finishtypeText();
				}
				else if(oldtrigger == "FIRST_GEAR_TEXT"){
					target2.StopCoroutine("typeText");
					target2.finishtypeText();
				}
				else if(oldtrigger == "SECOND_GEAR_TEXT"){
					target3.StopCoroutine("typeText");
					target3.finishtypeText();
				}
				else if(oldtrigger == "THIRD_GEAR_TEXT"){
					target4.StopCoroutine("typeText");
					target4.finishtypeText();
				}
				else if(oldtrigger == "FORTH_GEAR_TEXT"){
					target5.StopCoroutine("typeText");
					target5.finishtypeText();
				}
			}
			else if(Application.loadedLevelName == "CYCLING_AFTER_THIEF") {
				if(oldtrigger == "EVIL_THOUGHT_TEXT"){
					target1.StopCoroutine("typeText");
					target1.finishtypeText();
				}
				else if(oldtrigger == "FIRST_GEAR_TEXT"){
					target2.StopCoroutine("typeText");
					target2.finishtypeText();
				}
				else if(oldtrigger == "SECOND_GEAR_TEXT"){
					target3.StopCoroutine("typeText");
					target3.finishtypeText();
				}
				else if(oldtrigger == "THIRD_GEAR_TEXT"){
					target4.StopCoroutine("typeText");
					target4.finishtypeText();
				}
				else if(oldtrigger == "FORTH_GEAR_TEXT"){
					target5.StopCoroutine("typeText");
					target5.finishtypeText();
				}
			}			
			else if(Application.loadedLevelName == "SHOP") {
				if(oldtrigger == "SHOP_HELLO_TEXT"){
					if(target1 != null){
					target1.StopCoroutine("typeText");
					target1.finishtypeText();
					}		
				}
				else if(oldtrigger == "SHOP_PRICE_TEXT"){
					if(target2 != null){
					target2.StopCoroutine("typeText");
					target2.finishtypeText();
					}		
				}
				else if(oldtrigger == "SHOP_GOODBYE_TEXT"){
					if(target3 != null){
					target3.StopCoroutine("typeText");
					target3.finishtypeText();
					}				
				}
				else if(oldtrigger == "SHOP_PAY_UP_TEXT"){
					if(target4 != null){
					target4.StopCoroutine("typeText");
					target4.finishtypeText();
					}
				}
			}			
			else if(Application.loadedLevelName == "OUTSIDE_G&M") {
				if(oldtrigger == "ALLEY_STEPS"){
					target1.StopCoroutine("typeText");
					target1.finishtypeText();
				}
				else if(oldtrigger == "ART_SECURITY"){
					// This is the only branch that changes state besides its text target.
					FMODsound.security_talking = false;
					target2.StopCoroutine("typeText");
					target2.finishtypeText();
				}
				else if(oldtrigger == "CEMETRY_GATE"){
					target3.StopCoroutine("typeText");
					target3.finishtypeText();
				}
				else if(oldtrigger == "SNAIL"){
					target4.StopCoroutine("typeText");
					target4.finishtypeText();
				}
			}			
			else if(Application.loadedLevelName == "MAIN_GALLERY") {
				if(oldtrigger == "DOOR_JAM_TEXT"){
					target1.StopCoroutine("typeText");
					target1.finishtypeText();
				}
				else if(oldtrigger == "POLLOCK_TEXT"){
					target2.StopCoroutine("typeText");
					target2.finishtypeText();
				}
				else if(oldtrigger == "WARHOL"){
					target3.StopCoroutine("typeText");
					target3.finishtypeText();
				}

			}			
			else if(Application.loadedLevelName == "SCULPT_ROOM") {
				if(oldtrigger == "BED"){
					target1.StopCoroutine("typeText");
					target1.finishtypeText();
				}
				else if(oldtrigger == "DIAMOND_SKULL"){
					target2.StopCoroutine("typeText");
					target2.finishtypeText();
				}
				else if(oldtrigger == "THINKER"){
					target3.StopCoroutine("typeText");
					target3.finishtypeText();
				}
			}			
			else if(Application.loadedLevelName == "GRAVEYARD") {
				// GRAVEYARD maps a single trigger, to target1.
				if(oldtrigger == "GRAVE1"){
					target1.StopCoroutine("typeText");
					target1.finishtypeText();
				}
			}				
			else if(Application.loadedLevelName == "MUSEUM_HALLWAY_ABC") {
				if(oldtrigger == "CLOSE_EYES_HERE"){
					target1.StopCoroutine("typeText");
					target1.finishtypeText();
				}
				else if(oldtrigger == "EMPTY_HALLWAY"){
					target2.StopCoroutine("typeText");
					target2.finishtypeText();
				}
				else if(oldtrigger == "MUST_BE_HERE"){
					target3.StopCoroutine("typeText");
					target3.finishtypeText();
				}
			}									
		}
		
		// Re-arms the check only after the names agree, so the next divergence finishes a text
		// again.
		if(oldtrigger == newtrigger && checkonce == true)
			checkonce = false;
	}
}
