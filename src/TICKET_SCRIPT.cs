/*
 * Ticket pickup that records its position in MASTER_CONTROL, removes itself if the ticket was
 * already taken, flips between two halves of its texture and exposes ticketinrange from its
 * trigger.
 */
using System;
using UnityEngine;

[Serializable]
public class TICKET_SCRIPT : MonoBehaviour
{
	float framerate;

	float nextframe;

	int frame;

	[NonSerialized]
	public static bool ticketinrange;
	
	public TICKET_SCRIPT()
	{
		framerate = .5f;
		frame = 1;
	}

	public virtual void Awake()
	{
		MASTER_CONTROL.ticketposition = transform.position;
		
		if(MASTER_CONTROL.gotticket == true){
			MASTER_CONTROL.tickeronground = false;
			Destroy(gameObject);
		}	
			

	}

	public virtual void LateUpdate()
	{
		if(Time.time <= nextframe)
			return;
		
		// Tracing from frame = 1 gives offset 0.5, then 0; frame then wraps to 2 and is cut back
		// to 1, so the offset alternates between 0.5 and 0 every half second.
		if(frame == 2)
			frame --;
		
		if(frame <= 1 && frame > -1){
			
			renderer.material.SetTextureOffset("_MainTex", new Vector2(0, .5f * frame));
			
			frame --;
			
			nextframe = Time.time + framerate;
			
			if(frame == -1)
				frame = 2;
		}
	}
	
	public virtual void OnTriggerEnter(Collider col)
	{
		ticketinrange = true;	
	}
	
	public virtual void OnTriggerExit(Collider col)
	{
		ticketinrange = false;	
	}
	

	public virtual void Main()
	{
		renderer.material.SetTextureOffset("_MainTex", new Vector2(0, .5f * frame));
	}
}
