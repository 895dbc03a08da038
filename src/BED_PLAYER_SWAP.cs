/*
 * Keeps PLAYER_SCRIPT.bed_range in step with whether an object named "PLAYER" is inside this
 * trigger, and swaps the bed sprite from PLAYER_SCRIPT.inbed and MASTER_CONTROL state. Getting in
 * while a combination is needed and not yet acquired plays getinbed, which shows offset 0.75 and
 * then 0.625 a second later. Being out of bed shows 0.875.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
[Serializable]
public class BED_PLAYER_SWAP : MonoBehaviour
{
    private GameObject playerobj;
    private bool once;
    private bool once1;
    public virtual void LateUpdate()
    {
        // once and once1 are never cleared, so each of the two changes happens at most once per
        // component.
        if (PLAYER_SCRIPT.inbed && MASTER_CONTROL.needcombination && !MASTER_CONTROL.combination_acquired && !once)
        {
            StartCoroutine(getinbed());
            once = true;
        }
        else
        {
            if (!PLAYER_SCRIPT.inbed && !once1)
            {
                renderer.material.SetTextureOffset("_MainTex", new Vector2(0, 0.875f));
                once1 = true;
            }
        }
    }
    public virtual void OnTriggerEnter(
        Collider col
    )
    {
        string n = col.transform.name;
        if (n == "PLAYER")
        {
            PLAYER_SCRIPT.bed_range = true;
        }
    }
    public virtual void OnTriggerExit(
        Collider col
    )
    {
        string n = col.transform.name;
        if (n == "PLAYER")
        {
            PLAYER_SCRIPT.bed_range = false;
        }
    }
    public virtual System.Collections.IEnumerator getinbed()
    {
        renderer.material.SetTextureOffset("_MainTex", new Vector2(0, 0.75f));
        yield return new WaitForSeconds(1);
        renderer.material.SetTextureOffset("_MainTex", new Vector2(0, 0.625f));
    }
}
