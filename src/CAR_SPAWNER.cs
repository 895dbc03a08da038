/*
 * Main calls CallSpawn every 0.03 seconds. Each call rolls 1..75, so roughly 1 in 75 calls spawns
 * a copy of prefab at the spawner, turned 180 degrees about y. The running flag blocks another
 * spawn for 0.5 seconds. Objects tagged CAR_BOT are destroyed when they collide with the spawner.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
[System.Serializable]
public class CAR_SPAWNER : MonoBehaviour {
    public GameObject prefab;
    public string cartodestroy;
    private bool running;
    public CAR_SPAWNER() {
    }
    public virtual void CallSpawn() {
          int roll;
          // Random.Range with ints excludes the upper bound, so the roll is 1..75.
          roll = 1 + Random.Range(0,75);
          print(roll);
          if (roll == 10 && !this.running) {
                this.StartCoroutine_Auto(this.spawn());
          }
    }
    public virtual IEnumerator spawn() {
          this.running = true;
          GameObject car;
          car = (GameObject)Object.Instantiate(this.prefab, this.transform.position, Quaternion.Euler(0f,180f,0f));
          car.name = "CAR_BOT";
          yield return new WaitForSeconds(0.5f);
          this.running = false;
    }
    public virtual void OnCollisionEnter(Collision hit) {
          if (hit.gameObject.tag == "CAR_BOT") {
                Object.Destroy(hit.gameObject);
          }
    }
    public virtual void Main() {
          this.InvokeRepeating("CallSpawn",0f,0.03f);
    }
}
