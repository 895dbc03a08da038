/*
 * Sets the shared inrange flag when any collider enters this trigger and clears it when any
 * collider leaves.
 */
using System;
using UnityEngine;
[Serializable]
public class BICYCLE_SCRIPT : MonoBehaviour
{
    [NonSerialized]
    public static bool inrange;
    public void OnTriggerEnter(
        Collider col
    )
    {
        inrange = true;
    }
    public void OnTriggerExit(
        Collider col
    )
    {
        inrange = false;
    }
}
