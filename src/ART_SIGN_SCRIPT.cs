/*
 * Flips a sign's texture offset between 0.5 and 0 once per second and raises the light sound flag
 * at every flip.
 */
using System;
using UnityEngine;

[Serializable]
public class ART_SIGN_SCRIPT : MonoBehaviour
{

	float framerate;
	float nextframe;
	int frame;
	public ART_SIGN_SCRIPT()
	{
		framerate = 1;
		frame = 1;
	}

	public void Main()
	{
		artsign.renderer.material.SetTextureOffset("_MainTex", new Vector2(0, 0.5f * frame));
	}

	public GameObject artsign;
	
	public virtual void LateUpdate ()
	{
		
		
		if (Time.time > nextframe) {
			// Frame 1 draws 0.5 and becomes 0. Frame 0 draws 0 and becomes -1, then 2. Frame 2
			// drops back to 1.
			if(frame == 2)frame--;
			if (frame <= 1 && frame > -1) {
				FMODsound.lighton = true;
				
				artsign.renderer.material.SetTextureOffset ("_MainTex", new Vector2 (0, 0.5f * frame));
				frame--;
				nextframe = Time.time + framerate;
				if (frame == -1)
					frame = 2;
				
			}
				
			
			

		}
		
	}
}
