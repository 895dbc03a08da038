/*
 * Scrolls a CONS_DOWN or CONS_UP object in the two cycling scenes at SPEED_CONTROL.BGspeed * 4
 * units per second; SetSpeed sets that speed at the start of each Update. Position plus offset
 * wraps every 40 units into a sphere x in (-20, 20].
 */
using UnityEngine;


public class OBSTACLE_SCROLL_CONS : MonoBehaviour
{

    public float scrollSpeedcons;
    public float position;
    public float offset;
    public Transform sphere;
    public bool reset;

    public virtual void Update()
    {
        SetSpeed();
        if (Application.loadedLevelName == "CYCLING_TO_SHOP" || Application.loadedLevelName == "CYCLING_AFTER_THIEF")
        {
            if (gameObject != null)
            {
                if (gameObject.tag == "CONS_DOWN")
                {
                    position -= scrollSpeedcons * 4 * Time.deltaTime;
                }
                else if (gameObject != null)
                {
                    if (gameObject.tag == "CONS_UP")
                    {
                        position -= scrollSpeedcons * 4 * Time.deltaTime;
                    }
                }

            }
        }

        // This mapping runs in every scene and for every tag, so sphere must be assigned even
        // where position never changes; e.g. posoffset -30 gives |-30 % 40| = 30 and x = -10.
        float posoffset = position + offset;
        float absvalue = Mathf.Abs(posoffset % 40);

        if (absvalue < 0) absvalue = 0 + absvalue;
        if (absvalue >= 0) absvalue = 20 - absvalue;
        Vector3 newPosition;
        newPosition = sphere.transform.position;
        newPosition.x = absvalue;
        sphere.transform.position = newPosition;
    }

    /// <summary>
    /// Leaves scrollSpeedcons as it was outside the cycling scenes or for other tags.
    /// </summary>
    public virtual void SetSpeed()
    {

        if (Application.loadedLevelName == "CYCLING_TO_SHOP" || Application.loadedLevelName == "CYCLING_AFTER_THIEF")
        {
            if (gameObject != null)
            {
                if (gameObject.tag == "CONS_DOWN")
                {
                    scrollSpeedcons = SPEED_CONTROL.BGspeed;
                }
                else if (gameObject != null)
                {
                    if (gameObject.tag == "CONS_UP")
                    {
                        scrollSpeedcons = SPEED_CONTROL.BGspeed;
                    }
                }
            }
        }
    }

}
