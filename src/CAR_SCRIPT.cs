/*
 * Plays a looping four-frame sprite animation on the car's material by stepping the texture's y
 * offset every 0.05 seconds. Frame 4 is a restart marker: the next tick drops it to 3 and draws
 * offsets 0.75, 0.5, 0.25 and 0 on successive ticks. When the frame reaches -1 it is reset to 4,
 * and the cycle repeats.
 */
using UnityEngine;
[System.Serializable]
public class CAR_SCRIPT : MonoBehaviour {
    private float framerate;
    private float nextframe;
    private int frame;
    [System.NonSerialized]
    public static int carlayer;
    public GameObject car;
    public CAR_SCRIPT() {
          this.framerate = 0.05f;
          this.frame = 4;
    }
    public virtual void Update() {
          if (Time.time <= this.nextframe) {
          }
          else {
                if (this.frame == 4) {
                      this.frame = this.frame - 1;
                }
                if (this.frame <= 3 && this.frame > -1) {
                      this.car.renderer.material.SetTextureOffset("_MainTex", new Vector2(0f,0.25f*this.frame));
                      this.frame = this.frame - 1;
                      this.nextframe = Time.time + this.framerate;
                      if (this.frame == -1) {
                            this.frame = 4;
                      }
                }
          }
    }
    public virtual void Main() {
          // Shows offset 1.0, for frame 4, before the first animation tick.
          this.car.renderer.material.SetTextureOffset("_MainTex", new Vector2(0f,0.25f*this.frame));
    }
}
