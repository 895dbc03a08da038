/*
 * Sets the orthographic size of the cameras from how far the player is from a goal transform, and
 * drives wind and footstep audio and the cloud effect from that size. Start places the goal midway
 * between entrance_pos and magicgrave_pos_cam, shifted 8 units on x, and derives the distance band
 * in which zooming happens. Each LateUpdate moves the goal's z to the player's z, measures the
 * distance, and maps it to CAMposvalue between 3.68 and 13.5. That value feeds the FMODsound
 * statics, targetScript.volume and CLOUDS.pullback. magicgrave_pos_cam must be set before Start
 * runs.
 */
using UnityEngine;
[System.Serializable]
public class CAMERA_PULL_BACK : MonoBehaviour {
    [System.NonSerialized]
    public static Vector3 magicgrave_pos_cam;
    private Vector3 entrance_pos;
    public Camera[] cameras;
    public Transform playerpos;
    private float CAMdistance;
    private float CAMpol;
    private float CAMmapin;
    private float CAMrangeend;
    private float CAMrangebegin;
    private float CAMfrom2;
    private float CAMto2;
    private float CAMfrom3;
    private float CAMto3;
    private float CAMposvalue;
    public float CAMdist;
    private float maindistance;
    private Vector3 camera_pos;
    public Transform CAMgoalpos;
    private float wind_map;
    public FMODsound targetScript;
    private float footsteps_map;
    private bool wind_once;
    private bool wind_end_once;
    public CAMERA_PULL_BACK() {
          this.entrance_pos = new Vector3(-5f,0f,0f);
          this.CAMrangeend = 4f;
          this.CAMrangebegin = 15f;
          this.CAMfrom2 = 13.5f;
          this.CAMto2 = 3.68f;
          this.wind_end_once = true;
    }
    public virtual void Start() {
          this.maindistance = Vector3.Distance(this.entrance_pos, CAMERA_PULL_BACK.magicgrave_pos_cam);
          this.camera_pos = Vector3.Lerp(this.entrance_pos, CAMERA_PULL_BACK.magicgrave_pos_cam, 0.5f);
          float rangeEnd;
          float rangeBegin;
          Vector3 goalPos = this.CAMgoalpos.transform.position;
          goalPos.x = this.camera_pos.x + 8f;
          this.CAMgoalpos.transform.position = goalPos;
          goalPos = this.CAMgoalpos.transform.position;
          goalPos.z = this.camera_pos.z;
          this.CAMgoalpos.transform.position = goalPos;
          rangeEnd = 4f;
          // The interpolation band runs from 4 units up to half the entrance-to-grave distance
          // minus 5. For example, a maindistance of 30 gives rangeBegin 10 and CAMto3 6.
          rangeBegin = this.maindistance/2 - 5;
          this.CAMrangeend = rangeEnd;
          this.CAMrangebegin = rangeBegin;
          // CAMfrom3 is never assigned, so it stays 0 and CAMmapin is measured against a 0..CAMto3
          // span.
          this.CAMto3 = this.CAMrangebegin - this.CAMrangeend;
    }
    public virtual void LateUpdate() {
          int index;
          Vector3 goalPos = this.CAMgoalpos.transform.position;
          goalPos.z = this.playerpos.transform.position.z;
          this.CAMgoalpos.transform.position = goalPos;
          this.CAMdist = Vector3.Distance(this.CAMgoalpos.position, this.playerpos.position);
          this.CAMdistance = this.CAMdist;
          // Beyond rangebegin the size is CAMto2, which is 3.68. Inside the band it falls linearly
          // from 13.5 near 4 units down to 3.68 at rangebegin. At exactly rangebegin or exactly
          // rangeend, neither inner branch runs, so CAMposvalue keeps last frame's value.
          if (this.CAMdist <= this.CAMrangebegin) {
                if (this.CAMdist < this.CAMrangebegin && this.CAMdist > this.CAMrangeend) {
                      this.CAMmapin = this.CAMdist - this.CAMrangeend;
                      // Linear remap of CAMmapin from 0..CAMto3 onto 13.5..3.68. With CAMto3 6 and
                      // CAMdist 7, CAMmapin is 3, which gives 3/6 * (3.68 - 13.5) + 13.5 = 8.59.
                      this.CAMpol = (this.CAMmapin - this.CAMfrom3)/(this.CAMto3 - this.CAMfrom3) * (this.CAMto2 - this.CAMfrom2) + this.CAMfrom2;
                      this.CAMposvalue = this.CAMpol;
                }
                else {
                      if (this.CAMdist < this.CAMrangeend) {
                            this.CAMposvalue = this.CAMfrom2;
                      }
                }
          }
          else {
                this.CAMposvalue = this.CAMto2;
          }
          if (!MASTER_CONTROL.grass_is_green) {
                // Wind rises from 0 at size 3.68 to 1 at size 13.5. When grass_is_green is set, it
                // is capped at 0.3 instead.
                this.wind_map = Mathf.Lerp(0f,1f,Mathf.InverseLerp(this.CAMto2,this.CAMfrom2,this.CAMposvalue));
          }
          else {
                if (MASTER_CONTROL.grass_is_green) {
                      this.wind_map = Mathf.Lerp(0f,0.3f,Mathf.InverseLerp(this.CAMto2,this.CAMfrom2,this.CAMposvalue));
                }
          }
          // The wind_once and wind_end_once pair makes wind_on and wind_off fire once per
          // transition, not every frame. wind_end_once starts true, so no wind_off is sent before
          // wind has first been on.
          if (this.wind_map <= 0) {
                if (!this.wind_end_once) {
                      FMODsound.wind_off = true;
                      this.wind_end_once = true;
                      this.wind_once = false;
                }
                FMODsound.wind_strength = 0;
          }
          else {
                if (!this.wind_once) {
                      FMODsound.wind_on = true;
                      this.wind_once = true;
                      this.wind_end_once = false;
                }
                FMODsound.wind_strength = this.wind_map;
          }
          // Footstep volume is 0.5 at size 3.68 and falls to 0 once the size reaches 12.
          this.footsteps_map = Mathf.Lerp(0.5f,0f,Mathf.InverseLerp(this.CAMto2,12f,this.CAMposvalue));
          this.targetScript.volume = this.footsteps_map;
          // Exactly seven cameras are resized, so the cameras array needs at least seven entries.
          for(index = 0; index < 7; index++) {
                this.cameras[index].orthographicSize = this.CAMposvalue;
                CLOUDS.pullback = this.CAMposvalue;
          }
    }
    public virtual void Main() {
    }
}
