/*
 * Runs a two-choice character select screen. Start stores a default choice and fades the ambient
 * light in. While no fade is running, horizontal input shows one half of the texture and stores a
 * choice in MASTER_CONTROL.player_select. Jump confirms once, fades the light out and loads the
 * APARTMENT scene after 2.5 seconds.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]

public class PLAYER_SELECT : MonoBehaviour
{
   private bool fadeispalying;
   private string selected;
   private bool once;
   public GameObject press_start_obj;


	public PLAYER_SELECT()
	{
		// Starts true so input is ignored until the opening fade started in Start finishes.
		fadeispalying = true;
	}
public virtual void Start()
{
	MASTER_CONTROL.player_select = "BANANA";
   StartCoroutine(Fadein(Color.black, Color.white, 2.0f));
}//end vir sta

public virtual void Update()
{

   if (Input.GetAxis("Horizontal") < -0.01 && once == false && fadeispalying == false)
   { 
		GetComponent<Renderer>().material.SetTextureOffset("_MainTex", new Vector2(0,0));
		MASTER_CONTROL.player_select = "BANANA";
		selected = "BANANA";
       
   }//left

   else if (Input.GetAxis("Horizontal") > 0.01 && once == false && fadeispalying == false)
   {
		GetComponent<Renderer>().material.SetTextureOffset("_MainTex", new Vector2(0.5f,0));
		MASTER_CONTROL.player_select = "PLAYER";
		selected = "PLAYER";
       
   }//right

    if (Input.GetButtonDown("Jump") && once == false && fadeispalying == false)
    {
		UnityEngine.Object.Destroy(press_start_obj);
		FMODsound.player_selected = true;
        // Setting once blocks any further selection or confirm for the rest of this scene.
        once = true;
        StartCoroutine(Fadein(Color.white, Color.black, 2.1f));
        FMODmusicINTRO.end_TM = true;
        StartCoroutine(begingame());
    }//jump

}//voi

   public virtual IEnumerator Fadein(Color startcol, Color endcol, float fadetime)
   {
        fadeispalying = true;
        float i = 0;
        // i rises by frame time over fadetime each frame. With fadetime 2 that is half a unit per
        // second, about 120 frames at 60 fps. The last step can pass 1, which Color.Lerp clamps.
        float rate = 1/fadetime;
        while (i<1)
        {
            i += (Time.deltaTime * rate);
            RenderSettings.ambientLight = Color.Lerp(startcol, endcol, i);
            yield return null;
        }
        fadeispalying = false;
   }//end fadein ie

   public virtual IEnumerator begingame()
   {

       yield return new WaitForSeconds(2.5f);
       Application.LoadLevel("APARTMENT");
	
   }
   
   
}//end class
