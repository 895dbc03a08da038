/*
 * Sets the shared key-location seed once from the time in milliseconds (3.2 s gives 3200); later
 * Awake calls keep that value.
 */
using System;
using UnityEngine;

[System.Serializable]
public partial class KEY_LOC_SEED_VALUE : MonoBehaviour {
	public KEY_LOC_SEED_VALUE() {
	}
	public static  int keyloc_seedval = -1;
	public virtual  void Awake()  {
		if (keyloc_seedval == -1) {
			keyloc_seedval = (int)(Time.time * 1000);
		}
	}
	public virtual  void Main()  {
	}
}
