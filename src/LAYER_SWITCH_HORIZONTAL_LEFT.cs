/*
 * Each frame, sets this object to layer 14 when the x of the object named PLAYER, found once in
 * Awake, exceeds its own x plus tweeked, and to 21 when it is less; equality changes nothing.
 */
using System;
using UnityEngine;

[Serializable]
public class LAYER_SWITCH_HORIZONTAL_LEFT : MonoBehaviour
{
    public float tweeked;

    private GameObject playerobj;

    public void Awake()
    {
        playerobj = GameObject.Find("PLAYER");
    }

    public void Update()
    {
        if (!(playerobj.transform.position.x <= (transform.position.x + tweeked)))
        {
            gameObject.layer = 14;
        }
        if (!(playerobj.transform.position.x >= (transform.position.x + tweeked)))
        {
            gameObject.layer = 21;
        }
    }
}
