using System.Collections;
using UnityEngine;

/// <summary>
/// Fades the "_Blend" float of this renderer's material between 0 and 1 when on is set; hasgrown
/// records which way the last fade went.
/// </summary>
[System.Serializable]
public class MATERIAL_BLEND : MonoBehaviour
{
    public bool on;
    public bool hasgrown;
    public float seconds = 3;

    /// <summary>
    /// Setting on starts one fade, the other way from the last, and on is cleared with it.
    /// </summary>
    public new void LateUpdate()
    {
        if (on == true)
        {
            if (hasgrown != true)
                StartCoroutine_Auto(grow());
            else if (hasgrown == true)
                StartCoroutine_Auto(die());
            on = false;
        }
    }

    public new IEnumerator grow()
    {
        float t = 0;
        // With seconds = 3, rate is about 0.333, so t reaches 1 after roughly three seconds of
        // frames; seconds of zero gives an infinite rate and an instant jump.
        float rate = 1 / seconds;
        while (t < 1)
        {
            t += Time.deltaTime * rate;
            float lerp = Mathf.Lerp(0, 1, t);
            renderer.material.SetFloat("_Blend", lerp);
            hasgrown = true;
            yield return null;
        }
    }

    public new IEnumerator die()
    {
        float t = 0;
        float rate = 1 / seconds;
        while (t < 1)
        {
            t += Time.deltaTime * rate;
            float lerp = Mathf.Lerp(1, 0, t);
            renderer.material.SetFloat("_Blend", lerp);
            hasgrown = false;
            yield return null;
        }
    }

    public new void Main()
    {
    }
}
