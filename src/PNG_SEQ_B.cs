using UnityEngine;
using System.Collections;

[System.Serializable]

public class PNG_SEQ_B : MonoBehaviour
{
    public string folderName;
    public string imageSequenceName;
    public int numberOfFrames;
    string baseName;
    private int frameCounter = 0;
    private Texture texture;
    private Material goMaterial;

    public virtual void Awake()
    {
        goMaterial = GetComponent<Renderer>().material;
        baseName = folderName + "/" + imageSequenceName;        
    }//end Awake

    public virtual void Start()
    {
        // The first frame is folder/name + "0000". Later frames use the same four-digit pattern.
        texture = (Texture)Resources.Load(baseName + "0000");
    }
    public virtual void Update()
    {

        // With numberOfFrames of 1 or less nothing ever plays.
        if(INSTALLATION_MASTER.startpng && frameCounter < (numberOfFrames - 1))//play if True and framcounter is below max frame number
        {
            // Started on every Update while the flag holds. Each run advances one frame after
            // 0.016 s and stops at numberOfFrames-1, which then stays on screen.
            StartCoroutine("Play", 0.016f); //will yield frame delay
            goMaterial.mainTexture = texture;
        }//end 1 if
    }//end vid Update

    public virtual IEnumerator Play(float delay)
    {
        yield return new WaitForSeconds(delay); //wait for frame delay
        if (frameCounter < (numberOfFrames - 1)) //if framcounter under limit, add to img seq num
        {
            frameCounter += 1;
            texture = (Texture)Resources.Load(baseName + frameCounter.ToString("D4"));
        }//end 1 if

        StopCoroutine("Play");
    }//end IEnum

}//end class
