/*
 * Animates rain by stepping the _MainTex1 y offset of the renderer's shared material through eight
 * rows, so every renderer using that material moves together.
 */
using UnityEngine;

[System.Serializable]

public class RAIN_SCRIPT : MonoBehaviour
{
    private float framerate;
    private float nextframe;
    public Material rainmaterial;
    private int frame;

    public RAIN_SCRIPT()
    {
        framerate = 0.01f;
        frame = 8;
    }//end vc
    public virtual void LateUpdate()
    {
        if (Time.time > nextframe) 
        {
                if (frame == 8) //if frame too loww to reverse
                {
                    frame--;
                }
			
			// frame counts down from 7 to 0, giving offsets from 0.875 to 0 in steps of 0.125,
			// then wraps through 8 back to 7. At 0.01 s the timer allows a step on every frame at
			// 60 fps.
			if ((frame <=7) && (frame > -1))
			{
                    GetComponent<Renderer>().sharedMaterial.SetTextureOffset("_MainTex1", new Vector2(0, 0.125f*frame));
                    frame--;
                    nextframe = Time.time + framerate; 
                if( frame == -1)
                {
                    frame = 8;
                }
	        }//end 1 if
        }//end 1 if move
	}//end vir update

    public virtual void Main()
    {
        GetComponent<Renderer>().sharedMaterial = rainmaterial;
        GetComponent<Renderer>().sharedMaterial.SetTextureOffset("_MainTex1", new Vector2(0, 0.25f*frame));
    }//end vid voi

}//end class
