/*
 * Fades the material's alpha from startPos to endPos over time seconds, lerping once per frame;
 * with time 0.2 the rate is 5, so the fade takes about 0.2 seconds.
 */
using System;
using UnityEngine;
using System.Collections;

[Serializable]
public class ALPHA_FADE : MonoBehaviour
{

	public Material yep;
	public float startPos;
	public float endPos;
	float time;

	public ALPHA_FADE()
	{
		startPos = 1;
		time = 0.2f;
	}


	public virtual IEnumerator AlphaFade ()
	{
		print ("yeah0");
		float i =0;
		float rate = 1/time;
		while (i < 1)
		{
			i += Time.deltaTime * rate;
			Color faded = yep.color;
			faded.a = Mathf.Lerp(startPos, endPos, i);
			yep.color = faded;

			yield return null;
		}


	}

	public void Main() {
	}
}
