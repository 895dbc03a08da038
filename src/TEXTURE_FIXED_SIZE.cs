/*
 * Keeps this object's main texture at one repeat per unit of scaled size (scale times ten) and
 * slides its offset to follow the player across the object's X/Z footprint. The footprint is
 * localScale times ten, centred on the transform. Inside it, the offset tracks the player; past an
 * edge, the offset for that axis is clamped to that edge's value. The checks run in order and each
 * one writes the offset, so the last block that matches wins; the corner blocks come last and
 * override the edge blocks.
 */
using System;
using UnityEngine;

[Serializable]
public class TEXTURE_FIXED_SIZE : MonoBehaviour
{
    /// <summary>
    /// Must be assigned, because its position is read every frame.
    /// </summary>
    public GameObject player;
    private float x;
    private float y;

    public virtual void Update()
    {
        // Tiling equals scale times ten on each axis, so a scale of 1 tiles the texture ten times.
        renderer.material.SetTextureScale("_MainTex", new Vector2(transform.localScale.x * 10, transform.localScale.z * 10));

        // All four nested tests pass only when the player is inside the footprint, edges included.
        if (!(player.transform.position.z > transform.position.z + transform.localScale.z * 10 / 2))
            if (!(player.transform.position.z < transform.position.z - transform.localScale.z * 10 / 2))
                if (!(player.transform.position.x > transform.position.x + transform.localScale.x * 10 / 2))
                    if (!(player.transform.position.x < transform.position.x - transform.localScale.x * 10 / 2))
                    {
                        // Trace with scale x 1 (width 10, half 5): the player at the centre gives
                        // -4.5, at the +X edge -9.5, and at the -X edge 0.5, matching the clamped
                        // values used below.
                        x = (player.transform.position.x - transform.position.x) * -1 - (transform.localScale.x * 10 / 2 - 0.5f);
                        y = (player.transform.position.z - transform.position.z) * -1 - (transform.localScale.z * 10 / 2 - 0.5f);

                        renderer.material.SetTextureOffset("_MainTex", new Vector2(x, y));
                    }


        // Player beyond the +Z edge: X keeps following the player, while Y is clamped to -(10 *
        // scale.z - 0.5).
        if (!(player.transform.position.z <=
            transform.position.z + transform.localScale.z * 10 / 2))
        {
            x = (player.transform.position.x - transform.position.x) * -1 - (transform.localScale.x * 10 / 2 - 0.5f);
            y = ((transform.localScale.z * 10) - 0.5f) * -1;

            renderer.material.SetTextureOffset("_MainTex", new Vector2(x, y));
        }

        // Beyond the -Z edge, Y is clamped to 0.5, the value the formula reaches at that edge.
        if (!(player.transform.position.z >=
                transform.position.z - transform.localScale.z * 10 / 2))
        {
            x = ((player.transform.position.x - transform.position.x) * -1 - (transform.localScale.x * 10 / 2 - 0.5f));
            y = 0.5f;

            renderer.material.SetTextureOffset("_MainTex", new Vector2(x, y));
        }

        // Beyond +X, X is clamped to -(10 * scale.x - 0.5), and beyond -X it is clamped to 0.5.
        if (!(player.transform.position.x <=
            transform.position.x + transform.localScale.x * 10 / 2))
        {
            x = ((transform.localScale.x * 10) - 0.5f) * -1;
            y = ((player.transform.position.z - transform.position.z) * -1 - (transform.localScale.z * 10 / 2 - 0.5f));

            renderer.material.SetTextureOffset("_MainTex", new Vector2(x, y));
        }

        if (!(player.transform.position.x >=
            transform.position.x - transform.localScale.x * 10 / 2))
        {
            x = 0.5f;
            y = ((player.transform.position.z - transform.position.z) * -1 - (transform.localScale.z * 10 / 2 - 0.5f));

            renderer.material.SetTextureOffset("_MainTex", new Vector2(x, y));
        }

        // Corner cases, where both axes are outside and both offsets are clamped; they come after
        // the edge blocks, so their value is the one left set.
        if (!(player.transform.position.z <= transform.position.z + transform.localScale.z * 10 / 2))
            if (!(player.transform.position.x <= transform.position.x + transform.localScale.x * 10 / 2))
            {
                x = ((transform.localScale.x * 10) - 0.5f) * -1;
                y = ((transform.localScale.z * 10) - 0.5f) * -1;

                renderer.material.SetTextureOffset("_MainTex", new Vector2(x, y));
            }

        if (!(player.transform.position.z >= transform.position.z - transform.localScale.z * 10 / 2))
            if (!(player.transform.position.x >= transform.position.x - transform.localScale.x * 10 / 2))
            {
                x = 0.5f;
                y = 0.5f;

                renderer.material.SetTextureOffset("_MainTex", new Vector2(x, y));
            }

        if (!(player.transform.position.z <= transform.position.z + transform.localScale.z * 10 / 2))
            if (!(player.transform.position.x >= transform.position.x - transform.localScale.x * 10 / 2))
            {
                x = 0.5f;
                y = ((transform.localScale.z * 10) - 0.5f) * -1;

                renderer.material.SetTextureOffset("_MainTex", new Vector2(x, y));
            }

        if (!(player.transform.position.z >= transform.position.z - transform.localScale.z * 10 / 2))
            if (!(player.transform.position.x <= transform.position.x + transform.localScale.x * 10 / 2))
            {
                x = ((transform.localScale.x * 10) - 0.5f) * -1;
                y = 0.5f;

                renderer.material.SetTextureOffset("_MainTex", new Vector2(x, y));
            }
    }
}
