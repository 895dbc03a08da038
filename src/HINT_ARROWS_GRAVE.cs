/*
 * Toggles a read-grave arrow and a go-right arrow on grave_read until flowers grow, then hides
 * both, and animates milk's texture offset on a two-frame half-second timer.
 */
using UnityEngine;

[System.Serializable]
public class HINT_ARROWS_GRAVE : MonoBehaviour
{
    private float framerate = 0.5f;
    private float nextframe;
    private int frame = 1;
    
    [System.NonSerialized]
    public static bool grave_read;
    
    public GameObject milk;
    
    /// <summary>
    /// Every instance resets the shared static flag here, so the grave counts as unread whenever
    /// one of these objects wakes.
    /// </summary>
    void Awake() {
    grave_read = false;
    }
    
    void  LateUpdate () {
             
          if (this.gameObject.name == "READ_GRAVE" && MASTER_CONTROL.flowersgrown == false) {
                   if (grave_read == false) {
                   this.renderer.enabled = true;
                   }
                   else if (grave_read){
                   this.renderer.enabled = false;
                   }
          }
          
          else if (this.gameObject.name == "GO_RIGHT" && MASTER_CONTROL.flowersgrown == false) {
                   if(grave_read == false) {
                    this.renderer.enabled = false;
                   }
                   else if (grave_read){
                    this.renderer.enabled = true;
                   }
         }
         
         // Runs after the name checks, so once flowersgrown is true it hides every object with
         // this script whatever its name.
         if (MASTER_CONTROL.flowersgrown == true) {
         this.renderer.enabled = false;
         }

// Offsets alternate 0.5 and 0, each held framerate seconds: frame goes 1, then 0, then -1 resets
// to 2, which drops back to 1.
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
