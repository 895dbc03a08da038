/*
 * Shows this marker only while the player is on the bike and has no milk. Every half second it
 * flips the milk object's texture between two offsets. The static parkinrange reports whether
 * something is inside its trigger.
 */
using UnityEngine;

public class PARK_HERE_OUTSIDE_SHOP : MonoBehaviour
{
    float framerate = 0.5f;
    float nextframe;
    int frame = 1;
    /// <summary>
    /// Holds a boxed bool: true after any collider enters and false after any collider leaves,
    /// whatever that collider is.
    /// </summary>
    public static object parkinrange;
    public GameObject milk;
	
	// Update is called once per frame
    public virtual void LateUpdate()
    {
        if (MASTER_CONTROL.onbike == false && MASTER_CONTROL.gotmilk == false)
        {
            renderer.enabled = false;
        }
        else if (MASTER_CONTROL.onbike && MASTER_CONTROL.gotmilk == false)
        {
            renderer.enabled = true;
        }
        else if (MASTER_CONTROL.onbike == false || MASTER_CONTROL.onbike && MASTER_CONTROL.gotmilk)
        {
            renderer.enabled = false;
        }

        // frame cycles 1, 0, then through -1 to 2 and back to 1, so the y offset alternates
        // between 0.5 and 0 each framerate interval.
        if (Time.time > nextframe)
        {
            if (frame == 2)
            {
                frame--;
            }
            if (frame <= 1 && frame > -1)
            {
                milk.renderer.material.SetTextureOffset("_MainTex", new Vector2(0 * 0.625f, 0.5f * frame));
                frame--;
                nextframe = Time.time + framerate;

                if (frame == -1)
                {
                    frame = 2;
                }

            }
        }
    }

	public virtual void OnTriggerEnter (Collider col){
        parkinrange = true;
	}


	public virtual void  OnTriggerExit ( Collider col  ){
        parkinrange = false;
	}

    public virtual void Main()
    {
        milk.renderer.material.SetTextureOffset("_MainTex", new Vector2(0 * 0.625f, 0.5f * frame));
    }
}
