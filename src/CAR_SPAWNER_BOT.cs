/*
 * Spawns cars from the left at x -30, at the spawner's y and z, and parents them under parent.
 * Main fills the bag arr1 with 1..8 and then calls CallSpawn every 0.03 seconds. Each call has
 * about a 1 in 75 chance to spawn, unless a spawn is still cooling down or the static stop_bot is
 * set. Shuffle draws the prefab without replacement, and objects tagged CAR_BOT are destroyed on
 * contact with the spawner.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityScript.Lang;
[System.Serializable]
public class CAR_SPAWNER_BOT : MonoBehaviour {
    public GameObject[] prefab;
    public string cartodestroy;
    private bool running;
    private GameObject cartoclone;
    private Vector3 startpos;
    private GameObject car;
    public GameObject parent;
    /// <summary>
    /// A bag of prefab numbers from from1 to to1. Shuffle removes one number per spawn and refills
    /// the bag when it is empty.
    /// </summary>
    public Array arr1;
    public int from1;
    public int to1;
    [System.NonSerialized]
    public static bool stop_bot;
    public CAR_SPAWNER_BOT() {
          this.arr1 = new Array();
          this.from1 = 1;
          this.to1 = 8;
    }
    public virtual void Awake() {
          // The static stop flag is cleared on each load, so a stop set in an earlier scene does
          // not carry over.
          CAR_SPAWNER_BOT.stop_bot = false;
    }
    public virtual void CallSpawn() {
          int roll;
          roll = 1 + Random.Range(0,75);
          if (roll == 10 && !this.running && !CAR_SPAWNER_BOT.stop_bot) {
                this.StartCoroutine_Auto(this.spawn());
          }
    }
    public virtual IEnumerator spawn() {
          this.running = true;
          float startX = -30;
          Vector3 spawnerPos = this.transform.position;
          this.startpos = new Vector3(startX,spawnerPos.y,spawnerPos.z);
          this.Shuffle(true);
          this.car = (GameObject)Object.Instantiate(this.cartoclone, this.startpos, Quaternion.Euler(0f,180f,0f));
          this.car.name = "car";
          this.car.transform.parent = this.parent.transform;
          // No other car can spawn for 2.75 seconds after this one.
          yield return new WaitForSeconds(2.75f);
          this.running = false;
    }
    public virtual void OnCollisionEnter(Collision hit) {
          if (hit.gameObject != null && hit.gameObject.tag == "CAR_BOT") {
                Object.Destroy(hit.gameObject);
          }
    }
    /// <summary>
    /// Picks a random remaining number n from the bag and uses prefab[n - 1]; numbers 1..8 need at
    /// least eight prefabs. Removing the number means all eight prefabs appear once before any
    /// repeats. When the bag empties, it is refilled with from1..to1. If the bag were empty on
    /// entry, Random.Range(0, 0) returns 0 and RemoveAt would fail, so Main must fill it first.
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
          // Fills the bag before the first CallSpawn, which Shuffle depends on.
          for(int value = this.from1; value <= this.to1; value++) {
                this.arr1.Push(value);
          }
          this.InvokeRepeating("CallSpawn",0f,0.03f);
    }
}
