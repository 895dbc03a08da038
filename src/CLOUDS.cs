/*
 * Scrolls a cloud texture and fades and scales it from the camera pull-back value. The first frame
 * in each grass_is_green state swaps in that state's material once. The green state slows the
 * scroll to 0.25 and reverses its direction. Alpha and scale follow CLOUDS.pullback, which
 * CAMERA_PULL_BACK sets from the camera size each frame.
 */
using UnityEngine;
[System.Serializable]
public class CLOUDS : MonoBehaviour {
	public Material[] materials;
    private bool once;
    private bool once2;
    private float CloudSpeed;
    private float offset;
    private float speedcontrol;
    private float result;
    private float result2;
    [System.NonSerialized]
    public static float pullback;
    public CLOUDS() {
          this.CloudSpeed = 1f;
          this.speedcontrol = 0.2f;
    }
    public virtual void LateUpdate() {
          if (!MASTER_CONTROL.grass_is_green && !this.once) {
                this.renderer.material = this.materials[0];
                this.once = true;
          }
          else {
                if (MASTER_CONTROL.grass_is_green && !this.once2) {
                      this.CloudSpeed = 0.25f;
                      this.renderer.material = this.materials[1];
                      this.once2 = true;
                }
          }
          // The offset grows by speed/10 per second, so the default speed of 1 shifts the texture
          // 0.1 per second.
          this.offset = this.offset + this.CloudSpeed*Time.deltaTime/10;
          if (!MASTER_CONTROL.grass_is_green) {
                this.renderer.material.SetTextureOffset("_MainTex", new Vector2(this.offset,0f));
          }
          else {
                if (MASTER_CONTROL.grass_is_green) {
                      this.renderer.material.SetTextureOffset("_MainTex", new Vector2(0 - this.offset,0f));
                }
          }
          // Clouds are invisible at a pull-back of 11.5 or less and reach 0.75 alpha at 13.5. For
          // example, 12.5 gives 0.375.
          this.result = Mathf.Lerp(0f,0.75f,Mathf.InverseLerp(11.5f,13.5f,CLOUDS.pullback));
          Color cloudColor = this.renderer.material.color;
          cloudColor.a = this.result;
          this.renderer.material.color = cloudColor;
          // Scale goes from 1.5 down to 1, with x kept at twice z. At 11.5, x is 3 and z is 1.5;
          // at 13.5, x is 2 and z is 1.
          this.result2 = Mathf.Lerp(1.5f,1f,Mathf.InverseLerp(11.5f,13.5f,CLOUDS.pullback));
          Vector3 scale = this.transform.localScale;
          scale.x = this.result2*2;
          this.transform.localScale = scale;
          scale = this.transform.localScale;
          scale.z = this.result2;
          this.transform.localScale = scale;
    }
    public virtual void Main() {
    }
}
