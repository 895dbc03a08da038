/*
 * On Start, fades ambient light from black to white over two seconds, advancing the blend by
 * deltaTime/2 each frame; Color.Lerp clamps any overshoot past 1.
 */
using System;
using UnityEngine;
using System.Collections;

[Serializable]
public class FADE_LEVEL_IN : MonoBehaviour
{
	public virtual void Start()
	{
	    var result  = Fadein(2f);
		StartCoroutine(result);
	}

	public virtual IEnumerator Fadein(float fadetime)
	{
		float i = 0;
		float rate = 1 / fadetime;
		
		while(i < 1 )
		{
			i += Time.deltaTime * rate;
			
			RenderSettings.ambientLight = Color.Lerp(Color.black, Color.white, i);
			
			yield return null;
		}
		yield break;
		
	}

	public virtual void Main()
	{

	}
}
