/*
 * Loops seven frames of a texture strip, stepping the main texture's vertical offset from 0.875
 * down to 0.125 every 0.025 seconds. Frame 0 is skipped because reaching it resets the counter to
 * 8.
 */
using System;
using UnityEngine;

[Serializable]
public class DOT_OF_DEATH_ANI : MonoBehaviour
{
	private float framerate
		= 0.025f;

	private float nextframe;

	private int frame
		= 8;

	public virtual void Update()
	{
		
		if(!(Time.time <= nextframe))
		{
			if(frame == 8)
			
				frame -= 1;
			
			if(frame <= 7 && frame > 0)
			{
				renderer.material.SetTextureOffset("_MainTex", new Vector2(0,  0.125f * frame));
				
				frame -= 1;
				
				nextframe = Time.time + framerate;
				
				if(frame == 0)
				
					frame=8;
			}
		}
	}

	public virtual void Main()
	{
	}
}
