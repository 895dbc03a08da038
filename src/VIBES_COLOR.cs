/*
 * Drifts the material's _MAIN_COLOR toward random colors. Each segment lerps from the color read
 * at its start toward a random target while t runs from 0 to 0.25 seconds, then setvalues picks a
 * new target and restarts.
 */
using System;
using UnityEngine;

[Serializable]
public class VIBES_COLOR : MonoBehaviour
{
	Color bgColor;

	float t;

	bool once;

	Color currentColor;
	
	public virtual void Awake()
	{
		bgColor = new Color(UnityEngine.Random.value, UnityEngine.Random.value, UnityEngine.Random.value, 1);
		t = 0;
		
		
		currentColor = renderer.material.GetColor("_MAIN_COLOR");
	}

	public virtual void LateUpdate()
	{	
		if(once == false)
			bgColorShifter();
	}
	
	public virtual void bgColorShifter()
	{
		// Because t stops at 0.25, the lerp covers only about a quarter of the way before
		// retargeting; t = 0.2 gives a color 20% of the way toward bgColor.
		if(t < .25f){
			renderer.material.SetColor("_MAIN_COLOR",Color.Lerp(currentColor, bgColor, t));
			t += Time.deltaTime;
		}
		else if(t >= .25f)
			setvalues();
	}
	
	public virtual void setvalues()
	{
	bgColor = new Color(UnityEngine.Random.value, UnityEngine.Random.value, UnityEngine.Random.value, 0.8f);
	t = 0;
		
	currentColor = renderer.material.GetColor("_MAIN_COLOR");
		
	once = false;
	}

	
}
