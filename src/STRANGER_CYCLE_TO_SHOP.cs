/*
 * Animates the stranger by stepping a vertical texture offset through a frame range chosen by
 * level name, pacing the steps with the static `statframerate` that `SPEED_CONTROL` changes.
 * `Update` also resets the box collider's center and size every frame.
 */
using UnityEngine;

[System.Serializable]
public class STRANGER_CYCLE_TO_SHOP : MonoBehaviour {

	public Material[] materials;
	private float nextframe;
	private int frame;
	
	[System.NonSerialized]
	public static float speed= 1.5f;
	[System.NonSerialized]
	public static float statframerate = 0.1f;
	
	public void Update () {
		((BoxCollider)transform.collider).center = new Vector3(0.3f,0,3.8f);
		((BoxCollider)transform.collider).size = new Vector3(7.33f,.5f,2.1f);
		
		if (Application.loadedLevelName=="CYCLING_TO_SHOP")
			framePlay(23,27);
		else if (Application.loadedLevelName=="CYCLING_AFTER_THIEF")
			framePlay(43,47);
				
	}
	
	
	public void framePlay(int bot,int top){
		
				// A frame left over from another range is snapped to `bot`. Frames `bot` to `top`
				// − 1 are shown, for example 23 to 26.
				if(frame<bot||frame>top) frame= bot;
				
			if (Time.time>nextframe)
			{
				if (frame<top)
				{
					
					// Frame 23 gives an offset of 1 − 0.015625 × 23 = 0.640625.
					renderer.material.SetTextureOffset ("_MainTex", new Vector2(0, 1-0.015625f*frame));
					frame++;
				}
				if (frame>=top){frame=bot;}
				nextframe = Time.time + statframerate;
			}
	}
}
