/*
 * Moves a dot at random across the x-z plane, bouncing off tagged walls, then shrinks and destroys
 * it when the shared dotshrink flag is set. Awake clears that static flag. FixedUpdate reacts to
 * it once, playing the end sound, clearing the player's warp flag, disabling the collider and
 * starting the shrink.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class DOT_OF_DEATH : MonoBehaviour
{
	private float tChange;


	private float randomX;


	private float randomZ;


	private int moveSpeed= 1;


	[NonSerialized]
	public static bool dotshrink= false;


	private bool once;


	static DOT_OF_DEATH()
	{
	}


	public virtual void Awake()
	{
		// The flag is static and keeps its value across scene loads, so each new dot starts it
		// cleared.
		DOT_OF_DEATH.dotshrink = false;
	}


	public virtual void FixedUpdate()
	{
		if (DOT_OF_DEATH.dotshrink && !once)
		{
			FMODsound.dot_end = true;
			PLAYER_SCRIPT.warp = false;
			StartCoroutine(dotshrinky(0.1f, 0f, 2f));
			collider.enabled = false;
			once = true;
		}
		// Mathf.Lerp clamps its factor, so the shrink ends on exactly 0 and this test then
		// destroys the dot.
		if (transform.localScale.x == 0f)
		{
			if (transform.localScale.z == 0f)
			{
				Destroy(gameObject, 0f);
			}
		}
		// Picks a new speed in [-2, 2] on each axis every 0.5 to 1.5 s. Translate moves in local
		// space, and Time.deltaTime inside FixedUpdate is the fixed step.
		if (Time.time >= tChange)
		{
			randomX = UnityEngine.Random.Range(-2f, 2f);
			randomZ = UnityEngine.Random.Range(-2f, 2f);
			tChange = Time.time + UnityEngine.Random.Range(0.5f, 1.5f);
		}
		transform.Translate(new Vector3(randomX, 0f, randomZ) * this.moveSpeed * Time.deltaTime);
	}


	public virtual void OnCollisionEnter(Collision hit)
	{
		// Flipping the axis that faces the wall carries the dot back on the next steps.
		if (hit.gameObject.tag == "WALL_LEFT2" || hit.gameObject.tag == "WALL_RIGHT")
		{
			randomX = -randomX;
		}
		if (hit.gameObject.tag == "WALL_BOT" || hit.gameObject.tag == "WALL_TOP")
		{
			randomZ = -randomZ;
		}
	}


	/// <summary>
	/// Overwrites the x and z scale with a lerp from start to end over fadetime seconds. With 0.1,
	/// 0 and 2, rate is 0.5 and the scale reaches 0 after two seconds.
	/// </summary>
	public virtual IEnumerator dotshrinky(float start, float end, float fadetime)
	{
		float i = 0f;
		float rate = 1f / fadetime;
		while (i < 1f)
		{
			i += Time.deltaTime * rate;
			Vector3 localScale = transform.localScale;
			localScale.x = Mathf.Lerp(start, end, i);
			transform.localScale = localScale;
			Vector3 localScale2 = transform.localScale;
			localScale2.z = Mathf.Lerp(start, end, i);
			transform.localScale = localScale2;
			yield return null;
		}
		yield break;
	}


	public virtual void Main()
	{
	}


}
