/*
 * Moves the object across the XZ plane from the "Vertical" and "Horizontal" axes each frame, with
 * the input inverted: a negative axis value moves along +z or +x. Values within ±0.01 of zero
 * count as no input. Diagonal steps pass through Sphericize so they cover the same distance as
 * straight ones. Every moving branch raises FMODsound.banana_walk and advances the sprite strip
 * through framePlay, and with no input the walk flag drops and the sprite returns to its standing
 * frame.
 */
using System;
using System.Linq;
using UnityEngine;
[Serializable]
public class BANANA_SCRIPT : MonoBehaviour
{
    /// <summary>
    /// Each step is speed * Time.deltaTime, so at the default 0.25 and a 0.02 s frame the object
    /// moves 0.005 units.
    /// </summary>
    public float speed;
    private float framerate;
    private float nextframe;
    /// <summary>
    /// The texture y offset is 1 - 0.25 * frame, so frame 1 shows 0.75 and frame 4 shows 0.
    /// </summary>
    private int frame;
    private Vector3 diagonal;
    private Vector3 newdiag;
    public string lastmove;
    public BANANA_SCRIPT()
    {
        speed = 0.25f;
        framerate = 0.05f;
    }
    public virtual void Update()
    {
        // Vertical below -0.01 moves toward +z, and the inner tests add +x, -x or no sideways part
        // from the horizontal axis.
        if (!((Input.GetAxis("Vertical") >= -0.01f)))
        {
            if (!((Input.GetAxis("Horizontal") >= -0.01f)))
            {
                diagonal = new Vector3(speed * Time.deltaTime, 0, speed * Time.deltaTime);
                newdiag = Sphericize(diagonal);
                transform.Translate(newdiag);
                FMODsound.banana_walk = true;
                framePlay(2, 5);
            }
            else
            {
                if (!((Input.GetAxis("Horizontal") <= 0.01f)))
                {
                    diagonal = new Vector3(-1 * speed * Time.deltaTime, 0, speed * Time.deltaTime);
                    newdiag = Sphericize(diagonal);
                    transform.Translate(newdiag);
                    FMODsound.banana_walk = true;
                    framePlay(2, 5);
                }
                else
                {
                    transform.Translate(0, 0, speed * Time.deltaTime);
                    FMODsound.banana_walk = true;
                    framePlay(2, 5);
                }
            }

            lastmove = "down";
        }
        else
        {
            if (!((Input.GetAxis("Vertical") <= 0.01f)))
            {
                if (!((Input.GetAxis("Horizontal") >= -0.01f)))
                {
                    diagonal = new Vector3(speed * Time.deltaTime, 0, -1 * speed * Time.deltaTime);
                    newdiag = Sphericize(diagonal);
                    transform.Translate(newdiag);
                    FMODsound.banana_walk = true;
                    framePlay(2, 5);
                }
                else
                {
                    if (!((Input.GetAxis("Horizontal") <= 0.01f)))
                    {
                        diagonal = new Vector3(-1 * speed * Time.deltaTime, 0, -1 * speed * Time.deltaTime);
                        newdiag = Sphericize(diagonal);
                        transform.Translate(newdiag);
                        FMODsound.banana_walk = true;
                        framePlay(2, 5);
                    }
                    else
                    {
                        transform.Translate(0, 0, -1 * speed * Time.deltaTime);
                        FMODsound.banana_walk = true;
                        framePlay(2, 5);
                    }
                }

                lastmove = "down";
            }
            else
            {
                if (!((Input.GetAxis("Horizontal") >= -0.01f)))
                {
                    transform.Translate(speed * Time.deltaTime, 0, 0);
                    FMODsound.banana_walk = true;
                    framePlay(2, 5);
                    lastmove = "down";
                }
                else
                {
                    if (!((Input.GetAxis("Horizontal") <= 0.01f)))
                    {
                        transform.Translate(-1 * speed * Time.deltaTime, 0, 0);
                        FMODsound.banana_walk = true;
                        framePlay(2, 5);
                        lastmove = "down";
                    }
                    else
                    {
                        // Setting frame to 1 also makes the next framePlay(2, 5) restart the walk
                        // at frame 2. Until a move has stored "down" in lastmove, standing still
                        // changes nothing.
                        if (lastmove == "down")
                        {
                            FMODsound.banana_walk = false;
                            frame = 1;
                            renderer.material.SetTextureOffset("_MainTex", new Vector2(0, 1 - 0.25f * frame));
                        }
                    }
                }
            }
        }
    }
    /// <summary>
    /// Advances only when more than framerate seconds have passed since the last advance. With 2
    /// and 5 it shows frames 2, 3 and 4, then wraps to 2 as soon as frame reaches 5, so top itself
    /// is never drawn.
    /// </summary>
    public virtual void framePlay(
        int bot,
        int top
    )
    {
        if (frame < bot || frame > top)
        {
            frame = bot;
        }


        if (!((Time.time <= nextframe)))
        {
            if (frame < top)
            {
                renderer.material.SetTextureOffset("_MainTex", new Vector2(0, 1 - 0.25f * frame));
                frame++;
            }


            if (frame >= top)
            {
                frame = bot;
            }


            nextframe = Time.time + framerate;
        }
    }
    /// <summary>
    /// Keeps v's direction but gives it the length of its largest absolute component: (0.005, 0,
    /// 0.005) becomes about (0.00354, 0, 0.00354), as long as a straight step.
    /// </summary>
    public virtual Vector3 Sphericize(
        Vector3 v
    )
    {
        float x = Mathf.Abs(v.x);
        float y = Mathf.Abs(v.y);
        float z = Mathf.Abs(v.z);
        float length = Mathf.Max(x, Mathf.Max(y, z));
        return v.normalized * length;
    }
}
