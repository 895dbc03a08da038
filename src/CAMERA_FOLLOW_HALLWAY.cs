using System;
using UnityEngine;
/// <summary>
/// Follows only while target x is at or below 0, and then only along the hallway, horizontally. For
/// x above 0 the camera stays put.
/// </summary>
[Serializable]
public class CAMERA_FOLLOW_HALLWAY : MonoBehaviour
{
    public float dampTime;
    private Vector3 velocity;
    public Transform target;
    public Camera camcam;
    public CAMERA_FOLLOW_HALLWAY()
    {
        dampTime = 0.3f;
        velocity = Vector3.zero;
    }
    public void LateUpdate()
    {
        if (target)
        {
            if (!((target.position.x > 0)))
            {
                Vector3 pos = camcam.WorldToViewportPoint(target.position);
                // Keeps the target's viewport y, so only the x offset from the centre counts.
                Vector3 delta = target.position - camcam.ViewportToWorldPoint(new Vector3(0.5f, pos.y, pos.z));
                Vector3 destination = transform.position + delta;
                transform.position = Vector3.SmoothDamp(transform.position, destination, ref velocity, dampTime);
            }
        }
    }
}
