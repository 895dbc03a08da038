/*
 * Moves a scrolling object by setting the x of the sphere transform from a running position value.
 * Each frame, Update first calls SetSpeed, which picks a speed field from the loaded scene name
 * and this object's tag. It then lowers position by that speed times 4 per second for the same
 * scene and tag pairs. Finally it folds position plus offset into a repeating x range: car tags
 * wrap every 60 units and all other tags every 40. Objects therefore slide toward negative x and
 * jump back to the far side.
 */
using UnityEngine;


public class OBSTACLE_SCROLL : MonoBehaviour
{
    /// <summary>
    /// SetSpeed rewrites these speeds each frame for the matching scene and tag; in any other case
    /// they keep their last or Inspector value.
    /// </summary>
    public float scrollSpeedtop;
    public float scrollSpeedbot;
    public float scrollSpeedlamp;
    public float scrollSpeedidea;
    /// <summary>
    /// Running distance that only ever falls, by speed * 4 * deltaTime; e.g. speed 1.5 at 60 fps
    /// lowers it by 0.1 per frame.
    /// </summary>
    public float position;
    /// <summary>
    /// Added to position before wrapping, so it sets where in the repeating cycle this object
    /// starts.
    /// </summary>
    public float offset;
    public Transform sphere;
    public bool reset;
    float posoffset;
    float absvalue;

    public virtual void Update()
    {
        // Speeds are set before the move below, so this frame's move already uses the current
        // SPEED_CONTROL.BGspeed.
        SetSpeed();
        // In OUTSIDE_APART only CAR_TOP moves; a CAR_BOT or any other tagged object here keeps its
        // position, and so the sphere keeps a fixed x.
        if (Application.loadedLevelName == "OUTSIDE_APART")
        { 
            if (gameObject != null)
            {
                if (gameObject.tag == "CAR_TOP")
                {
                    position -= scrollSpeedtop * 4 * Time.deltaTime;
                }
            }
        }
        else if (Application.loadedLevelName == "OUTSIDE_SHOP")
        {
            if (gameObject != null)
            {
                if (gameObject.tag == "CAR_TOP")
                {
                    position -= scrollSpeedtop * 4 * Time.deltaTime;
                }
                if (gameObject != null)
                {
                    if (gameObject.tag == "CAR_BOT")
                    {
                        position -= scrollSpeedbot * 4 * Time.deltaTime;
                    }
                }
            }
        }
        else if (Application.loadedLevelName == "CYCLING_TO_SHOP" || Application.loadedLevelName == "CYCLING_AFTER_THIEF")
        {
            // Both cycling scenes scroll every tag handled here; the lamp, thought text and idea
            // objects take their speeds straight from BGspeed.
            if (gameObject != null)
            {
                if (gameObject.tag == "CAR_TOP")
                {
                    position -= scrollSpeedtop * 4 * Time.deltaTime;
                }
                else if (gameObject.tag == "CAR_BOT")
                {
                    position -= scrollSpeedbot * 4 * Time.deltaTime;
                }
                else if (gameObject.tag == "LAMP_COLLIDERS")
                {
                    position -= scrollSpeedlamp * 4 * Time.deltaTime;
                }
                else if (gameObject.tag == "EVIL_THOUGHT_TEXT")
                {
                    position -= scrollSpeedidea * 4 * Time.deltaTime;
                }
                else if (gameObject.tag == "IDEA_SYMBOL1" || gameObject.tag == "IDEA_SYMBOL2" || gameObject.tag == "IDEA_SYMBOL3" || gameObject.tag == "IDEA_SYMBOL4")
                {
                    position -= scrollSpeedidea * 4 * Time.deltaTime;
                }
                else if (gameObject.tag == "IDEATEXT1" || gameObject.tag == "IDEATEXT2" || gameObject.tag == "IDEATEXT3" || gameObject.tag == "IDEATEXT4")
                {
                    position -= scrollSpeedidea * 4 * Time.deltaTime;
                }
            }
        }

        if(gameObject != null)
        {
            // Cars wrap every 60 units into x in (-30, 30]; every other tag wraps every 40 units
            // into (-20, 20].
            if (gameObject.tag == "CAR_TOP" || gameObject.tag == "CAR_BOT")
            {

                posoffset = position + offset;
                // C# % keeps the sign of the left operand, and position goes below zero, so Abs
                // turns the remainder into a distance in [0, 60); e.g. posoffset -75 gives -15,
                // then 15.
                absvalue = Mathf.Abs(posoffset % 60);
                if (absvalue < 0) absvalue = 0 + absvalue;
                // Abs never yields a negative value, so this line runs every frame: the example
                // gives x = 30 - 15 = 15. As position keeps falling, x drops to -30 and jumps back
                // to 30 at each multiple of 60.
                if (absvalue >= 0) absvalue = 30 - absvalue;
                Vector3 newPosition;
                // Only x is replaced; the sphere keeps its y and z.
                newPosition = sphere.transform.position;
                newPosition.x = absvalue;
                sphere.transform.position = newPosition;
            }
            else
            {
                posoffset = position + offset;
                absvalue = Mathf.Abs(posoffset % 40);
                if (absvalue < 0) absvalue = 0 + absvalue;
                if (absvalue >= 0) absvalue = 20 - absvalue;
                Vector3 newPosition;
                newPosition = sphere.transform.position;
                newPosition.x = absvalue;
                sphere.transform.position = newPosition;
            }
        }

    }

	public virtual void  SetSpeed (){
        if (Application.loadedLevelName == "OUTSIDE_APART")
        {
            if (gameObject != null)
            {
                if (gameObject.tag == "CAR_TOP")
                {
                    scrollSpeedtop = 1.5f;
                }
            }
        }
        else if (Application.loadedLevelName == "OUTSIDE_SHOP")
        {
            if (gameObject != null)
            {
                if (gameObject.tag == "CAR_TOP")
                {
                    scrollSpeedtop = 1.5f;
                }
                if (gameObject != null)
                {
                    if (gameObject.tag == "CAR_BOT")
                    {
                        scrollSpeedbot = 1.5f;
                    }
                }

            }
        }
        else if (Application.loadedLevelName == "CYCLING_TO_SHOP" || Application.loadedLevelName == "CYCLING_AFTER_THIEF")
        {
            if (gameObject != null)
            {
                if (gameObject.tag == "CAR_TOP")
                {
                    // The top lane speeds up and the bottom lane slows down as BGspeed grows; e.g.
                    // BGspeed 0.5 gives 2.5 and 1.5, so the lanes move 10 and 6 units a second.
                    scrollSpeedtop = 2 + SPEED_CONTROL.BGspeed;
                }
                else if (gameObject.tag == "CAR_BOT")
                {
                    scrollSpeedbot = 2 - SPEED_CONTROL.BGspeed;
                }
                else if (gameObject.tag == "LAMP_COLLIDERS")
                {
                    scrollSpeedlamp = SPEED_CONTROL.BGspeed;
                }
                else if (gameObject.tag == "EVIL_THOUGHT_TEXT")
                {
                    scrollSpeedidea = SPEED_CONTROL.BGspeed;
                }
                else if (gameObject.tag == "IDEA_SYMBOL1" || gameObject.tag == "IDEA_SYMBOL2" || gameObject.tag == "IDEA_SYMBOL3" || gameObject.tag == "IDEA_SYMBOL4")
                {
                    scrollSpeedidea = SPEED_CONTROL.BGspeed;
                }
                else if (gameObject.tag == "IDEATEXT1" || gameObject.tag == "IDEATEXT2" || gameObject.tag == "IDEATEXT3" || gameObject.tag == "IDEATEXT4")
                {
                    scrollSpeedidea = SPEED_CONTROL.BGspeed;
                }

            }
        }
	}

}
