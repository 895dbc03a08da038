/*
 * Entering the trigger marks the player as in bench range and records this bench's name in
 * PLAYER_SCRIPT.currentbench. LateUpdate then shows the seated sprite (offset 0.5) or the empty
 * one (offset 0) on the bench whose name matches.
 */
using System;
using UnityEngine;
[Serializable]
public class BENCH_PLAYER_SWAP : MonoBehaviour
{
    public GameObject bench;
    public virtual void LateUpdate()
    {
        if (PLAYER_SCRIPT.sitting && PLAYER_SCRIPT.currentbench == this.bench.name)
        {
            this.bench.renderer.material.SetTextureOffset("_MainTex", new Vector2(0, 0.5f));
        }
        else
        {
            if (!PLAYER_SCRIPT.sitting && PLAYER_SCRIPT.currentbench == this.bench.name)
            {
                this.bench.renderer.material.SetTextureOffset("_MainTex", new Vector2(0, 0));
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
            PLAYER_SCRIPT.bench_range = true;
            PLAYER_SCRIPT.currentbench = this.bench.name;
        }
    }
    public virtual void OnTriggerExit(
        Collider col
    )
    {
        string n = col.transform.name;
        if (n == "PLAYER")
        {
            // currentbench is left set, so this bench keeps following the sitting flag until
            // another bench's trigger replaces the name.
            PLAYER_SCRIPT.bench_range = false;
        }
    }
}
