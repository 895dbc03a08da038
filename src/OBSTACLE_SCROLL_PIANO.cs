/*
 * Scrolls an object at 0.5 plus BGspeed when it is tagged PIANO, lowering position in any scene,
 * and wraps position plus offset every 60 units.
 */
using UnityEngine;

public class OBSTACLE_SCROLL_PIANO : MonoBehaviour 
{
	public float scrollSpeedtop;
    public float scrollSpeedbot;
    public float scrollSpeedlamp;
    public float scrollSpeedidea;
	public float position;
    public float offset;
    public Transform sphere;
    public bool reset;
	
    public virtual void Update()
    {
        SetSpeed();

        position -= scrollSpeedtop * 4 * Time.deltaTime;
        float posoffset = position + offset;
        float absvalue = Mathf.Abs(posoffset % 60);
        if (absvalue < 0) absvalue = 0 + absvalue;
        // The 60-unit span is paired with 20 here, so x runs over (-40, 20]; e.g. posoffset -50
        // gives 20 - 50 = -30.
        if (absvalue >= 0) absvalue = 20 - absvalue;
        Vector3 newPosition;
        newPosition = sphere.transform.position;
        newPosition.x = absvalue;
        sphere.transform.position = newPosition;
    }

	public virtual void  SetSpeed ()
    {
        if (gameObject != null)
        {
            if (gameObject.tag == "PIANO")
            {
                scrollSpeedtop = 0.5f + SPEED_CONTROL.BGspeed;
            }

        }
	}

}
