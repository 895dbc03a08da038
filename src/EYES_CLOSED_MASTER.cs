/*
 * Lets the player toggle a shared eyes-closed flag with Jump while inside this trigger, once
 * several global story flags allow it, and drives the eye animation and the FMOD crowd and
 * ambience flags from that flag. Leaving the zone with eyes closed forces them open and clears the
 * flag.
 */
using System;
using UnityEngine;

[Serializable]
public class EYES_CLOSED_MASTER : MonoBehaviour
{
	[NonSerialized]
	public static bool eyesclosedtrigger;

	public int i;

	public bool ineyesclosedzone;

	private GameObject JJ;

	public TEXT_CONTROL closeeyeshere;

	private bool once;

	private bool once1;

	public virtual void Update()
	{
		
		// This copy runs before the toggle below, so MASTER_CONTROL.eyesclosed lags a toggle by
		// one frame.
		MASTER_CONTROL.eyesclosed = EYES_CLOSED_MASTER.eyesclosedtrigger;
		
		if(!MASTER_CONTROL.secretdoorfound && Input.GetButtonDown("Jump") && ineyesclosedzone && !MASTER_CONTROL.secretdoorcomplete && MASTER_CONTROL.cart_in_hall && TEXT_CONTROL.checkeddoor)
		{
			EYES_CLOSED_MASTER.eyesclosedtrigger = !EYES_CLOSED_MASTER.eyesclosedtrigger;
			
			// Sound follows a cycle over presses. The first press turns the crowd off and the
			// ambience on. After that, presses alternate between crowd on with ambience paused and
			// crowd off with ambience resumed, and once1 tracks which comes next.
			if(!once)
			{
				FMODsound_crowd.crowd_off = true;
				
				FMODsound.ambience_on = true;
			}
			else
			{
				if(once && !once1)
				{
					FMODsound_crowd.crowd_on = true;
					FMODsound.ambience_pause_on = true;
					once1 = true;
				}
				else
				{
					if(once && once1)
					{
						FMODsound_crowd.crowd_off = true;
						
						FMODsound.ambience_pause_off = true;
						
						once1 = false;
					}
				}
			}
			once = true;
		}
		
		if(EYES_CLOSED_MASTER.eyesclosedtrigger && ineyesclosedzone)
		{
			closeeyeshere.StopCoroutine("typeText");
			
			closeeyeshere.finishtypeText();
			
			PNG_SEQ_EYE_A.eyeclosedA = true;
			
			PNG_SEQ_EYE_B.eyeclosedB = true;
		}
		else
		{
			if(!EYES_CLOSED_MASTER.eyesclosedtrigger && ineyesclosedzone)
			{
				PNG_SEQ_EYE_A.eyeopenA = true;
				
				PNG_SEQ_EYE_B.eyeopenB = true;
			}
			else
			{
				if(EYES_CLOSED_MASTER.eyesclosedtrigger && !ineyesclosedzone)
				{
					PNG_SEQ_EYE_A.eyeopenA = true;
					PNG_SEQ_EYE_B.eyeopenB = true;
					
					FMODsound_crowd.crowd_on = true;
					FMODsound.ambience_pause_on = true;
					once1 = true;
					
					EYES_CLOSED_MASTER.eyesclosedtrigger = false;
				}
			}
		}
	}

	public virtual void OnTriggerEnter(Collider col)
	{
		ineyesclosedzone = true;
	}

	public virtual void OnTriggerExit(Collider col)
	{
		ineyesclosedzone = false;
	}

	public virtual void Main()
	{
	}

	static EYES_CLOSED_MASTER()
	{
	}

	public EYES_CLOSED_MASTER()
	{
	}
}
