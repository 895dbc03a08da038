using UnityEngine;
using System.Collections;

[System.Serializable]

public class PNG_SEQ_A : MonoBehaviour
{
    public string folderName;
    public string imageSequenceName;
    public int numberOfFrames;
    string baseName;
    private int frameCounter = 0;
    private bool endonce = false;
    private bool once = false;
    private Texture texture;
    private Material goMaterial;

    public virtual void Awake()
    {
        goMaterial = GetComponent<Renderer>().material;
        baseName = folderName + "/" + imageSequenceName;
    }//end Awake

    public virtual void Start()
    {
        // Frames load from Resources as folder/name plus a four-digit index: 0000, 0001 and so on.
        texture = (Texture)Resources.Load(baseName + "0000");
    }
    public virtual void Update()
    {
        //play if True and framcounter is below max frame number
        if (INSTALLATION_MASTER.startpng && frameCounter < (numberOfFrames - 1))
        {
            if (!once)
            {
                once = true;
            }//end once
            // A new Play starts on every Update while the flag holds. Each one waits 0.016 s and
            // then advances one frame, so several can be pending at once.
            StartCoroutine("Play", 0.016f); //will yield frame delay
            goMaterial.mainTexture = texture;
        }//end 1 if
        else if (frameCounter == (numberOfFrames - 1)&& !endonce)
        {   
            if (once)
            {
                once = false;
            }//end once
            FMODsound.teleport_off = true;
            goMaterial.mainTexture = texture;
            StartCoroutine(load_endcredits());
            endonce = true;
        }

    }//end vid Update


    public virtual IEnumerator Play(float delay)
    {
        yield return new WaitForSeconds(delay); //wait for frame delay
        if (frameCounter < (numberOfFrames - 1)) //if framcounter under limit, add to img seq num
        {
            // Maps counter 0..209 onto 0..7 for the sound parameter, and InverseLerp clamps
            // anything above 209 to 7. Example: frame 105 gives about 3.52.
            FMODsound.teleport_seek = Mathf.Lerp(0f, 7f, Mathf.InverseLerp(0f, 209f, frameCounter));
            frameCounter += 1;
            texture = (Texture)Resources.Load(baseName + frameCounter.ToString("D4"));
        }//end 1 if

        StopCoroutine("Play");
    }//end IEnum play,

    public virtual IEnumerator load_endcredits()
    {
        // fadeout is raised before the 2.5 s wait so the fade plays before the scene changes.
        MASTER_CONTROL.fadeout = true;
        yield return new WaitForSeconds(2.5f);
        Application.LoadLevel("END_CREDITS");
    }//end ie
}//end class
