/*
 * Drives Thing from this object's transform. After the base Start runs, Start starts Thing. Each
 * Update then passes the position, velocity and Euler angles to set3DAttributes and checks every
 * result with ERRCHECK.
 */
using System;

[Serializable]
public class LocationSound : FMODsound
{
    public override void Start()
    {
        base.Start();
        result = Thing.start();
        ERRCHECK(result);
    }

    public override void Update()
    {
        var vec3Position = VectorConvert(transform.position);
        FMOD.VECTOR vec3Velocity;
        // Without a rigidbody, the velocity sent is zero.
        if (rigidbody) vec3Velocity = VectorConvert(rigidbody.velocity);
        else vec3Velocity = VectorConvert(UnityEngine.Vector3.zero);
        var vec3Angles = VectorConvert(transform.eulerAngles);
        result = Thing.set3DAttributes(ref vec3Position, ref vec3Velocity, ref vec3Angles);
        ERRCHECK(result);
    }
}
