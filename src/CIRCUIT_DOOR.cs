/*
 * Animates a door sprite between open and closed through texture offsets. Other scripts coordinate
 * it through shared static flags. Entering the trigger as PLAYER while not on the bike opens the
 * door, and leaving closes it. The angry_open and angry_close flags can request the same motions
 * from elsewhere. circuidoorlocked turns into locked after a close finishes, and locked then
 * blocks further closes and angry opens.
 */
using UnityEngine;
[System.Serializable]
public class CIRCUIT_DOOR : MonoBehaviour {
    private float framerate;
    private float nextframe;
    private int frame;
    public GameObject door;
    private bool open;
    [System.NonSerialized]
    public static bool circuidoorclose;
    [System.NonSerialized]
    public static bool circuitopen;
    [System.NonSerialized]
    public static bool circuidoorlocked;
    [System.NonSerialized]
    public static bool locked;
    [System.NonSerialized]
    public static bool angry_open;
    [System.NonSerialized]
    public static bool angry_close;
    public CIRCUIT_DOOR() {
          this.framerate = 0.025f;
          // Frame 2 draws offset 0.5, the closed image, which Main shows at start.
          this.frame = 2;
    }
    static CIRCUIT_DOOR() {
    }
    public virtual void LateUpdate() {
          // A close runs while a close is requested and the door is not locked. Offsets go 0,
          // 0.25, 0.5 from frame 0 up to 3, one step per 0.025 seconds.
          if (CIRCUIT_DOOR.circuidoorclose && !CIRCUIT_DOOR.locked || CIRCUIT_DOOR.angry_close && !CIRCUIT_DOOR.locked) {
                if (Time.time <= this.nextframe) {
                }
                else {
                      if (this.frame == -1) {
                            this.frame = this.frame + 1;
                      }
                      if (this.frame < 3) {
                            this.door.renderer.material.SetTextureOffset("_MainTex", new Vector2(0f,0.25f*this.frame));
                            this.frame = this.frame + 1;
                            this.nextframe = Time.time + this.framerate;
                            // At frame 3 the close is finished: both close requests clear, and a
                            // pending circuidoorlocked becomes locked.
                            if (this.frame == 3) {
                                  CIRCUIT_DOOR.angry_close = false;
                                  CIRCUIT_DOOR.circuidoorclose = false;
                                  if (CIRCUIT_DOOR.circuidoorlocked) {
                                        CIRCUIT_DOOR.locked = true;
                                  }
                            }
                      }
                }
          }
          // An open runs when either the player opened it and circuidoorlocked is clear, or
          // angry_open is set and locked is clear. Both animations share nextframe, so they never
          // step faster than the frame rate.
          if ((!this.open || CIRCUIT_DOOR.circuidoorlocked) && (!CIRCUIT_DOOR.angry_open || CIRCUIT_DOOR.locked)) {
          }
          else {
                if (Time.time <= this.nextframe) {
                }
                else {
                      if (this.frame == 3) {
                            this.frame = this.frame - 1;
                      }
                      // An open steps back through offsets 0.5, 0.25, 0. Reaching -1 marks it open
                      // and clears both open requests.
                      if (this.frame <= 2 && this.frame > -1) {
                            this.door.renderer.material.SetTextureOffset("_MainTex", new Vector2(0f,0.25f*this.frame));
                            this.frame = this.frame - 1;
                            this.nextframe = Time.time + this.framerate;
                            if (this.frame == -1) {
                                  CIRCUIT_DOOR.angry_open = false;
                                  this.open = false;
                            }
                      }
                }
          }
    }
    public virtual void OnTriggerEnter(Collider col) {
          string colliderName = col.transform.name;
          // The match is on the object name PLAYER, not on a tag, and riding the bike keeps the
          // door shut.
          if (colliderName == "PLAYER" && !MASTER_CONTROL.onbike) {
                this.open = true;
                CIRCUIT_DOOR.circuidoorclose = false;
                CIRCUIT_DOOR.circuitopen = true;
          }
    }
    public virtual void OnTriggerExit(Collider col) {
          string colliderName = col.transform.name;
          // circuitopen ensures a close is only requested after a matching open from this trigger.
          if (colliderName == "PLAYER" && CIRCUIT_DOOR.circuitopen) {
                this.open = false;
                CIRCUIT_DOOR.circuidoorclose = true;
                CIRCUIT_DOOR.circuitopen = false;
          }
    }
    public virtual void Main() {
          this.door.renderer.material.SetTextureOffset("_MainTex", new Vector2(0f,0.25f*this.frame));
    }
}
