/*
 * Shows three materials in turn on this renderer, fading each one's alpha in and then out, and
 * then loads the TITLE_SCREEN level. Start sets the first material and launches Beginfade, which
 * starts the fade coroutines and waits out their lengths. The fades share the field i, and
 * Beginfade's waits keep them from running at the same time.
 */
using System;
using UnityEngine;
using System.Collections;

[Serializable]
public class LOGOS : MonoBehaviour
{
    public virtual void Start()
    {
        renderer.material = materials[0];
        StartCoroutine_Auto(Beginfade());
    }

    public virtual IEnumerator Beginfade()
    {
        // For each material: fade in over 2s, hold about 1s, fade out over 2s, then wait 0.1s more
        // before swapping the material. This indexes materials up to [2].
        yield return new WaitForSeconds(1);
        StartCoroutine_Auto(Fadein(2));
        yield return new WaitForSeconds(3);
        StartCoroutine_Auto(Fadeout(2));
        yield return new WaitForSeconds(2.1f);
        renderer.material = materials[1];
        StartCoroutine_Auto(Fadein(2));
        yield return new WaitForSeconds(3);
        StartCoroutine_Auto(Fadeout(2));
        yield return new WaitForSeconds(2.1f);
        renderer.material = materials[2];
        StartCoroutine_Auto(Fadein(2));
        yield return new WaitForSeconds(3);
        StartCoroutine_Auto(Fadeout(2));
        yield return new WaitForSeconds(2);
        Application.LoadLevel("TITLE_SCREEN");
    }

    public virtual IEnumerator Fadein(float fadetime)
    {
        i = 0;
        // With fadetime 2 the rate is 0.5 per second, so at 1/60s frames i grows about 0.0083 a
        // frame and the fade takes roughly 120 frames. Lerp clamps any overshoot of i to an alpha
        // of 1.
        var rate = 1.0f / fadetime;
        while (i < 1.0f)
        {
            i += Time.deltaTime * rate;
            dark_map = dark_map = Mathf.Lerp(0, 1, i);
            var color = renderer.material.color;
            color.a = dark_map;
            renderer.material.color = color;
            yield return null;
        }
    }

    public virtual IEnumerator Fadeout(float fadetime)
    {
        i = 1.0f;
        var rate = 1.0f / fadetime;
        // The loop runs until i drops below 0, so its last frame writes alpha 0 through the
        // clamped Lerp.
        while (i >= 0)
        {
            i -= Time.deltaTime * rate;
            dark_map = dark_map = Mathf.Lerp(0, 1, i);
            var color = renderer.material.color;
            color.a = dark_map;
            renderer.material.color = color;
            yield return null;
        }
    }

    public virtual void Main()
    {
    }

    private float dark_map;

    private float i;

    public Material[] materials;
}
