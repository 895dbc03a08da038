/*
 * While CIRCUIT_DOOR.locked is true and the keys are not yet taken, the Jump button toggles a
 * static eyes-closed state and raises ambience and drip sound flags. Every frame, eye animation
 * and text flags are then set from that state.
 */
using System;
using UnityEngine;

[Serializable]
public class APART_EYES_CLOSED_MASTER : MonoBehaviour
{

	static public bool APARTeyesclosedtrigger;
	bool once;
	bool once1;
	

	public int i;
	public TEXT_CONTROL closeeyeshere;
	public TEXT_CONTROL smelly;



	public virtual void Update ()
	{

		if(CIRCUIT_DOOR.locked){
		// This copies the value from before this frame's toggle, so MASTER_CONTROL sees a change
		// one frame later.
		MASTER_CONTROL.APARTeyesclosed = APARTeyesclosedtrigger;
		
		if (Input.GetButtonDown ("Jump") && !MASTER_CONTROL.got_keys) {
			
			
			
			APARTeyesclosedtrigger = !APARTeyesclosedtrigger;			// Toggle value

			// The first press only starts the sounds; later presses use once1 to alternate between
			// pausing and resuming them.
			if (!once) {
				FMODsound.apart_ambience_on = true;
				FMODsound.drips_on = true;


			}

			else if (once && !once1) {
				FMODsound.apart_ambience_pause_on = true;
				FMODsound.drips_off = true;
				
				once1 = true;
				

			}

			else if (once && once1) {
				FMODsound.apart_ambience_pause_off = true;
				FMODsound.drips_on = true;
				once1 = false;
				
			}




			once = true;

			
		}
		
		if (APARTeyesclosedtrigger && !(MASTER_CONTROL.keys_used)) {
			closeeyeshere.StopCoroutine ("typeText");
			closeeyeshere.finishtypeText ();
			smelly.StopCoroutine ("typeText");
			smelly.finishtypeText ();
			PNG_SEQ_EYE_A.eyeclosedA = true;
			PNG_SEQ_EYE_B.eyeclosedB = true;
			// if eyes closed
		} else if (!(APARTeyesclosedtrigger) && !(MASTER_CONTROL.keys_used)) {
			
				PNG_SEQ_EYE_A.eyeopenA = true;
				PNG_SEQ_EYE_B.eyeopenB = true;
			
			//if eyes open
		}
		
		else if (APARTeyesclosedtrigger && MASTER_CONTROL.keys_used) {
			 
			PNG_SEQ_EYE_A.eyeopenA = true;
			PNG_SEQ_EYE_B.eyeopenB = true;
			APARTeyesclosedtrigger = false;

			
		}
	}
	}

	public void Main() {
	}
}
