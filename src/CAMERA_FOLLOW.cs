/*
 * Moves the camera toward the target each LateUpdate with Vector3.SmoothDamp, sharing one velocity
 * between two complementary cases. At target x of 0 or more it centres the target in the viewport.
 * Below 0 it corrects only the vertical viewport offset and pins the camera's x at 0.
 */
using System;
using UnityEngine;
[Serializable]
public class CAMERA_FOLLOW : MonoBehaviour
{
    public float dampTime;
    private Vector3 velocity;
    public Transform target;
    public Camera camcam;
    public CAMERA_FOLLOW()
    {
        dampTime = 0.3f;
        velocity = Vector3.zero;
    }
    public void LateUpdate()
    {
        if (target)
        {
            if (!((target.position.x < 0)))
            {
                Vector3 pos = camcam.WorldToViewportPoint(target.position);
                Vector3 delta = target.position - camcam.ViewportToWorldPoint(new Vector3(0.5f, 0.5f, pos.z));
                Vector3 destination = transform.position + delta;
                transform.position = Vector3.SmoothDamp(transform.position, destination, ref velocity, dampTime);
            }


            if (!((target.position.x >= 0)))
            {
                Vector3 pos1 = camcam.WorldToViewportPoint(target.position);
                // Using the target's own viewport x makes the horizontal part of the offset zero,
                // so only the vertical error remains.
                Vector3 delta1 = target.position - camcam.ViewportToWorldPoint(new Vector3(pos1.x, 0.5f, pos1.z));
                Vector3 destination1 = transform.position + delta1;
                destination1.x = 0;
                transform.position = Vector3.SmoothDamp(transform.position, destination1, ref velocity, dampTime);
            }
        }
    }
}
