/*
 * Drives a sprite janitor across the gallery. Public setter methods store the direction, scenario,
 * speed, frame rate, end marker and visibility. Update reads these each frame, moves the object
 * with Translate and picks a band of the sprite sheet for the direction and cart state. It also
 * sets FMODsound walking flags and MASTER_CONTROL state. When no walking case applies, the first
 * frame of the last band is held as an idle pose. speed, framerate, anidirection and
 * janitorcondition are static, so every instance shares them.
 */
using System.Collections.Generic;
using System.Collections;
using System;
using UnityEngine;

[System.Serializable]
public partial class JANITOR_MAIN_GALLERY : MonoBehaviour {
	public Material[] materials;
	float nextframe;
	int frame;
	Vector3 diagonal;
	Vector3 newdiag;
	public static  float speed = 1.5f;
	public static  float framerate = 0.1f;
	string lastmove;
	public static  string anidirection;
	string end;
	public bool isPlaying;
	public static  string janitorcondition;
	bool once;
	bool once1;
	bool once2;
	public GameObject CART;
	bool rendererON;
	
	public JANITOR_MAIN_GALLERY() {
	}
	public virtual  void Update()  {
		// janitor_exists is set here but cleared further down once end is END, so in a frame where
		// both apply, the cleared value wins.
		if (animation.isPlaying) {
			MASTER_CONTROL.janitor_exists = true;
		}
		if (rendererON) {
			renderer.enabled = true;
		}
		else if (!rendererON) {
			renderer.enabled = false;
		}
		// Without the cart the bands are 1-5 down, 5-9 right, 9-13 left and 13-17 up; WITHCART
		// uses the same layout shifted by 16. Diagonals reuse the up or down band and do not set
		// the floor value or walking-start sound.
		if (janitorcondition == "NOCART") {
			if (anidirection == "DOWN" && animation.isPlaying) {
				FMODsound.janitor_floorvalue = 0.12f;
				FMODsound.janitor_walking_start = true;
				transform.Translate(0f, 0f, speed * Time.deltaTime);
				framePlay(1, 5);
				lastmove = "down";
			}
			else if (anidirection == "DIA_DOWN_LEFT" && animation.isPlaying) {
				// Both axes get speed*deltaTime, and Sphericize then shortens the diagonal so its
				// length equals a straight step instead of about 1.41 times it.
				diagonal = new Vector3(speed * Time.deltaTime, 0f, speed * Time.deltaTime);
				newdiag = Sphericize(diagonal);
				transform.Translate(newdiag);
				framePlay(1, 5);
				lastmove = "down";
			}
			else if (anidirection == "DIA_DOWN_RIGHT" && animation.isPlaying) {
				diagonal = new Vector3(-1 * speed * Time.deltaTime, 0f, speed * Time.deltaTime);
				newdiag = Sphericize(diagonal);
				transform.Translate(newdiag);
				framePlay(1, 5);
				lastmove = "down";
			}
			else if (anidirection == "UP" && animation.isPlaying) {
				FMODsound.janitor_floorvalue = 0.12f;
				FMODsound.janitor_walking_start = true;
				transform.Translate(0f, 0f, -1 * speed * Time.deltaTime);
				framePlay(13, 17);
				lastmove = "up";
			}
			else if (anidirection == "DIA_UP_RIGHT" && animation.isPlaying) {
				diagonal = new Vector3(-1 * speed * Time.deltaTime, 0f, -1 * speed * Time.deltaTime);
				newdiag = Sphericize(diagonal);
				transform.Translate(newdiag);
				framePlay(13, 17);
				lastmove = "up";
			}
			else if (anidirection == "DIA_UP_LEFT" && animation.isPlaying) {
				diagonal = new Vector3(speed * Time.deltaTime, 0f, -1 * speed * Time.deltaTime);
				newdiag = Sphericize(diagonal);
				transform.Translate(newdiag);
				framePlay(13, 17);
				lastmove = "up";
			}
			else if (anidirection == "LEFT" && animation.isPlaying) {
				FMODsound.janitor_floorvalue = 0.12f;
				FMODsound.janitor_walking_start = true;
				transform.Translate(speed * Time.deltaTime, 0f, 0f);
				framePlay(9, 13);
				lastmove = "left";
			}
			else if (anidirection == "RIGHT" && animation.isPlaying) {
				FMODsound.janitor_floorvalue = 0.12f;
				FMODsound.janitor_walking_start = true;
				transform.Translate(-1 * speed * Time.deltaTime, 0f, 0f);
				framePlay(5, 9);
				lastmove = "right";
			}
			else if (lastmove == "down") {
				FMODsound.janitor_walking_end = true;
				frame = 1;
				// Each frame is 1/64 of the texture height counted down from the top; for example,
				// frame 13 gives 1 - 0.203125 = 0.796875.
				renderer.material.SetTextureOffset("_MainTex", new Vector2(0f, 1 - (0.015625f * frame)));
			}
			else if (lastmove == "up") {
				FMODsound.janitor_walking_end = true;
				frame = 13;
				renderer.material.SetTextureOffset("_MainTex", new Vector2(0f, 1 - (0.015625f * frame)));
			}
			else if (lastmove == "left") {
				FMODsound.janitor_walking_end = true;
				frame = 9;
				renderer.material.SetTextureOffset("_MainTex", new Vector2(0f, 1 - (0.015625f * frame)));
			}
			else if (lastmove == "right") {
				FMODsound.janitor_walking_end = true;
				frame = 5;
				renderer.material.SetTextureOffset("_MainTex", new Vector2(0f, 1 - (0.015625f * frame)));
			}
		}
		if (janitorcondition == "WITHCART") {
			if (anidirection == "DOWN" && animation.isPlaying) {
				FMODsound.janitor_floorvalue = 0.16f;
				FMODsound.janitor_walking_start = true;
				transform.Translate(0f, 0f, speed * Time.deltaTime);
				framePlay(17, 21);
				lastmove = "down";
			}
			else if (anidirection == "DIA_DOWN_LEFT" && animation.isPlaying) {
				diagonal = new Vector3(speed * Time.deltaTime, 0f, speed * Time.deltaTime);
				newdiag = Sphericize(diagonal);
				transform.Translate(newdiag);
				framePlay(17, 21);
				lastmove = "down";
			}
			else if (anidirection == "DIA_DOWN_RIGHT" && animation.isPlaying) {
				diagonal = new Vector3(-1 * speed * Time.deltaTime, 0f, speed * Time.deltaTime);
				newdiag = Sphericize(diagonal);
				transform.Translate(newdiag);
				framePlay(17, 21);
				lastmove = "down";
			}
			else if (anidirection == "UP" && animation.isPlaying) {
				FMODsound.janitor_floorvalue = 0.16f;
				FMODsound.janitor_walking_start = true;
				transform.Translate(0f, 0f, -1 * speed * Time.deltaTime);
				framePlay(29, 33);
				lastmove = "up";
			}
			else if (anidirection == "DIA_UP_RIGHT" && animation.isPlaying) {
				diagonal = new Vector3(-1 * speed * Time.deltaTime, 0f, -1 * speed * Time.deltaTime);
				newdiag = Sphericize(diagonal);
				transform.Translate(newdiag);
				framePlay(29, 33);
				lastmove = "up";
			}
			else if (anidirection == "DIA_UP_LEFT" && animation.isPlaying) {
				diagonal = new Vector3(speed * Time.deltaTime, 0f, -1 * speed * Time.deltaTime);
				newdiag = Sphericize(diagonal);
				transform.Translate(newdiag);
				framePlay(29, 33);
				lastmove = "up";
			}
			else if (anidirection == "LEFT" && animation.isPlaying) {
				FMODsound.janitor_floorvalue = 0.16f;
				FMODsound.janitor_walking_start = true;
				transform.Translate(speed * Time.deltaTime, 0f, 0f);
				framePlay(21, 25);
				lastmove = "left";
			}
			else if (anidirection == "RIGHT" && animation.isPlaying) {
				FMODsound.janitor_floorvalue = 0.16f;
				FMODsound.janitor_walking_start = true;
				transform.Translate(-1 * speed * Time.deltaTime, 0f, 0f);
				framePlay(25, 29);
				lastmove = "right";
			}
			else if (lastmove == "down") {
				FMODsound.janitor_walking_end = true;
				frame = 17;
				renderer.material.SetTextureOffset("_MainTex", new Vector2(0f, 1 - (0.015625f * frame)));
			}
			else if (lastmove == "up") {
				FMODsound.janitor_walking_end = true;
				frame = 29;
				renderer.material.SetTextureOffset("_MainTex", new Vector2(0f, 1 - (0.015625f * frame)));
			}
			else if (lastmove == "left") {
				FMODsound.janitor_walking_end = true;
				frame = 21;
				renderer.material.SetTextureOffset("_MainTex", new Vector2(0f, 1 - (0.015625f * frame)));
			}
			else if (lastmove == "right") {
				FMODsound.janitor_walking_end = true;
				frame = 25;
				renderer.material.SetTextureOffset("_MainTex", new Vector2(0f, 1 - (0.015625f * frame)));
			}
		}
		if (anidirection == "STOPPED") {
			FMODsound.janitor_walking_end = true;
		}
		if (end == "END") {
			MASTER_CONTROL.cart_in_hall = true;
			MASTER_CONTROL.janitor_exists = false;
		}
		// The first Update in the WITHCART scenario removes the object tagged CART and flags
		// cartremoved; once limits this to one time per instance.
		if (janitorcondition == "WITHCART" && !once) {
			FMODsound.janitor_walking_end = true;
			UnityEngine.Object.Destroy(GameObject.FindWithTag("CART"));
			MASTER_CONTROL.cartremoved = true;
			once = true;
		}
	}
	/// <summary>
	/// Plays frames bot to top-1 in a loop, advancing one frame each time framerate seconds have
	/// passed, so frame top itself is never drawn. A frame outside the band is snapped to bot
	/// first, which makes band switches start cleanly. Example (1,5): frames 1, 2, 3 and 4 are
	/// drawn, then frame reaches 5 and is reset to 1.
	/// </summary>
	public virtual  void framePlay(int bot, int top)  {
		if (frame < bot || frame > top) {
			frame = bot;
		}
		if (!(Time.time <= nextframe)) {
			if (frame < top) {
				renderer.material.SetTextureOffset("_MainTex", new Vector2(0f, 1 - (0.015625f * frame)));
				frame++;
			}
			if (frame >= top) {
				frame = bot;
			}
			nextframe = Time.time + framerate;
		}
	}
	/// <summary>
	/// Scales the unit direction of v by its largest absolute component, so (0.03, 0, 0.03) becomes
	/// about (0.0212, 0, 0.0212), with length 0.03. A zero vector stays zero.
	/// </summary>
	public virtual  Vector3 Sphericize(Vector3 v)  {
		float x = Mathf.Abs(v.x);
		float y = Mathf.Abs(v.y);
		float z = Mathf.Abs(v.z);
		float max = Mathf.Max(x, Mathf.Max(y, z));
		return v.normalized * max;
	}
	/// <summary>
	/// These setters only store values; Update acts on them the next time it runs.
	/// </summary>
	public virtual  void Direction(string direction)  {
		anidirection = direction;
	}
	public virtual  void JanitorCondition(string JanitorScenario)  {
		janitorcondition = JanitorScenario;
	}
	public virtual  void CartSpeed(float cartspeed)  {
		speed = cartspeed;
	}
	public virtual  void CartFrameRate(float cartframerate)  {
		framerate = cartframerate;
	}
	public virtual  void JanEnd(string janend)  {
		end = janend;
	}
	/// <summary>
	/// Only KILL acts: the footsteps stop at once and the object is destroyed one second later.
	/// </summary>
	public virtual  void janitordestroy(string janitordestroy)  {
		if (janitordestroy == "KILL") {
			FMODsound.janitor_walking_end = true;
			StartCoroutine(DestroyJanitor());
		}
	}
	/// <summary>
	/// Any value other than 1 hides the janitor; Update applies the choice to the renderer every
	/// frame.
	/// </summary>
	public virtual  void Visible(int visible)  {
		if (visible == 1) {
			rendererON = true;
		}
		else {
			rendererON = false;
		}
	}
	public virtual  IEnumerator DestroyJanitor()  {
		yield return new WaitForSeconds(1f);
		UnityEngine.Object.Destroy(gameObject);
	}
	public virtual  void Main()  {
	}
}
