/*
 * Plays a numbered texture sequence from Resources once, starting three seconds after Start, then
 * hides the object and signals the end credits. pause sets unpause after the delay. From then on,
 * Update launches Play by name every frame and copies whichever texture Play last loaded onto the
 * material, while Play steps frameCounter up to numberOfFrames-1.
 */
using System;
using UnityEngine;
using System.Collections;

[Serializable]
public class TH_PNG_SEQ : MonoBehaviour
{
	Texture texture;
	Material goMaterial;
	int frameCounter = 0;	
	
	public String folderName;
	public string imageSequenceName;
	public int numberOfFrames;
	string baseName;
	
	bool endonce = false;
	
	bool unpause = false;
	
	public virtual void Awake()
	{		
		goMaterial = renderer.material;
		baseName = folderName + "/" + imageSequenceName;
	}

	public virtual void Start()
	{
		texture = Resources.Load(baseName+"0000") as Texture;
		StartCoroutine(pause());
	}

	public virtual void Update()
	{		
			if(unpause == true){
				StartCoroutine("Play",.016f);
				goMaterial.mainTexture = texture;
				
				// endonce lets the hide and the credits signal happen on a single frame even
				// though the counter stays on the last frame.
				if(frameCounter == numberOfFrames-1 && endonce==false){
					endonce = true;
					renderer.enabled = false;
					beginend();
				}
			}
	}


	public virtual IEnumerator Play(float delay) {
		
		yield return new WaitForSeconds(delay);
		if(frameCounter < numberOfFrames - 1){
		if(frameCounter == 0)
			FMODsound.beaming_down = true;
		// This runs only when advancing from frame 35, so numberOfFrames must be at least 37 for
		// it to fire.
		if(frameCounter == 35)
			FMODsound.beaming_down_end = true;
		frameCounter++;
		texture = Resources.Load(baseName+frameCounter.ToString("D4")) as Texture;
		}
		StopCoroutine("Play");
	}
	
	public virtual void beginend(){
		PLAYER_END_CREDITS.beginendcredits = true;
	}
	
	public virtual IEnumerator pause() {
		yield return new WaitForSeconds(3);
		unpause = true;
	} 
}
