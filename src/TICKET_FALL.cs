/*
 * Moves the object along its local z each frame. Once its world z falls two units below
 * GRAVEYARDMASTER_2DARRAY.robposZ, it replaces itself with ticket_prefab and flags
 * MASTER_CONTROL.tickeronground.
 */
using System;
using UnityEngine;

[Serializable]
public class TICKET_FALL : MonoBehaviour
{
	public float speed;

	public GameObject ticket_prefab;
	
	public TICKET_FALL()
	{
		speed = 1.5f;			
	}

	public virtual void Update()
	{
		transform.Translate(0,0,speed * Time.deltaTime);
		
		if(transform.position.z < GRAVEYARDMASTER_2DARRAY.robposZ - 2){
			Instantiate(ticket_prefab, transform.position, Quaternion.Euler(0,180,0));
			MASTER_CONTROL.tickeronground = true;
			Destroy(gameObject);
		}
	}
}
