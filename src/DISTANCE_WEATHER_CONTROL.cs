/*
 * Maps the distance between goalpos and playerpos to positionvalue, which is 1 beyond 5 and falls
 * linearly toward 0 nearer in, and prints that value every frame.
 */
using System;
using UnityEngine;

[Serializable]
public class DISTANCE_WEATHER_CONTROL : MonoBehaviour
{
	public Transform goalpos;


	public Transform playerpos;


	private float distance;


	private float pol;


	private float mapin;


	private float rangeend;


	private float rangebegin= 5f;


	private float from2;


	private float to2= 1f;


	private float from3;


	private float to3 = 5f - 0f;


	public float positionvalue;


	public virtual void Update()
	{
		this.distance = Vector3.Distance(this.goalpos.position, this.playerpos.position);
		if (this.distance > this.rangebegin)
		{
			this.positionvalue = 1f;
		}
		else if (this.distance < this.rangebegin && this.distance > this.rangeend)
		{
			this.mapin = this.distance - this.rangeend;
			// With rangeend, from2 and from3 at 0, this is distance / 5, so a distance of 2 gives
			// 0.4. A distance of exactly 5 matches no branch and keeps the previous value.
			this.pol = (this.mapin - this.from3) / (this.to3 - this.from3) * (this.to2 - this.from2) + this.from2;
			this.positionvalue = this.pol;
		}
		else if (this.distance < this.rangeend)
		{
			this.positionvalue = 0f;
		}
		print(this.positionvalue);
	}


	public virtual void Main()
	{
	}


}
