/*
 * Waits for the static startinstallation flag, then runs a one-shot sequence. The janitor lever
 * goes down at once. Two seconds later it fires the beam and teleport sounds, swaps the PNG object
 * group in for the other group and raises startpng.
 */
using System.Collections.Generic;
using System.Collections;
using System;
using UnityEngine;


[System.Serializable]
public partial class INSTALLATION_MASTER : MonoBehaviour {
	public static  bool startinstallation;
	public static  bool startpng;
	bool once;
	bool callonce;
	public GameObject PNG_objects;
	public GameObject NONE_PNG_objects;
	
	public INSTALLATION_MASTER() {
	}
	static INSTALLATION_MASTER() {
	}
	public virtual  void Update()  {
		// callonce keeps the coroutine from being started again while the flag stays true.
		if (startinstallation && !callonce) {
			callonce = true;
			StartCoroutine(begininstallation());
		}
	}
	public virtual  IEnumerator begininstallation()  {
		JANITOR_LEVER_POS.lever_up = false;
		yield return new WaitForSeconds(2f);
		if (!once) {
			FMODsound.beams_off = true;
			FMODsound.teleport_on = true;
			once = true;
		}
		PNG_objects.SetActive(true);
		NONE_PNG_objects.SetActive(false);
		startpng = true;
	}
	public virtual  void Main()  {
	}
}
