/*
 * Shows a single punched frame on the player when ANGRY_NEIGHBOUR.anidirection first reads PUNCH;
 * once keeps it from repeating.
 */
using UnityEngine;

public class PLAYER_PUNCHED : MonoBehaviour {

    float framerate = 0.1f;
    float nextframe;
    int frame;
    bool once;

    public virtual void Update ()
    {
        if(ANGRY_NEIGHBOUR.anidirection == "PUNCH" && once == false){
            framePlay(38, 39);
            once = true;
        }
    }

    /// <summary>
    /// Starting from frame 0, this snaps to 38, draws it at y = 1 - 38/64 = 0.40625, then reaches
    /// top 39 and falls back to 38.
    /// </summary>
    public virtual void framePlay(int bot, int top)
    {
        if (frame < bot || frame > top)
        {
            frame = bot;
        }

        if (Time.time > nextframe)
        {
            if (frame < top)
            {
                print("go");
                renderer.material.SetTextureOffset("_MainTex", new Vector2(0, 1 - 0.015625f * frame));
                frame++;
            }
            if (frame >= top)
            {
                frame = bot;
            }
            nextframe = Time.time + framerate;
        }

    }

    public virtual void Main()
    {

    }
}
