/*
 * Plays a short numbered texture sequence forward or backward on this object, and at one point in
 * the sequence swaps visible scene objects for audio-only ones. Other code sets the static flags
 * eyeclosedA or eyeopenA. LateUpdate then starts the matching coroutine on each frame. Each
 * coroutine waits, steps frameCounter by one and loads the texture named baseName plus the counter
 * in four digits, such as "0003". Reaching frame 3 going forward hides the visuals, the player and
 * this renderer; reaching it going backward restores them.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]

public class PNG_SEQ_EYE_A : MonoBehaviour
{
    public string folderName;
    public string imageSequenceName;
    public int numberOfFrames;
    string baseName;
    private int frameCounter = 0;
    private bool oncey = false;
    private bool oncey1 = false;
    private bool wakeywakey = true;
    private Texture texture;
    private Material goMaterial;

    static public bool eyeopenA;
    static public bool eyeclosedA;

    public GameObject auditroyobjects;
    public GameObject[] visualobjects;
    private GameObject JJ;
    public int i;
    public GameObject player;
    int visobjlength;

    public virtual void Awake()
    {
        // In MUSEUM_HALLWAY_ABC the last slot of visualobjects is replaced with the object tagged
        // CART, or with the CART_PLACEHOLDER object when none is tagged CART. The array must have
        // at least one slot in that scene.
        if(Application.loadedLevelName == "MUSEUM_HALLWAY_ABC")
        {
            visobjlength = visualobjects.Length;
            if(GameObject.FindWithTag("CART") == null)
            {
                JJ = GameObject.FindWithTag("CART_PLACEHOLDER");
                visualobjects[visobjlength - 1] = JJ;
            }
            else if(GameObject.FindWithTag("CART") != null)
            {
                JJ = GameObject.FindWithTag("CART");
                visualobjects[visobjlength - 1] = JJ;
            }
        }
        goMaterial = GetComponent<Renderer>().material;
        baseName = folderName + "/" + imageSequenceName;
    }//end Awake

    public virtual void Start()
    {
        texture = (Texture)Resources.Load(baseName + "0000");       
    }//end void start

    public virtual void LateUpdate()
    {

        // eyeopenA takes priority when both flags are set. The APARTMENT check sets drips_off on
        // every frame the eye is opening, not just once.
        if(eyeopenA)
        {
            if(Application.loadedLevelName == "APARTMENT")
            {
                FMODsound.drips_off = true;
            }
            StartCoroutine("Playbackward", 0.016f);
            goMaterial.mainTexture = texture;
        }
        else if(eyeclosedA)
        {
            StartCoroutine("Playforward", 0.016f);
            goMaterial.mainTexture = texture;
        }
         
        
    }//end vid Update
    
    //IE for playing from beginning to end
    public virtual IEnumerator Playforward(float delay)
    {
        // The check runs before the wait, on the counter as it stands when this instance starts.
        // Clearing eyeclosedA here stops LateUpdate from starting more forward steps.
        if(frameCounter == 3)
        {
                eyeclosedA = false;
				auditroyobjects.SetActive(true);            
                for (i = 0; i < visualobjects.Length; i++)
                {
                    visualobjects[i].SetActive(false); 
                }
                player.GetComponent<Renderer>().enabled = false;
                GetComponent<Renderer>().enabled = false;
        }
        yield return new WaitForSeconds(delay); //wait for frame delay
        if (frameCounter < (numberOfFrames - 1)) //if framcounter under limit, add to img seq num
        {
            frameCounter += 1;
            texture = (Texture)Resources.Load(baseName + frameCounter.ToString("D4"));
        }//end 1 if

        // Stopping by name ends every Playforward on this component, including instances
        // LateUpdate started on later frames that are still waiting, so they don't each add
        // another step.
        StopCoroutine("Playforward");
    }//end IEnum for playing


    //IE for playing from end to beginning
    public virtual IEnumerator Playbackward(float delay)
    {
        // Reaching frame 0 clears eyeopenA, so LateUpdate stops starting backward steps. The check
        // after the wait keeps the counter from going below 0.
        if(frameCounter == 0)
        {
            eyeopenA = false;
        }
        if(frameCounter == 3)
        {
          
            GetComponent<Renderer>().enabled = true;
            auditroyobjects.SetActive(false);
                for (i = 0; i < visualobjects.Length; i++)
                {
                    visualobjects[i].SetActive(true);
                    
                }
            player.GetComponent<Renderer>().enabled = true;
        }   
        yield return new WaitForSeconds(delay); //wait for frame delay
        if (frameCounter <= (numberOfFrames - 1) && frameCounter > 0) //if framcounter under limit, add to img seq num
        {
                frameCounter -= 1;
                texture = (Texture)Resources.Load(baseName + frameCounter.ToString("D4"));
        }//end 1 if

        StopCoroutine("Playbackward");
    }//end IEnum for backward


}//end class
