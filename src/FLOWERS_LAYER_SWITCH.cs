/*
 * Puts this object on layer 10 while the tagged player's z exceeds its own z minus poop, and on
 * layer 8 while it is below, keeping the player on layer 9. When the two are equal, nothing
 * changes.
 */
using System;
using UnityEngine;

[Serializable]
public class FLOWERS_LAYER_SWITCH : MonoBehaviour
{
	public float poop;

	private GameObject playerobj;

	public virtual void Awake()
	{
		playerobj = GameObject.FindWithTag("PLAYER");
	}

	public virtual void LateUpdate()
	{
		if(playerobj.transform.position.z > transform.position.z - poop)
		{
			gameObject.layer = 10;
			
			playerobj.gameObject.layer = 9;
		}
		
		if(playerobj.transform.position.z < transform.position.z - poop)
		{
			gameObject.layer = 8;
			
			playerobj.gameObject.layer = 9;
		}
	}

	public virtual void Main()
	{
	}
}
