using System;
using UnityEngine;

/// <summary>
/// Sets the material alpha from camera distance: opaque beyond 2.5, transparent under 1.5, linear
/// in between.
/// </summary>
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
		float num = Vector3.Distance(this.fadecam.position, this.fadeobj.position);
		this.distance = num;
		// A distance of exactly 1.5 or 2.5 matches no branch and keeps the previous alpha.
		if (num > this.to1)
		{
			int num2 = 1;
			Color color = this.fademat.color;
			color.a = (float)num2;
			this.fademat.color = color;
		}
		else if (num < this.to1 && num > this.from1)
		{
			this.mapin = num - this.from1;
			// Maps 0..1 of the range onto 0..1 alpha. Example: distance 2.0 gives mapin 0.5 and
			// alpha 0.5.
			this.pol = (this.mapin - this.from3) / (this.to3 - this.from3) * (this.to2 - this.from2) + this.from2;
			float num3 = this.pol;
			Color color2 = this.fademat.color;
			color2.a = num3;
			this.fademat.color = color2;
		}
		else if (num < this.from1)
		{
			int num4 = 0;
			Color color3 = this.fademat.color;
			color3.a = (float)num4;
			this.fademat.color = color3;
		}
	}


	public virtual void Main()
	{
	}


}
