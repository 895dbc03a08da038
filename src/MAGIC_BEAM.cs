/*
 * While the static beaming flag is set, animates a vertically tiled texture by stepping its y
 * offset in 0.125 steps every framerate seconds; when the flag is off, it shows the 0.875 row. The
 * instance named MAGIC_BEAMS_B_L also raises FMODsound.beams_on the first time it sees beaming.
 */
using System;
using UnityEngine;

[Serializable]
public class MAGIC_BEAM : MonoBehaviour
{
    public MAGIC_BEAM()
    {
        framerate = 0.05f;
        frame = 5;
    }

    public virtual void LateUpdate()
    {
        if (gameObject.name == "MAGIC_BEAMS_B_L" && beaming && !once)
        {
            FMODsound.beams_on = true;
            once = true;
        }

        if (beaming)
        {
            if (!(Time.time <= nextframe))
            {
                // Trace from frame 5: the offsets go 0.625, 0.5, 0.375, then frame reaches 2 and
                // jumps to 8. This line turns 8 into 7, so the loop then repeats 0.875 down to
                // 0.375.
                if (frame == 8) frame--;
                if (frame <= 7 && frame > -2)
                {
                    renderer.material.SetTextureOffset("_MainTex", new Vector2(0, 0.125f * frame));
                    frame--;
                    nextframe = Time.time + framerate;
                    if (frame == 2) frame = 8;
                }
            }
        }
        else if (!beaming) renderer.material.SetTextureOffset("_MainTex", new Vector2(0, 0.875f));
    }

    public virtual void Main()
    {
    }

    private float framerate;

    private float nextframe;

    private int frame;

    public GameObject dish;

    /// <summary>
    /// Static, so this one flag drives every beam at once.
    /// </summary>
    [NonSerialized] public static bool beaming;

    private bool once;
}
