/*
 * Mirrors the static lever_up flag every LateUpdate. Up shows offset 0.5 and turns MAGIC_BEAM off;
 * down shows offset 0 and turns it on.
 */
using System;
using UnityEngine;

[System.Serializable]
public partial class JANITOR_LEVER_POS : MonoBehaviour {
	public JANITOR_LEVER_POS() {
	}
	public static  bool lever_up = true;
	public virtual  void LateUpdate()  {
		if (lever_up) {
			renderer.material.SetTextureOffset("_MainTex", new Vector2(0f, 0.5f));
			MAGIC_BEAM.beaming = false;
		}
		else if (!lever_up) {
			renderer.material.SetTextureOffset("_MainTex", new Vector2(0f, 0f));
			MAGIC_BEAM.beaming = true;
		}
	}
	public virtual  void Main()  {
	}
}
