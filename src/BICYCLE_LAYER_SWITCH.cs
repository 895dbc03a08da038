/*
 * Puts this object on layer 10 while the player's z exceeds its own z plus poo, and on layer 8
 * while it is less, setting the player to layer 9 either way. At equal z nothing changes.
 */
using System;
using UnityEngine;
[Serializable]
public class BICYCLE_LAYER_SWITCH : MonoBehaviour
{
    public float poo;
    private GameObject playerobj;
    public void Awake()
    {
        playerobj = GameObject.Find("PLAYER");
    }
    public virtual void LateUpdate()
    {
        if (!((playerobj.transform.position.z <= transform.position.z + poo)))
        {
            gameObject.layer = 10;
            playerobj.gameObject.layer = 9;
        }


        if (!((playerobj.transform.position.z >= transform.position.z + poo)))
        {
            gameObject.layer = 8;
            playerobj.gameObject.layer = 9;
        }
    }
}
