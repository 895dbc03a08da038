/*
 * Sets fademat's alpha from the camera-to-object distance on each LateUpdate: opaque beyond 2.5,
 * transparent under 1.5 and linear in between.
 */
using System;
using UnityEngine;

[Serializable]
public class DISTANCE_FADE : MonoBehaviour
{
	public Transform fadecam;


	public Transform fadeobj;


	public Material fademat;


	private float distance;


	private float pol;


	private float mapin;


	private float from1= 1.5f;


	private float to1= 2.5f;


	private float from2;


	private float to2= 1f;


	private float from3;


	private float to3 = 2.5f - 1.5f;


	public virtual void LateUpdate()
	{
		this.distance = Vector3.Distance(this.fadecam.position, this.fadeobj.position);
		if (this.distance > this.to1)
		{
			Color color = this.fademat.color;
			color.a = 1f;
			this.fademat.color = color;
		}
		else if (this.distance < this.to1 && this.distance > this.from1)
		{
			this.mapin = this.distance - this.from1;
			// With from2 and from3 at 0 and to2 and to3 at 1, this reduces to distance - 1.5, so a
			// distance of 2.0 gives alpha 0.5. A distance of exactly 1.5 or 2.5 matches no branch
			// and keeps the last alpha.
			this.pol = (this.mapin - this.from3) / (this.to3 - this.from3) * (this.to2 - this.from2) + this.from2;
			Color color = this.fademat.color;
			color.a = this.pol;
			this.fademat.color = color;
		}
		else if (this.distance < this.from1)
		{
			Color color = this.fademat.color;
			color.a = 0f;
			this.fademat.color = color;
		}
	}


	public virtual void Main()
	{
	}


}
