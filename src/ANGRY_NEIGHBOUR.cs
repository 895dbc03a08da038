/*
 * Moves and animates a sprite character from a static direction string. Each Update translates it
 * at speed in that direction while its animation plays and steps a sprite-sheet offset through the
 * matching frame range. When no branch runs, it holds the still frame of the last direction.
 * PrintString and AngryDoor only store their argument in static strings that Update polls, so all
 * instances share them. A "YES" or "NO" door value sets its CIRCUIT_DOOR flag once, and "YES" also
 * starts PowerON, which raises two sound flags after timed waits.
 */
using System;
using UnityEngine;
using System.Collections;

[Serializable]
public class ANGRY_NEIGHBOUR : MonoBehaviour
{

	public Material[] materials;
	float framerate;
	float nextframe;
	int frame;

	Vector3 diagonal;
	Vector3 newdiag;

	string lastmove;
	static public string anidirection;
	public static float speed = 1.5f;
	static public string circuit_angry_open;


	
	bool isPlaying;

	bool once;
	bool once1;

	public ANGRY_NEIGHBOUR()
	{
		framerate = 0.05f;
	}

	public virtual void Awake ()
	{
		// Clears the static door string and both door flags so that a value set before this object
		// woke does not fire the door.
		once = false;
		once1 = false;
		circuit_angry_open = string.Empty;
		CIRCUIT_DOOR.angry_open = false;
		CIRCUIT_DOOR.angry_close = false;
	}

	public virtual void Update ()
	{
		if (circuit_angry_open == "YES" && !(once))
		{
			CIRCUIT_DOOR.angry_open = true;
			StartCoroutine (PowerON ());
			once = true;

			
		}
		if (circuit_angry_open == "NO" && !(once1))
		{
			CIRCUIT_DOOR.angry_close = true;
			once1 = true;
		}

		// Offsets move down the sheet by 0.015625 per frame index, so frame 1 gives y 0.984375.
		// Down draws frames 1–4, right 5–8, left 9–12 and up 13–16.
		if (anidirection == "DOWN" && animation.isPlaying) {
			FMODsound.angry_walking = true;
			transform.Translate (0, 0, speed * Time.deltaTime);
			
			framePlay (1, 5);
			lastmove = "down";
		}
		else if (anidirection == "DIA_DOWN_LEFT" && animation.isPlaying) {
			
			// Diagonal steps go through Sphericize so that they cover the same distance per frame
			// as a straight step.
			diagonal = new Vector3 (speed * Time.deltaTime, 0, speed * Time.deltaTime);
			newdiag = Sphericize (diagonal);
			transform.Translate (newdiag);
			
			framePlay (1, 5);
			lastmove = "down";
		}
		else if (anidirection == "DIA_DOWN_RIGHT" && animation.isPlaying) {
			diagonal = new Vector3 (-1 * speed * Time.deltaTime, 0, speed * Time.deltaTime);
			newdiag = Sphericize (diagonal);
			transform.Translate (newdiag);
			
			
			framePlay (1, 5);
			lastmove = "down";
		}
		
		else if (anidirection == "UP" && animation.isPlaying) {
			FMODsound.angry_walking = true;
			transform.Translate (0, 0, -1 * speed * Time.deltaTime);
			
			framePlay (13, 17);
			lastmove = "up";
		}
		else if (anidirection == "DIA_UP_RIGHT" && animation.isPlaying) {
			diagonal = new Vector3 (speed * Time.deltaTime, 0, -1 * speed * Time.deltaTime);
			newdiag = Sphericize (diagonal);
			transform.Translate (newdiag);
			
			
			framePlay (13, 17);
			lastmove = "up";
		}
		else if (anidirection == "DIA_UP_LEFT" && animation.isPlaying) {
			diagonal = new Vector3 (-1 * speed * Time.deltaTime, 0, -1 * speed * Time.deltaTime);
			newdiag = Sphericize (diagonal);
			transform.Translate (newdiag);
			
			framePlay (13, 17);
			lastmove = "up";
		}
		else if (anidirection == "LEFT" && animation.isPlaying) {
			FMODsound.angry_walking = true;
			transform.Translate (speed * Time.deltaTime, 0, 0);
			
			framePlay (9, 13);
			lastmove = "left";
		}
		else if (anidirection == "RIGHT" && animation.isPlaying) {
			FMODsound.angry_walking = true;
			transform.Translate (-1 * speed * Time.deltaTime, 0, 0);
			
			framePlay (5, 9);
			lastmove = "right";
		}

		else if (anidirection == "PUNCH" && animation.isPlaying) {
			FMODsound.fmodpunch = true;
			framePlay (17, 18);
			lastmove = "left";
		}

		
		
		else if (lastmove == "down") {
			
			// Reached only when no direction branch ran. It stops the walking sound and shows the
			// first frame of the last range.
			FMODsound.angry_walking = false;
			frame = 1;
			renderer.material.SetTextureOffset ("_MainTex", new Vector2 (0, 1 - 0.015625f * frame));
		}
		else if (lastmove == "up") {
			FMODsound.angry_walking = false;
			frame = 13;
			renderer.material.SetTextureOffset ("_MainTex", new Vector2 (0, 1 - 0.015625f * frame));
		}
		else if (lastmove == "left") {
			FMODsound.angry_walking = false;
			frame = 9;
			renderer.material.SetTextureOffset ("_MainTex", new Vector2 (0, 1 - 0.015625f * frame));
		}
		else if (lastmove == "right") {
			FMODsound.angry_walking = false;
			frame = 5;
			renderer.material.SetTextureOffset ("_MainTex", new Vector2 (0, 1 - 0.015625f * frame));
		}
	}
	
	public virtual void framePlay (int bot, int top)
	{
		
		// An index left over from another direction is pulled back to the start of this range.
		if (frame < bot || frame > top) {
			frame = bot;

		}
		// Advances at most once per 0.05 seconds. The frame equal to top is never drawn, because
		// reaching it wraps to bot. For example, (1, 5) shows 1, 2, 3, 4, 1, and (17, 18) shows
		// only 17.
		if (Time.time > nextframe) {
			if (frame < top) {
				renderer.material.SetTextureOffset ("_MainTex", new Vector2 (0, 1 - 0.015625f * frame));
				frame++;
				
			}
			
			if (frame >= top) {
				frame = bot;
			}
			
			
			nextframe = Time.time + framerate;
		}
	}
	public virtual Vector3 Sphericize (Vector3 v)
	{
		float absx = Mathf.Abs (v.x);
		float absy = Mathf.Abs (v.y);
		float absz = Mathf.Abs (v.z);
		// Scales the unit direction by the largest absolute component, so (0.03, 0, 0.03) becomes
		// about (0.0212, 0, 0.0212). Its length is 0.03 instead of 0.0424.
		float m = Mathf.Max (absx, Mathf.Max (absy, absz));
		return v.normalized * m;
		
	}
	public virtual void PrintString (string direction)
	{
		anidirection = direction; 
	}
	public virtual void AngryDoor (string angry_doory)
	{
		circuit_angry_open = angry_doory;
	}
	public virtual IEnumerator PowerON ()
	{
		yield return new WaitForSeconds (1);
		FMODsound.circuit_switch = true;
		yield return new WaitForSeconds (0.25f);
		FMODsound_football.footballon = true;
	}

	public void Main() {
	}
}
