/*
 * Flashes between two halves of a texture once per second by moving the y offset between 0.5 and
 * 0.
 */
using UnityEngine;

[System.Serializable]
public class PRESS_START : MonoBehaviour
{
    private float framerate = 1;
    private float nextframe;

    private int frame = 1;
    public virtual void Update()
    {
        if (Time.time > nextframe) 
        {
                if (frame == 2) //if frame too loww to reverse
                {
                    frame--;
                }
			
			// frame runs 1, then 0; -1 becomes 2, which the check above turns back into 1 on the
			// next tick. The offsets therefore go 0.5, 0, 0.5, 0, one per second.
			if ((frame <=1) && (frame > -1))
			{
                GetComponent<Renderer>().material.SetTextureOffset("_MainTex", new Vector2(0, 0.5f*frame));
                frame--;
                nextframe = Time.time + framerate; 
                if( frame == -1)
                {
                    frame = 2;
                }
	        }//end 1 if
        }//end 1 if move
	}//end vir upd

	public virtual void Main()
	{
	  GetComponent<Renderer>().material.SetTextureOffset("_MainTex", new Vector2(0, 0.5f*frame));
	}

}//end class
