/*
 * Places the trigger box around the keys and reports whether something is inside it. Start picks
 * one of ten box positions and sizes from UnityEngine.Random, seeded with
 * KEY_LOC_SEED_VALUE.keyloc_seedval, so the same seed gives the same choice. When player_select is
 * BANANA, the box keeps its editor settings. The trigger callbacks set the static keys_in_range
 * flag for any collider, without checking which object entered.
 */
using System;
using UnityEngine;

[System.Serializable]
public partial class KEYS_IN_RANGE : MonoBehaviour {
	public static  bool keys_in_range;
	public BoxCollider box_collider;
	int randomnum;
	
	public KEYS_IN_RANGE() {
	}
	public virtual  void Start()  {
		box_collider = (BoxCollider)gameObject.GetComponent(typeof(BoxCollider));
		if (MASTER_CONTROL.player_select != "BANANA") {
			// Seeding just before Range makes randomnum the first draw for that seed, so every
			// reload in the same session picks the same spot. It also restarts the global random
			// sequence for later callers.
			UnityEngine.Random.seed = KEY_LOC_SEED_VALUE.keyloc_seedval;
			// Integer Range excludes 10, giving 0 to 9. Cases 7 and 8 set the same box, so that
			// spot comes up two times in ten.
			randomnum = UnityEngine.Random.Range(0, 10);
			if (randomnum == 0) {
				box_collider.center = new Vector3(-2f, 1f, -1.9f);
				box_collider.size = new Vector3(1.5f, 1f, 0.75f);
			}
			else if (randomnum == 1) {
				box_collider.center = new Vector3(-2f, 1f, -0.85f);
				box_collider.size = new Vector3(1.2f, 1f, 0.5f);
			}
			else if (randomnum == 2) {
				box_collider.center = new Vector3(-2f, 1f, -0.05f);
				box_collider.size = new Vector3(2.25f, 1f, 1f);
			}
			else if (randomnum == 3) {
				box_collider.center = new Vector3(-3.5f, 1f, 2f);
				box_collider.size = new Vector3(1.25f, 1f, 1.4f);
			}
			else if (randomnum == 4) {
				box_collider.center = new Vector3(-2f, 1f, 2.25f);
				box_collider.size = new Vector3(1.2f, 1f, 0.5f);
			}
			else if (randomnum == 5) {
				box_collider.center = new Vector3(-0.5f, 1f, 2.35f);
				box_collider.size = new Vector3(1.2f, 1f, 0.5f);
			}
			else if (randomnum == 6) {
				box_collider.center = new Vector3(0.75f, 1f, 2.4f);
				box_collider.size = new Vector3(0.65f, 1f, 0.4f);
			}
			else if (randomnum == 7) {
				box_collider.center = new Vector3(2f, 1f, 2.4f);
				box_collider.size = new Vector3(1.7f, 1f, 0.75f);
			}
			else if (randomnum == 8) {
				box_collider.center = new Vector3(2f, 1f, 2.4f);
				box_collider.size = new Vector3(1.7f, 1f, 0.75f);
			}
			else if (randomnum == 9) {
				box_collider.center = new Vector3(3.25f, 1f, 0.3f);
				box_collider.size = new Vector3(1.75f, 1f, 1.25f);
			}
		}
	}
	public virtual  void OnTriggerEnter(Collider col)  {
		keys_in_range = true;
	}
	public virtual  void OnTriggerExit(Collider col)  {
		keys_in_range = false;
	}
	public virtual  void Main()  {
	}
}
