/*
 * Drives a sprite-sheet character outside the shop: each frame it reads the shared direction and
 * bike scenario strings, moves the transform along its local X and Z axes, and picks a frame of
 * the main texture by its offset. Direction, BikeCondition, EscapeSpeed and EscapeFrameRate write
 * static fields, so a value set through any instance is seen by every instance. Movement and walk
 * frames run only while the attached legacy Animation is playing; otherwise the last move
 * direction picks a fixed idle frame. framePlay advances frames on a timer, and Sphericize keeps
 * diagonal steps at the same length as straight ones. The end of Update spawns or removes a
 * bicycle object once per instance.
 */
using System;
using UnityEngine;

[Serializable]
public class STRANGER_OUTSIDE_SHOP : MonoBehaviour
{
    public Material[] materials;

    [NonSerialized]
    public static float speed = 1.5f;
    [NonSerialized]
    public static float framerate = 0.1f;
    /// <summary>
    /// Time.time after which framePlay may advance to the next frame.
    /// </summary>
    private float nextframe;
    /// <summary>
    /// Current frame index; the texture V offset is 1 - frame * .015625 (1/64), so frame 5 gives
    /// 0.921875.
    /// </summary>
    private int frame;

    /// <summary>
    /// Scratch vectors for diagonal steps: the raw per-frame step and its Sphericize result.
    /// </summary>
    private Vector3 diagonal;
    private Vector3 newdiag;

    /// <summary>
    /// One of down, up, left or right, and it chooses the idle frame when not moving; it starts
    /// null, so no idle frame is set until the first move.
    /// </summary>
    private string lastmove;
    [NonSerialized]
    public static string anidirection;

    public bool isPlaying;

    [NonSerialized]
    public static string bikescenario;

    /// <summary>
    /// Per-instance latches so the bike spawn and the bike removal at the end of Update each run
    /// only once.
    /// </summary>
    bool once;
    bool once1;

    /// <summary>
    /// Prefab instantiated as BICYCLE_OLD the first time the scenario is OFFBIKE.
    /// </summary>
    public GameObject oldbike;

    public virtual void Update()
    {
        

        //***********************************************************//
        //********************  SCENARIO OFF BIKE *******************// 
        //***********************************************************//
        if (bikescenario == "OFFBIKE")
        {

            //movement to DOWN
            if (anidirection == "DOWN" && animation.isPlaying)
            {

                // Positive local Z is treated as DOWN; the step is speed scaled by frame time, so
                // 1.5 at 60 fps moves 0.025 per frame.
                transform.Translate(0, 0, speed * Time.deltaTime);

                // Loops frames 1 to 4, because framePlay never displays its top value.
                framePlay(1, 5);
                lastmove = "down";
            }
            //movement to DIA_DOWN_LEFT
            else if (anidirection == "DIA_DOWN_LEFT" && animation.isPlaying)
            {
                // DOWN_LEFT combines +X (the LEFT axis) with +Z; Sphericize then shortens it so
                // the step is as long as a straight one.
                diagonal = new Vector3(speed * Time.deltaTime, 0, speed * Time.deltaTime);
                newdiag = Sphericize(diagonal);
                transform.Translate(newdiag);

                framePlay(1, 5);
                lastmove = "down";
            }
            //movement to DIA_DOWN_RIGHT
            else if (anidirection == "DIA_DOWN_RIGHT" && animation.isPlaying)
            {
                // DOWN_RIGHT uses -X, the RIGHT axis, with +Z.
                diagonal = new Vector3(-1 * speed * Time.deltaTime, 0, speed * Time.deltaTime);
                newdiag = Sphericize(diagonal);
                transform.Translate(newdiag);

                framePlay(1, 5);
                lastmove = "down";
            }

            //movement to UP
            else if (anidirection == "UP" && animation.isPlaying)
            {

                // UP is negative local Z, the reverse of DOWN.
                transform.Translate(0, 0, -1 * speed * Time.deltaTime);

                framePlay(13, 17);
                lastmove = "up";
            }
            //movement to DIA_UP_RIGHT
            else if (anidirection == "DIA_UP_RIGHT" && animation.isPlaying)
            {
                diagonal = new Vector3(-1 * speed * Time.deltaTime, 0, -1 * speed * Time.deltaTime);
                newdiag = Sphericize(diagonal);
                transform.Translate(newdiag);

                // The up diagonals reuse the UP frame range and record lastmove as up, so they
                // idle on the up frame.
                framePlay(13, 17);
                lastmove = "up";
            }
            //movement to DIA_UP_LEFT
            else if (anidirection == "DIA_UP_LEFT" && animation.isPlaying)
            {
                diagonal = new Vector3(speed * Time.deltaTime, 0, -1 * speed * Time.deltaTime);
                newdiag = Sphericize(diagonal);
                transform.Translate(newdiag);

                framePlay(13, 17);
                lastmove = "up";
            }

            //movement to LEFT
            else if (anidirection == "LEFT" && animation.isPlaying)
            {

                // LEFT is positive local X and RIGHT below is negative X.
                transform.Translate(speed * Time.deltaTime, 0, 0);

                framePlay(9, 13);
                lastmove = "left";
            }

            //movement to RIGHT
            else if (anidirection == "RIGHT" && animation.isPlaying)
            {

                transform.Translate(-1 * speed * Time.deltaTime, 0, 0);

                framePlay(5, 9);
                lastmove = "right";
            }

            //default position when player stop
            else if (lastmove == "down")
            {
                // Reached when no direction branch matches, including whenever the animation is
                // stopped; the frame is set directly, not through framePlay, so it shows at once
                // on every such frame.
                frame = 1;
                // Same row formula as framePlay: frame 1 gives offset 1 - 0.015625 = 0.984375.
                renderer.material.SetTextureOffset("_MainTex", new Vector2(0, 1 - .015625f * frame));

            }
            else if (lastmove == "up")
            {
                frame = 13;
                renderer.material.SetTextureOffset("_MainTex", new Vector2(0, 1 - .015625f * frame));

            }
            else if (lastmove == "left")
            {
                frame = 9;
                renderer.material.SetTextureOffset("_MainTex", new Vector2(0, 1 - .015625f * frame));

            }
            else if (lastmove == "right")
            {
                frame = 5;
                renderer.material.SetTextureOffset("_MainTex", new Vector2(0, 1 - .015625f * frame));

            }

        }



        //***********************************************************//
        //********************  SCENARIO ON BIKE *******************// 
        //***********************************************************//
        if (bikescenario == "ONBIKE")
        {
            //movement to DOWN
            if (anidirection == "DOWN" && animation.isPlaying)
            {

                // ONBIKE repeats the OFFBIKE axes and speed, with different frame ranges; this
                // range shows frames 18 to 21.
                transform.Translate(0, 0, speed * Time.deltaTime);

                framePlay(18, 22);
                lastmove = "down";
            }
            //movement on DIA_DOWN_LEFT
            else if (anidirection == "DIA_DOWN_LEFT" && animation.isPlaying)
            {
                diagonal = new Vector3(speed * Time.deltaTime, 0, speed * Time.deltaTime);
                newdiag = Sphericize(diagonal);
                transform.Translate(newdiag);

                framePlay(18, 22);
                lastmove = "down";
            }
            //movement to DIA_DOWN_RIGHT
            else if (anidirection == "DIA_DOWN_RIGHT" && animation.isPlaying)
            {
                diagonal = new Vector3(-1 * speed * Time.deltaTime, 0, speed * Time.deltaTime);
                newdiag = Sphericize(diagonal);
                transform.Translate(newdiag);

                framePlay(18, 22);
                lastmove = "down";
            }

            //movement to UP
            else if (anidirection == "UP" && animation.isPlaying)
            {

                transform.Translate(0, 0, -1 * speed * Time.deltaTime);

                framePlay(33, 37);
                lastmove = "up";
            }
            //movement to DIA_UP_RIGHT
            else if (anidirection == "DIA_UP_RIGHT" && animation.isPlaying)
            {
                diagonal = new Vector3(-1 * speed * Time.deltaTime, 0, -1 * speed * Time.deltaTime);
                newdiag = Sphericize(diagonal);
                transform.Translate(newdiag);

                framePlay(33, 37);
                lastmove = "up";
            }

            //movement to DIA_UP_LEFT
            else if (anidirection == "DIA_UP_LEFT" && animation.isPlaying)
            {
                diagonal = new Vector3(speed * Time.deltaTime, 0, -1 * speed * Time.deltaTime);
                newdiag = Sphericize(diagonal);
                transform.Translate(newdiag);

                framePlay(33, 37);
                lastmove = "up";
            }

            //movement to LEFT
            else if (anidirection == "LEFT" && animation.isPlaying)
            {

                transform.Translate(speed * Time.deltaTime, 0, 0);

                framePlay(28, 32);
                lastmove = "left";
            }

            //movement to RIGHT
            else if (anidirection == "RIGHT" && animation.isPlaying)
            {

                transform.Translate(-1 * speed * Time.deltaTime, 0, 0);

                framePlay(23, 27);
                lastmove = "right";
            }

            //default position when player stop
            else if (lastmove == "down")
            {
                frame = 17;
                renderer.material.SetTextureOffset("_MainTex", new Vector2(0, 1 - .015625f * frame));

            }
            else if (lastmove == "up")
            {
                frame = 32;
                renderer.material.SetTextureOffset("_MainTex", new Vector2(0, 1 - .015625f * frame));

            }
            else if (lastmove == "left")
            {
                frame = 27;
                renderer.material.SetTextureOffset("_MainTex", new Vector2(0, 1 - .015625f * frame));

            }
            else if (lastmove == "right")
            {
                frame = 22;
                renderer.material.SetTextureOffset("_MainTex", new Vector2(0, 1 - .015625f * frame));

            }

        }


        //***********************************************************//
        //********************  SCENARIO RED BIKE *******************// 
        //***********************************************************//
        if (bikescenario == "REDBIKE")
        {
            //movement to DOWN
            if (anidirection == "DOWN" && animation.isPlaying)
            {

                // REDBIKE uses the same movement axes with its own ranges; 37 to 42 shows frames
                // 37 to 41.
                transform.Translate(0, 0, speed * Time.deltaTime);

                framePlay(37, 42);
                lastmove = "down";
            }

            //movement to DIA_DOWN_LEFT
            else if (anidirection == "DIA_DOWN_LEFT" && animation.isPlaying)
            {
                diagonal = new Vector3(speed * Time.deltaTime, 0, speed * Time.deltaTime);
                newdiag = Sphericize(diagonal);
                transform.Translate(newdiag);

                framePlay(37, 42);
                lastmove = "down";
            }
            //movement to DIA_DOWN_RIGHT
            else if (anidirection == "DIA_DOWN_RIGHT" && animation.isPlaying)
            {
                diagonal = new Vector3(-1 * speed * Time.deltaTime, 0, speed * Time.deltaTime);
                newdiag = Sphericize(diagonal);
                transform.Translate(newdiag);

                framePlay(37, 42);
                lastmove = "down";
            }

            //movement to UP
            else if (anidirection == "UP" && animation.isPlaying)
            {

                transform.Translate(0, 0, -1 * speed * Time.deltaTime);

                framePlay(43, 47);
                lastmove = "up";
            }
            //movement to DIA_UP_RIGHT
            else if (anidirection == "DIA_UP_RIGHT" && animation.isPlaying)
            {
                // The Z part here is a quarter of X; Sphericize scales the vector to its larger
                // component, so the step is as long as the X step and points mostly along -X.
                diagonal = new Vector3(-1 * speed * Time.deltaTime, 0, -.25f * speed * Time.deltaTime);
                newdiag = Sphericize(diagonal);
                transform.Translate(newdiag);

                framePlay(43, 47);
                lastmove = "up";
            }
            //movement to DIA_UP_LEFT
            else if (anidirection == "DIA_UP_LEFT" && animation.isPlaying)
            {
                diagonal = new Vector3(speed * Time.deltaTime, 0, -1 * speed * Time.deltaTime);
                newdiag = Sphericize(diagonal);
                transform.Translate(newdiag);

                framePlay(43, 47);
                lastmove = "up";
            }

            //movement to LEFT
            else if (anidirection == "LEFT" && animation.isPlaying)
            {

                transform.Translate(speed * Time.deltaTime, 0, 0);

                framePlay(48, 52);
                lastmove = "left";
            }

            //movement to RIGHT
            else if (anidirection == "RIGHT" && animation.isPlaying)
            {

                transform.Translate(-1 * speed * Time.deltaTime, 0, 0);

                framePlay(43, 47);
                lastmove = "right";
            }

            //default position when player stop
            else if (lastmove == "down")
            {
                frame = 37;
                renderer.material.SetTextureOffset("_MainTex", new Vector2(0, 1 - .015625f * frame));

            }
            else if (lastmove == "up")
            {
                frame = 52;
                renderer.material.SetTextureOffset("_MainTex", new Vector2(0, 1 - .015625f * frame));

            }
            else if (lastmove == "left")
            {
                frame = 47;
                renderer.material.SetTextureOffset("_MainTex", new Vector2(0, 1 - .015625f * frame));

            }
            else if (lastmove == "right")
            {
                frame = 42;
                renderer.material.SetTextureOffset("_MainTex", new Vector2(0, 1 - .015625f * frame));

            }

        }

        // Fixed world position for the spawned bike, rebuilt every frame but used only on the
        // first OFFBIKE frame.
        Vector3 spbicycle = new Vector3(-2.5f, 1, 2.7f);



        if (bikescenario == "OFFBIKE" && !once)
        {
            // Spawned at spbicycle, turned 180 degrees about Y, and renamed from Unity's default
            // clone name to BICYCLE_OLD.
            GameObject loaded = (GameObject)Instantiate(oldbike, spbicycle, Quaternion.Euler(0f, 180f, 0f));
            loaded.name = "BICYCLE_OLD";
            // Latched per instance, so returning to OFFBIKE later spawns no second bike.
            once = true;
        }

        if (bikescenario == "REDBIKE" && !once1)
        {
            // Removes the first object found with tag BICYCLE; because of the latch,
            // BICYCLE-tagged objects that appear later are left alone even while REDBIKE stays
            // set.
            Destroy(GameObject.FindWithTag("BICYCLE"));
            once1 = true;
        }
    }


    /// <summary>
    /// Loops the texture through frames bot to top-1, one step per framerate seconds, and a frame
    /// outside the range jumps to bot first. Trace for (1,5): it shows 1, 2, 3 and 4, then frame
    /// reaches 5 and is reset to 1 in the same step, so 5 is never shown.
    /// </summary>
    public virtual void framePlay(int bot, int top)
    {

        if (frame < bot || frame > top)
            frame = bot;

        // nextframe is shared by all ranges, so changing direction does not restart the timer.
        if (!(Time.time <= nextframe))
        {

            if (frame < top)
            {
                renderer.material.SetTextureOffset("_MainTex", new Vector2(0, 1 - .015625f * frame));
                frame++;
            }
            // Checked after the increment, so the wrap happens in the same timed step that shows
            // top-1.
            if (frame >= top)
                frame = bot;

            nextframe = Time.time + framerate;

        }
    }


    /// <summary>
    /// Returns v pointing the same way but as long as its largest absolute component: (0.1, 0, 0.1)
    /// becomes about (0.0707, 0, 0.0707), length 0.1, so diagonal speed matches straight speed. A
    /// zero vector normalizes to zero and stays zero.
    /// </summary>
    public virtual Vector3 Sphericize(Vector3 v)
    {


        float x = Mathf.Abs(v.x);
        float y = Mathf.Abs(v.y);
        float z = Mathf.Abs(v.z);

        float maxv = Mathf.Max(x, Mathf.Max(y, z));

        return v.normalized * maxv;

    }

    public virtual void Direction(string direction)
    {
        // Sets the shared direction read by every instance's Update.
        anidirection = direction;
    }


    public virtual void BikeCondition(string bikecondtion)
    {
        // Sets the shared scenario; a switch to OFFBIKE or REDBIKE also triggers the one-time
        // spawn or removal on the next Update.
        bikescenario = bikecondtion;
    }


    public virtual void EscapeSpeed(float escapespeed)
    {
        // Changes the static speed, so it affects all instances at once.
        speed = escapespeed;
    }

    public virtual void EscapeFrameRate(float escapeframerate)
    {
        // Changes how often framePlay advances, for all instances.
        framerate = escapeframerate;
    }

}
