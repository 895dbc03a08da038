/*
 * Animates the piano texture by stepping its y offset every 0.1 s through eight rows, from 1 -
 * 0.125 = 0.875 at frame 1 down to 0 at frame 8.
 */
using UnityEngine;

public class PIANO : MonoBehaviour
{
    float framerate = 0.1f;
    float nextframe;
    int frame;
    public static int carlayer;
    public GameObject piano;
	
	// Update is called once per frame
    public virtual void Update()
    {
        if (Time.time > nextframe)
        {
            if (frame == 0)
            {
                frame++;
            }
            if (frame <= 9 && frame > 0)
            {
                renderer.material.SetTextureOffset("_MainTex", new Vector2(0 * 0.25f, 1 - 0.125f * frame));
                frame++;
                nextframe = Time.time + framerate;

                // Reaching 9 resets frame to 0, which the next tick bumps back to 1, so frame 9 is
                // never drawn.
                if (frame == 9)
                {
                    frame = 0;
                }

            }
        }
    }


    public virtual void Main()
    {
        piano.renderer.material.SetTextureOffset("_MainTex", new Vector2(0 * 0.25f, 0.25f * frame));
    }
}
