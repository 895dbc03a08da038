/*
 * Uses the same pattern as the bottom construction spawner. CallSpawn runs every 0.09 seconds with
 * a 1-in-150 roll, and each spawn places prefab at x 10. Spawning stops while
 * CAR_SPAWNER_TOP.stop_top is set. A 5-second cooldown follows each spawn, and objects tagged
 * CONS_DOWN are destroyed on contact.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
[System.Serializable]
public class CONS_TOP_SPAWNER : MonoBehaviour {
    public GameObject prefab;
    private bool running;
    private GameObject cartoclone;
    private Vector3 startpos;
    private GameObject car;
    [System.NonSerialized]
    public static bool stop_top;
    public CONS_TOP_SPAWNER() {
    }
    public virtual void Awake() {
          // Only this class's static flag is reset here; the spawn gate reads
          // CAR_SPAWNER_TOP.stop_top.
          CONS_TOP_SPAWNER.stop_top = false;
    }
    public virtual void CallSpawn() {
          int roll;
          roll = 1 + Random.Range(0,150);
          if (roll == 10 && !this.running && !CAR_SPAWNER_TOP.stop_top) {
                this.StartCoroutine_Auto(this.spawn());
          }
    }
    public virtual IEnumerator spawn() {
          this.running = true;
          float startX = 10;
          Vector3 spawnerPos = this.transform.position;
          this.startpos = new Vector3(startX,spawnerPos.y,spawnerPos.z);
          this.car = (GameObject)Object.Instantiate(this.prefab, this.startpos, Quaternion.Euler(0f,180f,0f));
          // The running flag blocks another spawn for 5 seconds.
          yield return new WaitForSeconds(5);
          this.running = false;
    }
    public virtual void OnCollisionEnter(Collision hit) {
          if (hit.gameObject != null && hit.gameObject.tag == "CONS_DOWN") {
                Object.Destroy(hit.gameObject);
          }
    }
    public virtual void Main() {
          this.InvokeRepeating("CallSpawn",0f,0.09f);
    }
}
