using UnityEngine;
using System.Collections;

[System.Serializable]

public class PNG_SEQ_EYE_B : MonoBehaviour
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

    static public bool eyeopenB;
    static public bool eyeclosedB;
    public int i;

    public virtual void Awake()
    {
        goMaterial = GetComponent<Renderer>().material;
        baseName = folderName + "/" + imageSequenceName;
    }//end Awake

    public virtual void Start()
    {
        texture = (Texture)Resources.Load(baseName + "0000");
    }//end void start
    /// <summary>
    /// Same flow as the A sequence, but it only hides or shows its own renderer. eyeopenB takes
    /// priority.
    /// </summary>
    public virtual void LateUpdate()
    {

        if(eyeopenB)
        {
            StartCoroutine("Playbackward", 0.016f);
            goMaterial.mainTexture = texture;
        }
        else if(eyeclosedB)
        {
            StartCoroutine("Playforward", 0.016f);
            goMaterial.mainTexture = texture;
        }


    }//end vid Update

    //IE for playing from beginning to end
    public virtual IEnumerator Playforward(float delay)
    {
        // At frame 3, eyeclosedB is cleared so no new forward steps start, and this surface is
        // hidden. Steps already pending still advance.
        if(frameCounter == 3)
        {
            eyeclosedB = false;
            GetComponent<Renderer>().enabled = false;
        }
        yield return new WaitForSeconds(delay); //wait for frame delay
        if (frameCounter < (numberOfFrames - 1)) //if framcounter under limit, add to img seq num
        {
            frameCounter += 1;
            texture = (Texture)Resources.Load(baseName + frameCounter.ToString("D4"));
        }//end 1 if

        StopCoroutine("Playforward");
    }//end IEnum for playing


    //IE for playing from end to beginning
    public virtual IEnumerator Playbackward(float delay)
    {
        // Frame 0 ends the opening, so no more backward steps are requested.
        if(frameCounter == 0)
        {
            eyeopenB = false;
        }
        // Passing frame 3 backward makes the surface visible again.
        if(frameCounter == 3)
        {
            GetComponent<Renderer>().enabled = true;
        }
        // The counter never drops below 0, because the step back needs frameCounter > 0.
        yield return new WaitForSeconds(delay); //wait for frame delay
        if (frameCounter <= (numberOfFrames - 1) && frameCounter > 0) //if framcounter under limit, add to img seq num
        {
                frameCounter -= 1;
                texture = (Texture)Resources.Load(baseName + frameCounter.ToString("D4"));
        }//end 1 if


        StopCoroutine("Playbackward");
    }//end IEnum for backward


}//end class
