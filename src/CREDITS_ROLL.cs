using System;
using UnityEngine;

[Serializable]
public class CREDITS_ROLL : MonoBehaviour
{
	private float CreditSpeed;

	private float speedcontrol;

	private float rolled;

	[NonSerialized]
	public static bool roll;

	public CREDITS_ROLL()
	{
		CreditSpeed = 0.125f;
		speedcontrol = 0.2f;
	}

	static CREDITS_ROLL()
	{
		roll = false;
	}

	public virtual void Update()
	{
		if (roll)
		{
			// rolled grows by 0.0125 per second, so the offset falls from 1 to 0 in 80 seconds.
			rolled += CreditSpeed * Time.deltaTime / 10;
			// rolled is never reset or clamped, so the offset keeps decreasing while roll is true.
			float offset = 1 - rolled;
			renderer.material.SetTextureOffset("_MainTex", new Vector2(0f, offset));
		}
	}

	public virtual void Main()
	{
	}
}
