/*
 * Each frame, puts this object on layer 17 when the PLAYER-tagged object's z exceeds its own z
 * plus tweeked, and on 15 when it is below; the player goes to 16 either way, and equality changes
 * nothing.
 */
using System;
using UnityEngine;

[Serializable]
public class LAYER_SWITCH : MonoBehaviour
{
    public float tweeked;

    private GameObject playerobj;

    public void Awake()
    {
        playerobj = GameObject.FindWithTag("PLAYER");
    }

    public void Update()
    {
        if (!(playerobj.transform.position.z <= (transform.position.z + tweeked)))
        {
            gameObject.layer = 17;
            playerobj.gameObject.layer = 16;
        }
        if (!(playerobj.transform.position.z >= (transform.position.z + tweeked)))
        {
            gameObject.layer = 15;
            playerobj.gameObject.layer = 16;
        }
    }
}
