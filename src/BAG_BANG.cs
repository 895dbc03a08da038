/*
 * Plays a one-shot explosion once the static bang flag is set. It steps the texture offset from
 * 0.75 down to 0 in 0.125 steps every 0.1 seconds, showing the scorch and raising the bang sound
 * flag on the second step. Its trigger volume also tells PLAYER_SCRIPT whether the player is near
 * the bag.
 */
using System;
using UnityEngine;
using System.Collections;

[Serializable]
public class BAG_BANG : MonoBehaviour
{

	static public bool bang;
	bool once;


	public GameObject scorch;
	
	public virtual void Awake ()
	{
		// bang is static, so any instance's Awake clears it for all of them.
		bang = (bool)false;
	}
	
	public virtual void LateUpdate ()
	{
		
		
		// once is per instance, so each bag explodes at most one time.
		if (bang && !(once)) {
			
			
			StartCoroutine (boom ());
			once = true;
			
		}
		
		
	}
	
	public virtual IEnumerator boom ()
	{
		
		
		renderer.material.SetTextureOffset ("_MainTex", new Vector2 (0, .75f));
		yield return new WaitForSeconds (.1f);
		renderer.material.SetTextureOffset ("_MainTex", new Vector2 (0, .625f));
		
		
		
		FMODsound.bang = true;
		scorch.renderer.enabled = true;
		yield return new WaitForSeconds (.1f);
		
		renderer.material.SetTextureOffset ("_MainTex", new Vector2 (0, .5f));
		yield return new WaitForSeconds (.1f);
		
		renderer.material.SetTextureOffset ("_MainTex", new Vector2 (0, .375f));
		yield return new WaitForSeconds (.1f);
		
		renderer.material.SetTextureOffset ("_MainTex", new Vector2 (0, .25f));
		yield return new WaitForSeconds (.1f);
		
		renderer.material.SetTextureOffset ("_MainTex", new Vector2 (0, .125f));
		yield return new WaitForSeconds (.1f);
		
		renderer.material.SetTextureOffset ("_MainTex", new Vector2 (0, 0));
	}
	
	public virtual void OnTriggerEnter (Collider col)
	{
		
		PLAYER_SCRIPT.baginrange = true;
	}
	
	public virtual void OnTriggerExit (Collider col)
	{
		
		PLAYER_SCRIPT.baginrange = false;
	}

	public void Main() {
	}
}
