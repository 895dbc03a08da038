/*
 * Once eat_cornflakes is set, runs the cornflake eating loop and ends the scene. LateUpdate starts
 * the fade timer one time, then restarts the one-second eating coroutine whenever it clears once,
 * so the loop repeats while the flag stays true. After 70 s, ambient light fades from white to
 * black over 2 s and the title screen loads.
 */
using System.Collections.Generic;
using System.Collections;
using System;
using UnityEngine;

[System.Serializable]
public partial class KITCHEN_TABLE : MonoBehaviour {
	bool once;
	bool once1;
	public static  bool eat_cornflakes;
	
	public KITCHEN_TABLE() {
	}
	static KITCHEN_TABLE() {
	}
	public virtual  void LateUpdate()  {
		if (eat_cornflakes && !once) {
			if (!once1) {
				StartCoroutine(startfade());
				once1 = true;
			}
			StartCoroutine(eatcornflakes());
			once = true;
		}
	}
	public virtual  IEnumerator eatcornflakes()  {
		renderer.material.SetTextureOffset("_MainTex", new Vector2(0f, 0.5f));
		yield return new WaitForSeconds(0.5f);
		FMODsound.eating = true;
		renderer.material.SetTextureOffset("_MainTex", new Vector2(0f, 0.25f));
		yield return new WaitForSeconds(0.5f);
		once = false;
	}
	public virtual  IEnumerator startfade()  {
		yield return new WaitForSeconds(70f);
		StartCoroutine(Fadein(Color.white, Color.black, 2f));
		yield return new WaitForSeconds(3f);
		Application.LoadLevel("TITLE_SCREEN");
	}
	public virtual  IEnumerator Fadein(Color startcol, Color endcol, float fadetime)  {
		float i = 0;
		float rate = 1 / fadetime;
		// i rises by deltaTime/fadetime each frame, so a 2 s fade finishes after about 2 s of
		// frames, and Lerp clamps the last step past 1.
		while (i < 1) {
			i += Time.deltaTime * rate;
			RenderSettings.ambientLight = Color.Lerp(startcol, endcol, i);
			yield return null;
		}
	}
	public virtual  void Main()  {
	}
}
