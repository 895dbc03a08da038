/*
 * Each frame, while the player's z stays below the occluded object's z, this object goes to layer
 * 15 and the player goes to layer 14 when ahead of this object's z, or 16 when behind it.
 */
using System;

[Serializable]
public class LAYER_SWITCH_OVERLAP : UnityEngine.MonoBehaviour
{
    public virtual void Update()
    {
        // At equal z, or once the player reaches the occluded object's z, neither block runs and
        // both layers keep their last values.
        if (!(player.transform.position.z <= transform.position.z))
        {
            if (!(player.transform.position.z >= occluded.transform.position.z))
            {
                gameObject.layer = 15;
                player.gameObject.layer = 14;
            }
        }

        if (!(player.transform.position.z >= transform.position.z))
        {
            if (!(player.transform.position.z >= occluded.transform.position.z))
            {
                gameObject.layer = 15;
                player.gameObject.layer = 16;
            }
        }
    }

    public virtual void Main()
    {
    }

    public UnityEngine.GameObject player;

    public UnityEngine.GameObject occluded;
}
