/*
 * Loops a numbered texture sequence from Resources. Update relaunches PlayLoop by name every frame
 * and applies the texture it last loaded, while PlayLoop advances the frame after 0.05 s and wraps
 * around.
 */
using System;
using UnityEngine;
using System.Collections;

[Serializable]
public class pngseqmaster : MonoBehaviour
{
	Texture texture;
	
	Material goMaterial;
	
	int frameCounter = 0;
	
	public String folderName;
	
	public string imageSequenceName;
	
	public int numberOfFrames;
	
	string baseName;

	public virtual void Awake()
	{		
		goMaterial = renderer.material;
		baseName = folderName + "/" + imageSequenceName;
	}

	public virtual void Start()
	{
		texture = Resources.Load(baseName+"0000") as Texture;
	}

	public virtual void Update()
	{		
				StartCoroutine("PlayLoop",0.05f);
				goMaterial.mainTexture = texture;
	}


	public virtual IEnumerator PlayLoop(float delay) {
		yield return new WaitForSeconds(delay);
			// Frame names are zero-padded to four digits, so frame 7 loads baseName + "0007". With
			// 24 frames, frame 23 wraps to 0; with 0 frames the integer modulo throws.
			frameCounter = ( frameCounter += 1 ) % numberOfFrames;
		texture = Resources.Load(baseName+frameCounter.ToString("D4")) as Texture;
		StopCoroutine("PlayLoop");
	}
	
	/// <summary>
	/// Unlike PlayLoop, this stops on the last frame and holds it.
	/// </summary>
	public virtual IEnumerator Play(float delay) {
		yield return new WaitForSeconds(delay);
		if(frameCounter < numberOfFrames - 1){
		frameCounter++;
		texture = Resources.Load(baseName+frameCounter.ToString("D4")) as Texture;
		}
		StopCoroutine("Play");
	}
}
