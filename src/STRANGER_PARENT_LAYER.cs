/*
 * Each frame, matches this object's layer to the object tagged STRANGER.
 */
using System;
using UnityEngine;

[Serializable]
public class STRANGER_PARENT_LAYER : MonoBehaviour
{
    public virtual void Update()
    {

        gameObject.layer = GameObject.FindWithTag("STRANGER").layer;
    }
}
