/*
 * When anything enters this trigger, plays a sixteen-frame flower strip once and, on that first
 * growth, starts the sound cues and a one-second grass fade. Progress lives in MASTER_CONTROL:
 * flowersgrown stops replays and makes Awake show the finished frame. grass_is_green, set when
 * GrassFade completes, stops the per-frame blend updates.
 */
using System;
using UnityEngine;
using System.Collections;

[Serializable]
public class FLOWERS_CIRCLE : MonoBehaviour
{
	private float framerate
		= 0.025f;

	private float nextframe;

	private int frame
		= 16;

	public GameObject flowers;

	private bool grow;

	private bool die;

	public GameObject flyby_prefab;

	private bool once;

	private bool once2;

	public Material[] allmaterials;

	private float grass_fade;

	public virtual void Awake()
	{
		
		// Offset 0.9375 is frame 15, where growth starts; offset 0 is the finished frame.
		flowers.renderer.material.SetTextureOffset("_MainTex", new Vector2(0,  0.9375f));
		
		if(MASTER_CONTROL.flowersgrown)

			flowers.renderer.material.SetTextureOffset("_MainTex", new Vector2(0, 0));
	}



	public virtual void LateUpdate()
	{
		
		if(!MASTER_CONTROL.grass_is_green)
		{
			int i;
			
			
			// Writes grass_fade into _Blend on the first eight shared materials; because they are
			// shared, the change reaches every renderer using them.
			for (i=0; i<9; i = i+1)
			{
				
				if(i < 8)
				{
					renderer.sharedMaterial = allmaterials[i];
					
					renderer.sharedMaterial.SetFloat("_Blend", grass_fade);
				}
				
				
			}
		}
		
		if(grow && !MASTER_CONTROL.flowersgrown && !once2)
		{
			if(MASTER_CONTROL.cart_gunshot)
			{
				FMODsound.end_heart = true;
			}
			else
			{
				FMODsound.end_heart = true;
			}
			
			CONTROL_RAINGRASS.brighten = true;
			
			StartCoroutine(GrassFade(1f));
			FMODsound.flowers_grow = true;
			once2 = true;
		}
		
		if(grow && !MASTER_CONTROL.flowersgrown && Time.time > nextframe)
		{
			// The first tick turns 16 into 15 and draws it at once, so frames 15 down to 0
			// (offsets 0.9375 to 0) each show for 0.025 seconds.
			if(frame == 16)
			
				frame -= 1;
			
			if(frame <= 15 && frame > -1)
			{
				
				flowers.renderer.material.SetTextureOffset("_MainTex", new Vector2(0,  0.0625f * frame));
				
				
				frame -= 1;
				
				nextframe = Time.time + framerate;
				
				if(frame == -1)
				{
					if(!once)
					{
						if(!MASTER_CONTROL.birdhasflown)
						{
							Instantiate(flyby_prefab, new Vector3(GRAVEYARDMASTER_2DARRAY.robposX, 1f, GRAVEYARDMASTER_2DARRAY.robposZ), Quaternion.Euler(0f, 180f, 0f));
							
							once = true;
							
							MASTER_CONTROL.birdhasflown = true;
						}
						
						MASTER_CONTROL.flowersgrown = true;
					}
					grow = false;
				}
			}
		}
	}

	public virtual void OnTriggerEnter(Collider col)
	{
		grow = true;
		
		die = false;
	}



	public virtual IEnumerator GrassFade(float fadetime)
	{
		float counter = 0;
		float rate = 1 / fadetime;
		
		while(counter < 1 )
		{
			counter += Time.deltaTime * rate;
			
			grass_fade = Mathf.Lerp(0, 1, counter);
			
			yield return null;
		}
		if(counter >= 1)
			MASTER_CONTROL.grass_is_green = true;
		yield break;
	}

	public virtual void Main()
	{
	}
}
