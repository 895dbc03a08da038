/*
 * Scrolls this renderer's main texture horizontally each frame at the shared background speed read
 * from SPEED_CONTROL.
 */
using System;
using UnityEngine;

[Serializable]
public class STREET_SCROLL : MonoBehaviour
{
    public float StreetSpeed;
    public float offset;
    public float rotate;
    public float speedcontrol;

    public STREET_SCROLL()
    {
        StreetSpeed = 0.2f;
        speedcontrol = 0.2f;
    }

    public virtual void LateUpdate()
    {

        StreetSpeed = SPEED_CONTROL.BGspeed;

        // Divided by ten, so a BGspeed of 0.2 moves the offset 0.02 per second.
        offset += StreetSpeed * Time.deltaTime / 10;
        renderer.material.SetTextureOffset("_MainTex", new Vector2(offset, 0));

    }
}
