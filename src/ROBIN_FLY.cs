/*
 * Moves the flying robin along its local x each frame and animates it from a four-row strip. Once
 * it passes a point set from GRAVEYARDMASTER_2DARRAY.robposX, it drops a ticket prefab once.
 * Further along, it raises the robin_gone_grave cue and then destroys itself. If the ticket was
 * already taken, it removes itself in Awake.
 */
using UnityEngine;
using System.Collections;

public class ROBIN_FLY : MonoBehaviour {
	
	public float speed 		= 2;
	private float framerate = 0.05f;
	private float nextframe;
	private int frame 		= 1;
	public GameObject ticketfall_prefab;
	public bool hasticket 	= true;
	public bool ticketfallonce;
	public bool isRunning;

	void Awake(){
		if(MASTER_CONTROL.gotticket) Destroy(gameObject);
	}
	
	void Start(){
		
		FMODsound_robin_grave.robin_go_grave = true;
	}
	
	void Update () {
	
	    transform.Translate(speed * Time.deltaTime, 0, 0);
		
		// x <= robposX - 12.5 counts as having let go of the ticket. For example, robposX 20 gives
		// a drop point of x = 7.5.
		if(transform.position.x > GRAVEYARDMASTER_2DARRAY.robposX - 12.5f == false) 	hasticket = false;
		
		// framePlay sets isRunning back to false before it returns, so one of these branches runs
		// every Update. Frames 1–3 show offsets 0.75 and 0.5; frames 3–5 show 0.25 and 0.
		if(hasticket == false && isRunning == false) 		framePlay(1,3);			// start
		else if(hasticket && isRunning == false) 		framePlay(3,5);	// loop
		
		
	
		// ticketfallonce limits the drop to one coroutine; the ticket appears 0.05 s later at the
		// robin's position at that moment.
		if(hasticket == false && ticketfallonce == false) {
			StartCoroutine(createticket());
			ticketfallonce = true;
		}
		
		// The gone cue is raised at x <= 0 and the robin is destroyed at x <= -5, so the cue comes
		// first when x is decreasing.
		if(transform.position.x > 0 == false) 												FMODsound_robin_grave.robin_gone_grave = true;
		if(transform.position.x > -5 == false) 												Destroy(gameObject);
	}
	
	public void framePlay(int bot,int top) {
		isRunning = true;
		
		// A frame left outside [bot, top] by the other range restarts at bot.
		if (frame < bot || frame > top) frame = bot;
		
		if (Time.time > nextframe ) { 
		
			if(frame < top) {
				// Trace for (3,5): frame 3 draws 1 - 0.75 = 0.25 and becomes 4; frame 4 draws 0
				// and becomes 5, which is reset to 3. Frame top is never drawn.
				renderer.material.SetTextureOffset("_MainTex", new Vector2(0,1-0.25f*frame));
				frame += 1;
			}
			if(frame >= top) {
				frame = bot;
			}
			nextframe = Time.time + framerate;
		
		}
		isRunning = false;
	}
	
	public IEnumerator createticket(){
		yield return new WaitForSeconds(0.05f);
		Instantiate(ticketfall_prefab,transform.position,Quaternion.Euler(0f,180f,0f));
	}
	
	
	/// <summary>
	/// Uses 0.25 × frame without the 1 - used in framePlay, so the same frame maps to a different
	/// row.
	/// </summary>
	public void Main(){
		renderer.material.SetTextureOffset("_MainTex", new Vector2(0,0.25f*frame));
	}
}
