/*
 * Spawns cars from the right at x 30, parented under parent. It uses the same bag-based prefab
 * choice and the same 1-in-75 roll every 0.03 seconds, gated by running and the static stop_top.
 * In the CYCLING_AFTER_THIEF scene, one spawn is replaced by a piano at a fixed position. Objects
 * tagged CAR_TOP or PIANO are destroyed when they hit the spawner.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityScript.Lang;
[System.Serializable]
public class CAR_SPAWNER_TOP : MonoBehaviour {
    public GameObject[] prefab;
    public GameObject piano_prefab;
    public string cartodestroy;
    private bool running;
    private GameObject cartoclone;
    private Vector3 startpos;
    private GameObject car;
    public GameObject parent;
    public Array arr1;
    public int from1;
    public int to1;
    /// <summary>
    /// Counts spawns in the CYCLING_AFTER_THIEF scene, to decide which one becomes the piano.
    /// </summary>
    private int counter;
    public int pianorandomn;
    [System.NonSerialized]
    public static bool stop_top;
    public CAR_SPAWNER_TOP() {
          this.arr1 = new Array();
          this.from1 = 1;
          this.to1 = 8;
    }
    public virtual void Awake() {
          // The piano replaces spawn number 2, 3, 4 or 5, because the upper bound 6 is excluded.
          this.pianorandomn = Random.Range(2,6);
          CAR_SPAWNER_TOP.stop_top = false;
    }
    public virtual void CallSpawn() {
          int roll;
          roll = 1 + Random.Range(0,75);
          if (roll == 10 && !this.running && !CAR_SPAWNER_TOP.stop_top) {
                this.StartCoroutine_Auto(this.spawn());
          }
    }
    public virtual IEnumerator spawn() {
          this.running = true;
          float startX = 30;
          Vector3 spawnerPos = this.transform.position;
          this.startpos = new Vector3(startX,spawnerPos.y,spawnerPos.z);
          // The counter stops rising past pianorandomn + 2, so it passes pianorandomn only once
          // and the piano appears once per load. For example, with pianorandomn 3, spawns 1 and 2
          // are cars, spawn 3 is the piano, and the counter then halts at 5.
          if (this.counter <= this.pianorandomn + 1 && Application.loadedLevelName == "CYCLING_AFTER_THIEF") {
                this.counter = this.counter + 1;
          }
          if (this.counter == this.pianorandomn && Application.loadedLevelName == "CYCLING_AFTER_THIEF") {
                // The piano uses a fixed world position, not startpos, and does not draw from the
                // bag.
                this.car = (GameObject)Object.Instantiate(this.piano_prefab, new Vector3(0f,1f,-0.25f), Quaternion.Euler(0f,180f,0f));
          }
          else {
                this.Shuffle(true);
                this.car = (GameObject)Object.Instantiate(this.cartoclone, this.startpos, Quaternion.Euler(0f,180f,0f));
          }
          this.car.name = "car";
          this.car.transform.parent = this.parent.transform;
          // The cooldown here is 1.5 seconds, shorter than the 2.75 seconds used by the bottom
          // spawner.
          yield return new WaitForSeconds(1.5f);
          this.running = false;
    }
    public virtual void OnCollisionEnter(Collision hit) {
          if (hit.gameObject != null && hit.gameObject.tag == "CAR_TOP" || hit.gameObject.tag == "PIANO") {
                Object.Destroy(hit.gameObject);
          }
    }
    /// <summary>
    /// Same draw-without-replacement logic as the bottom spawner: number n selects prefab[n - 1],
    /// and the bag is refilled from from1..to1 once empty.
    /// </summary>
    public virtual void Shuffle(bool once) {
          if (once) {
                int pick = Random.Range(0,this.arr1.length);
                if (object.Equals(this.arr1[pick], 1)) {
                      this.cartoclone = this.prefab[0];
                }
                if (object.Equals(this.arr1[pick], 2)) {
                      this.cartoclone = this.prefab[1];
                }
                if (object.Equals(this.arr1[pick], 3)) {
                      this.cartoclone = this.prefab[2];
                }
                if (object.Equals(this.arr1[pick], 4)) {
                      this.cartoclone = this.prefab[3];
                }
                if (object.Equals(this.arr1[pick], 5)) {
                      this.cartoclone = this.prefab[4];
                }
                if (object.Equals(this.arr1[pick], 6)) {
                      this.cartoclone = this.prefab[5];
                }
                if (object.Equals(this.arr1[pick], 7)) {
                      this.cartoclone = this.prefab[6];
                }
                if (object.Equals(this.arr1[pick], 8)) {
                      this.cartoclone = this.prefab[7];
                }
                this.arr1.RemoveAt(pick);
                int remaining = this.arr1.length;
                if (remaining == 0) {
                      once = false;
                      for(int value = this.from1; value <= this.to1; value++) {
                            this.arr1.Push(value);
                      }
                }
          }
    }
    public virtual void Main() {
          // The bag must be filled before CallSpawn starts, or Shuffle would index an empty array.
          for(int value = this.from1; value <= this.to1; value++) {
                this.arr1.Push(value);
          }
          this.InvokeRepeating("CallSpawn",0f,0.03f);
    }
}
