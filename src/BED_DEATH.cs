/*
 * Waits for the shared bed_death flag, then plays a two-step sprite change once per component:
 * after 2 s the texture y offset moves to 0.5, and half a second later to 0.375.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
[Serializable]
public class BED_DEATH : MonoBehaviour
{
    [NonSerialized]
    public static bool bed_death;
    private bool once;
    public void Awake()
    {
        // The flag is static, so each instance clears it on waking and a value set earlier does
        // not fire at once.
        bed_death = false;
    }
    public virtual void LateUpdate()
    {
        if (bed_death && !once)
        {
            StartCoroutine(dieinbed());
            once = true;
        }

    }
    public virtual System.Collections.IEnumerator dieinbed()
    {
        yield return new WaitForSeconds(2);
        renderer.material.SetTextureOffset("_MainTex", new Vector2(0, 0.5f));
        yield return new WaitForSeconds(0.5f);
        renderer.material.SetTextureOffset("_MainTex", new Vector2(0, 0.375f));
    }
}
