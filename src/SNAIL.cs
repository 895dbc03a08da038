using UnityEngine;
using System.Collections;

[System.Serializable]
public class SNAIL : MonoBehaviour {
	
	private float speed=0.5f;						//Movement speed.

	private float framerate =0.1f;					//How fast the frames increment.
	private float nextframe;							//Temporary variable to keep track of the seconds for each frame.
	private int frame;								//Temporary variable to keep track of frames.



	private bool go;								//Check to see if object should start moving.
	private bool once;								//Ensures the snail is removed only once.
	private bool soundswitch;						//To alternate between sounds.

	/// <summary>
	/// Runs every frame: keeps the snail text and the shared snail position on the snail, then
	/// walks and animates it only while go is set.
	/// </summary>
	public void Update () {

		//True related	
		
		//Assigns its position to the snail text's position
		GameObject.FindWithTag("SNAIL_TEXT").transform.position =transform.position;
		MASTER_CONTROL.snailposition = transform.position;
		//Counter reset control. Once object has moved beyond limits the snail object is destroyed while the counter for spawning in new snailarea resets.		
		if (transform.position.x< -6.25f && once==false)
		{
			MASTER_CONTROL.snailexists=false;
			
			go=false;
			once=true;
			StartCoroutine(destroy_snail());
		}
		
		//Moves and animates snail.
		if (go){
			transform.Translate(speed*Time.deltaTime, 0,0);
			//Animates snail.
			if (Time.time>nextframe)
			{
				
				// Frame 0 is skipped, so the visible frames are 1 to 6. Frame 1 gives offset
				// 1-0.125 = 0.875 and frame 6 gives 0.25.
				if (frame==0){ frame++;}
				if (frame<=7&& frame>0)
				{
					renderer.material.SetTextureOffset ("_MainTex", new Vector2(0, 1-0.125f*frame));
					frame++;
					nextframe = Time.time + framerate;
					// Reaching 7 resets the counter to 0, and the next tick bumps it back to 1.
					// Frame 7 itself is never drawn.
					if (frame==7){frame=0;}
				}
			}
		}
	}
	
	//What happens when player collides.
	public void OnTriggerEnter( Collider col){
		if (col.gameObject.tag=="PLAYER")
		{
			
			// soundswitch picks the track: true plays the music, false plays the singing.
			if (soundswitch){FMODsound.snail_mus_start=true;}
			else if(soundswitch!=true){FMODsound.snail_sing_start=true;}
			go=true;
		}
	}
	
	//What happens when player exits.
	public void OnTriggerExit( Collider col){
		if (col.gameObject.tag=="PLAYER")
		{
			
			if (soundswitch)
			{
				FMODsound.snail_mus_end=true;	
				// After the music the snail has a 1 in 4 chance (rand 2 of 0 to 3) of singing next
				// time. After singing it always switches back to music.
				int rand=Random.Range(0,4);
				if (rand==2)
				{soundswitch=false;}
			}
			else if(!soundswitch){soundswitch=true;}
			go=false;
		}
}


	public IEnumerator destroy_snail()
	{
		// Both end flags are set because either track may be playing. The one second delay lets
		// them stop before the object is destroyed.
		FMODsound.snail_mus_end=true;
		FMODsound.snail_sing_end=true;
		yield return new WaitForSeconds(1);
		Destroy (gameObject);
	}
}
