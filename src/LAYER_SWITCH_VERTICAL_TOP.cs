/*
 * Each frame switches this object's layer by where the object named PLAYER lies along z relative
 * to a threshold.
 */
using System;

[Serializable]
public class LAYER_SWITCH_VERTICAL_TOP : UnityEngine.MonoBehaviour
{
    public virtual void Awake()
    {
       playerobj = UnityEngine.GameObject.Find("PLAYER");
    }

    public virtual void Update()
    {
        // The threshold is this object's z plus tweeked: past it gives layer 21, short of it gives
        // 14, and exactly on it leaves the layer unchanged.
        if (!(playerobj.transform.position.z <= transform.position.z + tweeked)) gameObject.layer = 21;
        if (!(playerobj.transform.position.z >= transform.position.z + tweeked)) gameObject.layer = 14;
    }

    public virtual void Main()
    {
    }

    public float tweeked;

    private UnityEngine.GameObject playerobj;
}
