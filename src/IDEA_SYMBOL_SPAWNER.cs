/*
 * Spawns numbered idea symbols and their labels on an 8 second timer, and removes them when they
 * collide with this object. textcounter is static and is advanced only from outside, by the pickup
 * code in IDEA_STREET_SCRIPT. Each tick therefore clones the current number again until that
 * symbol is collected. Ticks after number 4 do nothing.
 */
using System;
using UnityEngine;

[System.Serializable]
public partial class IDEA_SYMBOL_SPAWNER : MonoBehaviour {
	public GameObject ideaprefab;
	public GameObject textprefab1;
	public GameObject textprefab2;
	public GameObject textprefab3;
	public GameObject textprefab4;
	Vector3 startpos;
	public GameObject parent;
	
	public IDEA_SYMBOL_SPAWNER() {
	}
	/// <summary>
	/// Shared between this spawner and the pickup script; the values 1 to 4 choose which symbol tag
	/// and which label prefab are cloned.
	/// </summary>
	public static  int textcounter = 1;
	public virtual  void Start()  {
		InvokeRepeating("spawn", 8f, 8f);
		// Reset here because a static value survives scene loads.
		textcounter = 1;
	}
	public virtual  void spawn()  {
		if (textcounter <= 4) {
			// x is fixed at 10 while y and z follow the spawner, and both clones get the same 180
			// degree turn about Y.
			startpos = new Vector3(10, transform.position.y, transform.position.z);
			GameObject clone = (GameObject)(UnityEngine.Object.Instantiate(ideaprefab, startpos, Quaternion.Euler(0f, 180f, 0f)));
			// Only the symbol is parented; the label clone stays at the scene root.
			clone.transform.parent = parent.transform;
			string ci = textcounter.ToString();
			clone.name = "idea_symbol" + ci;
			clone.tag = "IDEA_SYMBOL" + ci;
			if (textcounter == 1) {
				GameObject ideatext1 = (GameObject)(UnityEngine.Object.Instantiate(textprefab1, startpos, Quaternion.Euler(0f, 180f, 0f)));
				ideatext1.name = "FIRST_GEAR_TEXT";
				ideatext1.tag = "IDEATEXT1";
			}
			if (textcounter == 2) {
				GameObject ideatext2 = (GameObject)(UnityEngine.Object.Instantiate(textprefab2, startpos, Quaternion.Euler(0f, 180f, 0f)));
				ideatext2.name = "SECOND_GEAR_TEXT";
				ideatext2.tag = "IDEATEXT2";
			}
			if (textcounter == 3) {
				GameObject ideatext3 = (GameObject)(UnityEngine.Object.Instantiate(textprefab3, startpos, Quaternion.Euler(0f, 180f, 0f)));
				ideatext3.name = "THIRD_GEAR_TEXT";
				ideatext3.tag = "IDEATEXT3";
			}
			if (textcounter == 4) {
				GameObject ideatext4 = (GameObject)(UnityEngine.Object.Instantiate(textprefab4, startpos, Quaternion.Euler(0f, 180f, 0f)));
				ideatext4.name = "FORTH_GEAR_TEXT";
				ideatext4.tag = "IDEATEXT4";
			}
		}
	}
	/// <summary>
	/// FindWithTag returns a single match, so if several labels share a tag, one label is removed
	/// per symbol hit.
	/// </summary>
	public virtual  void OnCollisionEnter(Collision hit)  {
		if (hit.gameObject.tag == "IDEA_SYMBOL1") {
			UnityEngine.Object.Destroy(hit.gameObject);
			UnityEngine.Object.Destroy(GameObject.FindWithTag("IDEATEXT1"));
		}
		else if (hit.gameObject.tag == "IDEA_SYMBOL2") {
			UnityEngine.Object.Destroy(hit.gameObject);
			UnityEngine.Object.Destroy(GameObject.FindWithTag("IDEATEXT2"));
		}
		else if (hit.gameObject.tag == "IDEA_SYMBOL3") {
			UnityEngine.Object.Destroy(hit.gameObject);
			UnityEngine.Object.Destroy(GameObject.FindWithTag("IDEATEXT3"));
		}
		else if (hit.gameObject.tag == "IDEA_SYMBOL4") {
			UnityEngine.Object.Destroy(hit.gameObject);
			UnityEngine.Object.Destroy(GameObject.FindWithTag("IDEATEXT4"));
		}
	}
	public virtual  void Main()  {
	}
}
