/*
 * Each frame sets the static seedval to the current game time in milliseconds until
 * MASTER_CONTROL.birdhasflown is set, which freezes the value.
 */
using System;
using UnityEngine;

[Serializable]
public class MAGIC_GRAVE_SEED : MonoBehaviour
{
    public virtual void Update()
    {
        if (!MASTER_CONTROL.birdhasflown) seedval = (int) (Time.time * 1000);
    }

    public virtual void Main()
    {
    }

    [NonSerialized] public static int seedval;

    [NonSerialized] public static bool robmove;
}
