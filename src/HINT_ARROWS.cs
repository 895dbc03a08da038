/*
 * Shows one of two park-here arrows, picked by the selected character, once the hint counter
 * reaches 3, and flips the milk object's texture between two vertical offsets every half second.
 */
using UnityEngine;

[System.Serializable]
public class HINT_ARROWS : MonoBehaviour
{
    private float framerate = 0.5f;
    private float nextframe;
    private int frame = 1;
    [System.NonSerialized]
    public static int hint_counter = 0;
    
    public GameObject milk;
         
    void  Update (){
         
          // The left arrow shows only for "PLAYER" and the right only for "BANANA"; any other
          // player_select value, or a counter other than 3, leaves visibility unchanged.
          if (this.gameObject.name == "PARK_HERE_LEFT" && hint_counter == 3) {
                   if (MASTER_CONTROL.player_select == "BANANA") {
                   this.renderer.enabled = false;
                   }
                   else if (MASTER_CONTROL.player_select == "PLAYER"){
                   this.renderer.enabled = true;
                   }
          }
          
          else if (this.gameObject.name == "PARK_HERE_RIGHT" && hint_counter == 3) {
                   if(MASTER_CONTROL.player_select == "BANANA") {
                    this.renderer.enabled = true;
                   }
                   else if (MASTER_CONTROL.player_select == "PLAYER"){
                    this.renderer.enabled = false;
                   }
         }
         
// Trace from frame 1: offset 0.5 and frame becomes 0; next tick offset 0 and frame hits -1, reset
// to 2; next tick 2 drops to 1 and offset 0.5 shows again, so the two offsets alternate.
if(Time.time>nextframe)
		{
		                    if(frame == 2)
                        		frame--;
                        
                        	if(frame <= 1 && frame > -1)
                        		{
                        			milk.renderer.material.SetTextureOffset("_MainTex", new Vector2(0,0.5f*frame));
                        			frame--;
                        			nextframe = Time.time + framerate;

                        			if(frame == -1)
                        				frame = 2; //this loops to 2nd-to-last frame
                        		}
                        		
		}
}

void Main(){
    milk.renderer.material.SetTextureOffset("_MainTex", new Vector2(0,0.5f*frame));
}
}
