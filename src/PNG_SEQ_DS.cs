using UnityEngine;
using System.Collections;

[System.Serializable]

public class PNG_SEQ_DS : MonoBehaviour
{
    public string folderName;
    public string imageSequenceName;
    public int numberOfFrames;
    string baseName;
    private Texture texture;
    private Material goMaterial;
    private int frameCounter = 0;
    private bool oncey = false;
    private bool oncey1 = false;
    private bool wakeywakey = true;
    bool dotstartonce = false; //need this one
    bool sceneendonce = false; //need this one

   static public bool playerdead;
   static public bool collected_all;

    public virtual void Awake()
    {
        goMaterial = GetComponent<Renderer>().material;
        baseName = folderName + "/" + imageSequenceName;
       // Statics keep their value across scene loads, so playerdead is cleared on each Awake.
       // collected_all is not cleared here.
       playerdead = false;


    }//end Awake

    public virtual void Start()
    {
        texture = (Texture)Resources.Load(baseName + "0000");
    }//end void start
    public virtual void Update()
    {
        
        // New forward steps are requested only while frameCounter is 2 or less. playerdead takes
        // priority over collected_all in the branches below.
        if(wakeywakey && playerdead == false && collected_all == false && frameCounter <= 2)
        {
            StartCoroutine(waittostart());
        }
        else if(playerdead)
        {
            FMODsound.dot_end = true; // need this one
            StartCoroutine("Playbackward", 0.5f);
            goMaterial.mainTexture = texture;
        }
        else if(collected_all && frameCounter >= 0)
        {
            StartCoroutine(waittostartbackwards()); // need this one
            goMaterial.mainTexture = texture;
        }
       
            
        
    }//end vid Update

    //waittostart
    public virtual IEnumerator waittostart()
    {
        if(oncey == false)
        {
            // oncey flips only after the wait, so every call made during the first 2 s also waits
            // 2 s.
            yield return new WaitForSeconds(2); //wait for just 2 seconds
            oncey = true;
        }
        StartCoroutine("Playforward", 0.5f);
        goMaterial.mainTexture = texture;
    }
    //end IE waittostart

    //IE for playing from beginning to end
    public virtual IEnumerator Playforward(float delay)
    {
        yield return new WaitForSeconds(delay); //wait for frame delay
        if (frameCounter < (numberOfFrames - 1)) //if framcounter under limit, add to img seq num
        {
            // dream_start fires only on the step away from frame 0.
            if(frameCounter == 0)
            {
                FMODsound.dream_start = true; // need this one
            }
            frameCounter += 1;
            texture = (Texture)Resources.Load(baseName + frameCounter.ToString("D4"));
        }//end 1 if
        // dot_start is raised once per instance.
        if(dotstartonce == false)
        {
            FMODsound.dot_start = true;
            dotstartonce = true;
        }
        StopCoroutine("Playforward");
    }//end IEnum for playing
    

     /// <summary>
     /// Started on every Update while collected_all holds. doorEntered must be set before LoadLevel
     /// so the apartment scene can read it.
     /// </summary>
     public virtual IEnumerator waittostartbackwards()
     {
         
         if(oncey1 == false)
         {
             yield return new WaitForSeconds(2); //wait for just 2 seconds
             oncey1 = true;
         }
         StartCoroutine("Playbackward", 0.25f);
         goMaterial.mainTexture = texture;
		yield return new WaitForSeconds(1);
		MASTER_CONTROL.fadeout = true;
		yield return new WaitForSeconds(1);
		MASTER_CONTROL.doorEntered = "FROM_NIGHTMARE_WORLD";
		Application.LoadLevel("APARTMENT");		
     }//end ie waittostartbackward
    

    //IE for playing from end to beginning
    public virtual IEnumerator Playbackward(float delay)
    {
        // In NIGHTMARE_WORLD the music-off and dot_end cues fire once. sceneendonce blocks later
        // calls.
        if(Application.loadedLevelName == "NIGHTMARE_WORLD" && sceneendonce == false)
        {
            sceneendonce = true;
            FMODsound.night_mus_off = true;

            FMODsound.dot_end = true;
        }
        yield return new WaitForSeconds(delay); //wait for frame delay
        // Stepping back stops at frame 0, so the counter never goes negative.
        if (frameCounter <= (numberOfFrames - 1) && frameCounter > 0) //if framcounter under limit, add to img seq num
        {
                frameCounter -= 1;
                texture = (Texture)Resources.Load(baseName + frameCounter.ToString("D4"));
        }//end 1 if


        StopCoroutine("Playbackward");
    }//end IEnum for backward

}//end class
