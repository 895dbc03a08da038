/*
 * Animates a two-frame idea symbol and handles its pickup. Update flips the texture offset between
 * two values every half second. A collision with the object named PLAYER reports the pickup to the
 * music and sound scripts through static fields. It then advances the shared SPEED_CONTROL counter
 * and passes it to IDEA_SYMBOL_SPAWNER, so the next spawn uses the next number. Finally it
 * destroys every object tagged with the number just collected.
 */
using System;
using UnityEngine;

[System.Serializable]
public partial class IDEA_STREET_SCRIPT : MonoBehaviour {
	/// <summary>
	/// frame starts at 1, so the first offset drawn is 0.5 * 1 = 0.5.
	/// </summary>
	public IDEA_STREET_SCRIPT() {
		framerate = 0.5f;
		frame = 1;
	}
	public static  int countcontrol = 1;
	float framerate;
	float nextframe;
	int frame;
	public GameObject ideasymbol;
	public virtual  void Update()  {
		// Traced from frame 1: offset 0.5 and frame becomes 0, then offset 0 and frame becomes -1,
		// which is parked at 2 and dropped back to 1 on the next tick. So the offset alternates
		// 0.5, 0, 0.5, with one change per 0.5 s.
		if (!(Time.time <= nextframe)) {
			if (frame == 2) {
				frame--;
			}
			if (frame <= 1 && frame > -1) {
				ideasymbol.renderer.material.SetTextureOffset("_MainTex", new Vector2(0f, 0.5f * frame));
				frame--;
				nextframe = Time.time + framerate;
				if (frame == -1) {
					frame = 2;
				}
			}
		}
	}
	public virtual  void OnCollisionEnter(Collision collision)  {
		if (collision.transform.name == "PLAYER") {
			if (gameObject.tag == "IDEA_SYMBOL1") {
				if (Application.loadedLevelName == "CYCLING_TO_SHOP") {
					FMODmusicCC.CC_STATUS = 2.5f;
				}
				else if (Application.loadedLevelName == "CYCLING_AFTER_THIEF") {
					FMODmusicBC.BC_STATUS = 2.5f;
				}
				FMODsound.idea_pitch = 0.5f;
				FMODsound.ideacollected = true;
			}
			else if (gameObject.tag == "IDEA_SYMBOL2") {
				if (Application.loadedLevelName == "CYCLING_TO_SHOP") {
					FMODmusicCC.CC_STATUS = 3.5f;
				}
				else if (Application.loadedLevelName == "CYCLING_AFTER_THIEF") {
					FMODmusicBC.BC_STATUS = 3.5f;
				}
				FMODsound.idea_pitch = 1.5f;
				FMODsound.ideacollected = true;
			}
			else if (gameObject.tag == "IDEA_SYMBOL3") {
				if (Application.loadedLevelName == "CYCLING_TO_SHOP") {
					FMODmusicCC.CC_STATUS = 4.5f;
				}
				else if (Application.loadedLevelName == "CYCLING_AFTER_THIEF") {
					FMODmusicBC.BC_STATUS = 4.5f;
				}
				FMODsound.idea_pitch = 2.5f;
				FMODsound.ideacollected = true;
			}
			else if (gameObject.tag == "IDEA_SYMBOL4") {
				if (Application.loadedLevelName == "CYCLING_TO_SHOP") {
					FMODmusicCC.CC_STATUS = 5.5f;
				}
				else if (Application.loadedLevelName == "CYCLING_AFTER_THIEF") {
					FMODmusicBC.BC_STATUS = 5.5f;
				}
				FMODsound.idea_pitch = 3.5f;
				FMODsound.ideacollected = true;
			}
			// This runs on every PLAYER collision, whatever the tag. Example: counter 1 becomes 2,
			// the spawner's textcounter becomes 2, and all objects tagged IDEA_SYMBOL1 are
			// destroyed.
			++SPEED_CONTROL.counter;
			IDEA_SYMBOL_SPAWNER.textcounter = SPEED_CONTROL.counter;
			int i = SPEED_CONTROL.counter - 1;
			string si = i.ToString();
			string n = "IDEA_SYMBOL" + si;
			// Several objects can share this tag, because the spawner clones the current number on
			// each tick until it is collected, so all of them are gathered and removed.
			GameObject[] myTag = GameObject.FindGameObjectsWithTag(n);
	
			{
				int index = 0;
				GameObject[] tagged = (myTag);
				for(; index<tagged.Length; ++index){
					GameObject ideaTag = tagged[index];
					UnityEngine.Object.Destroy(ideaTag);
				}
			}
		}
	}
	public virtual  void Main()  {
		ideasymbol.renderer.material.SetTextureOffset("_MainTex", new Vector2(0f, 0.5f * frame));
	}
}
