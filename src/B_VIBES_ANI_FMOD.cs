/*
 * Plays a ripple animation on this surface's "_VIBES" texture when something collides with it, and
 * in the APARTMENT scene raises one FMODsoundVIBES sound flag chosen by the object's name. Update
 * runs a state machine held in madecontact and index: six start frames, a two-frame loop that
 * continues while the static vibbing_b is true, then six end frames, each shown for about
 * framerate seconds. At the start of contact the texture offset is placed from the player's
 * position relative to the surface, clamped at its edges. A new cycle needs contact to end and
 * vibbing_b to be false first.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
[Serializable]
public class B_VIBES_ANI_FMOD : MonoBehaviour
{
    public GameObject player;
    public Transform locater;
    private float x;
    private float y;
    public float MainX;
    public float MainY;
    private bool maponce;
    private float framerate;
    private float nextframe;
    private float attack;
    private float decay;
    private float soundlenght0;
    private float looplenght;
    private string loopswitch;
    /// <summary>
    /// Indexed by the frame numbers in vibestart, vibemid and vibeend, so it needs at least 14
    /// entries.
    /// </summary>
    public Texture[] textures;
    private bool contact;
    private bool nocontact;
    private bool once;
    private bool audonce;
    private bool aniover;
    /// <summary>
    /// "start" waits for contact, "yes" runs the start and loop frames, "midbreak" hands over to
    /// the end frames, and "reset" waits for contact to end before going back to "start".
    /// </summary>
    private string madecontact;
    /// <summary>
    /// Texture numbers per phase: index 0–5 walks vibestart, 6 and 7 alternate through vibemid, and
    /// 8–13 walk vibeend.
    /// </summary>
    private UnityScript.Lang.Array vibestart;
    private UnityScript.Lang.Array vibemid;
    private UnityScript.Lang.Array vibeend;
    private int index;
    private int frame;
    private float timecheck;
    private float poo;
    /// <summary>
    /// Shared by all instances: while true the sound block is skipped, the loop keeps going and the
    /// reset to "start" waits.
    /// </summary>
    [NonSerialized]
    public static bool vibbing_b;
    public float tweek;
    public B_VIBES_ANI_FMOD()
    {
        framerate = 0.016666668f;
        attack = framerate;
        decay = framerate;
        soundlenght0 = 3f;
        loopswitch = "yes";
        nocontact = true;
        aniover = true;
        madecontact = "start";
        vibestart = new UnityScript.Lang.Array(new object[]{0, 1, 2, 3, 4, 5});
        vibemid = new UnityScript.Lang.Array(new object[]{6, 7});
        vibeend = new UnityScript.Lang.Array(new object[]{8, 9, 10, 11, 12, 13});
    }
    public void OnEnable()
    {
        this.frame = 0;
        // Shows texture 0 and restarts the state machine at "reset", which still needs contact to
        // end before a new cycle.
        renderer.material.SetTexture("_VIBES", textures[frame]);
        once = false;
        index = 0;
        madecontact = "reset";
    }
    public void Awake()
    {
        player = GameObject.FindWithTag("PLAYER");
    }
    public virtual void Update()
    {
        // Tiles the texture localScale * 10 times on each axis, the same size measure the edge
        // checks below use (half-extent localScale * 10 / 2).
        renderer.material.SetTextureScale("_VIBES", new Vector2(transform.localScale.x * 10, transform.localScale.z * 10));
        if (!vibbing_b)
        {
            // audonce lets the sound fire once per contact cycle. It is set even outside the
            // APARTMENT scene and cleared only by the reset step at the end of Update.
            if (contact && !audonce)
            {
                // One flag is raised, picked by the object's name; a name not in the list plays
                // nothing.
                if (Application.loadedLevelName == "APARTMENT")
                {
                    if (gameObject.name == "TV_AUD")
                    {
                        FMODsoundVIBES.tvbang_on = true;
                    }
                    else
                    {
                        if (gameObject.name == "COFFEETABLE_AUD")
                        {
                            FMODsoundVIBES.coffeetablebang_on = true;
                        }
                        else
                        {
                            if (gameObject.name == "COUCH_AUD")
                            {
                                FMODsoundVIBES.couchbang_on = true;
                            }
                            else
                            {
                                if (gameObject.name == "BED_AUD")
                                {
                                    FMODsoundVIBES.bedbang_on = true;
                                }
                                else
                                {
                                    if (gameObject.name == "DRAWER_AUD")
                                    {
                                        FMODsoundVIBES.drawerbang_on = true;
                                    }
                                    else
                                    {
                                        if (gameObject.name == "BOOKSHELF_AUD")
                                        {
                                            FMODsoundVIBES.bookshelfbang_on = true;
                                        }
                                        else
                                        {
                                            if (gameObject.name == "CHAIR_AUD")
                                            {
                                                FMODsoundVIBES.chairbang_on = true;
                                            }
                                            else
                                            {
                                                if (gameObject.name == "SINK_AUD")
                                                {
                                                    FMODsoundVIBES.sinkbang_on = true;
                                                }
                                                else
                                                {
                                                    if (gameObject.name == "COOKER_AUD")
                                                    {
                                                        FMODsoundVIBES.cookerbang_on = true;
                                                    }
                                                    else
                                                    {
                                                        if (gameObject.name == "KITCHEN_TABLE_AUD")
                                                        {
                                                            FMODsoundVIBES.kitchenbang_on = true;
                                                        }
                                                        else
                                                        {
                                                            if (gameObject.name == "WALL_RIGHT_AUD")
                                                            {
                                                                FMODsoundVIBES.b_apartwallbang_on = true;
                                                            }
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                    // Checked on every contact in this scene, whatever surface was hit;
                    // audiofinished then turns the ambience off after a delay.
                    if (KEYS_IN_RANGE.keys_in_range)
                    {
                        FMODsoundVIBES.keys_on = true;
                        MASTER_CONTROL.got_keys = true;
                        StartCoroutine(audiofinished());
                    }
                }

                audonce = true;
            }
        }

        // aniover is cleared in the same Update once the start sequence begins, so the offset is
        // normally fixed on the first contact frame and stays put while the animation plays.
        if (contact && !maponce && aniover)
        {
            // Player inside both extents: the offset follows the player directly on both axes.
            if (!((player.transform.position.z > transform.position.z + transform.localScale.z * 10 / 2)))
            {
                if (!((player.transform.position.z < transform.position.z - transform.localScale.z * 10 / 2)))
                {
                    if (!((player.transform.position.x > transform.position.x + transform.localScale.x * 10 / 2)))
                    {
                        if (!((player.transform.position.x < transform.position.x - transform.localScale.x * 10 / 2)))
                        {
                            if (gameObject.name == "HALLWAY_C_BOT_AX8")
                            {
                                // Worked example without tweek, scale x 1 (half-extent 5): a
                                // player at the centre gives x = 0 - 4.5 = -4.5, at the +x edge -5
                                // - 4.5 = -9.5, at the -x edge 5 - 4.5 = 0.5. These match the
                                // clamped values below, so the offset is continuous at the edges.
                                // tweek shifts both axes for this one named surface.
                                x = (player.transform.position.x - transform.position.x) * -1 - (transform.localScale.x * 10 / 2 - 0.5f) + tweek;
                                y = (player.transform.position.z - transform.position.z) * -1 - (transform.localScale.z * 10 / 2 - 0.5f) + tweek;
                            }
                            else
                            {
                                if (gameObject.name != "HALLWAY_C_BOT_AX8")
                                {
                                    x = (player.transform.position.x - transform.position.x) * -1 - (transform.localScale.x * 10 / 2 - 0.5f);
                                    y = (player.transform.position.z - transform.position.z) * -1 - (transform.localScale.z * 10 / 2 - 0.5f);
                                }
                            }

                            renderer.material.SetTextureOffset("_VIBES", new Vector2(x, y));
                        }
                    }
                }
            }


            // Outside the extents the crossed axis is clamped to its edge value, -(size - 0.5) on
            // the positive side and 0.5 on the negative, while the other axis keeps following the
            // player. The corner cases run last and overwrite both axes.
            if (!((player.transform.position.z <= transform.position.z + transform.localScale.z * 10 / 2)))
            {
                x = (player.transform.position.x - transform.position.x) * -1 - (transform.localScale.x * 10 / 2 - 0.5f);
                y = (transform.localScale.z * 10 - 0.5f) * -1;
                renderer.material.SetTextureOffset("_VIBES", new Vector2(x, y));
            }


            if (!((player.transform.position.z >= transform.position.z - transform.localScale.z * 10 / 2)))
            {
                x = (player.transform.position.x - transform.position.x) * -1 - (transform.localScale.x * 10 / 2 - 0.5f);
                y = 0.5f;
                renderer.material.SetTextureOffset("_VIBES", new Vector2(x, y));
            }


            if (!((player.transform.position.x <= transform.position.x + transform.localScale.x * 10 / 2)))
            {
                x = (transform.localScale.x * 10 - 0.5f) * -1;
                y = (player.transform.position.z - transform.position.z) * -1 - (transform.localScale.z * 10 / 2 - 0.5f);
                renderer.material.SetTextureOffset("_VIBES", new Vector2(x, y));
            }


            if (!((player.transform.position.x >= transform.position.x - transform.localScale.x * 10 / 2)))
            {
                x = 0.5f;
                y = (player.transform.position.z - transform.position.z) * -1 - (transform.localScale.z * 10 / 2 - 0.5f);
                renderer.material.SetTextureOffset("_VIBES", new Vector2(x, y));
            }


            if (!((player.transform.position.z <= transform.position.z + transform.localScale.z * 10 / 2)))
            {
                if (!((player.transform.position.x <= transform.position.x + transform.localScale.x * 10 / 2)))
                {
                    x = (transform.localScale.x * 10 - 0.5f) * -1;
                    y = (transform.localScale.z * 10 - 0.5f) * -1;
                    renderer.material.SetTextureOffset("_VIBES", new Vector2(x, y));
                }
            }


            if (!((player.transform.position.z >= transform.position.z - transform.localScale.z * 10 / 2)))
            {
                if (!((player.transform.position.x >= transform.position.x - transform.localScale.x * 10 / 2)))
                {
                    x = 0.5f;
                    y = 0.5f;
                    renderer.material.SetTextureOffset("_VIBES", new Vector2(x, y));
                }
            }


            if (!((player.transform.position.z <= transform.position.z + transform.localScale.z * 10 / 2)))
            {
                if (!((player.transform.position.x >= transform.position.x - transform.localScale.x * 10 / 2)))
                {
                    x = 0.5f;
                    y = (transform.localScale.z * 10 - 0.5f) * -1;
                    renderer.material.SetTextureOffset("_VIBES", new Vector2(x, y));
                }
            }


            if (!((player.transform.position.z >= transform.position.z - transform.localScale.z * 10 / 2)))
            {
                if (!((player.transform.position.x <= transform.position.x + transform.localScale.x * 10 / 2)))
                {
                    x = (transform.localScale.x * 10 - 0.5f) * -1;
                    y = 0.5f;
                    renderer.material.SetTextureOffset("_VIBES", new Vector2(x, y));
                }
            }
        }

        // && binds tighter than ||, so once madecontact is "yes" this runs with or without
        // contact.
        if (contact && madecontact == "start" || madecontact == "yes")
        {
            aniover = false;
            if (!((Time.time <= nextframe)))
            {
                // loopswitch ends up "yes" only while vibbing_b is true, otherwise "midbreak",
                // which the next loop frame copies into madecontact to leave the loop.
                loopswitch = "yes";
                if (!vibbing_b)
                {
                    loopswitch = "midbreak";
                }
            }

            if (!((Time.time <= nextframe)) && index <= 5)
            {
                frame = Boo.Lang.Runtime.RuntimeServices.UnboxInt32(vibestart[index]);
                renderer.material.SetTexture("_VIBES", textures[frame]);
                index++;
                once = true;
                madecontact = "yes";
                nextframe = Time.time + framerate;
            }
            else
            {
                // Frames 6 and 7 ping-pong: index 6 steps up to 7 and index 7 steps back to 6
                // until madecontact takes "midbreak".
                if (!((Time.time <= nextframe)) && index == 6)
                {
                    frame = Boo.Lang.Runtime.RuntimeServices.UnboxInt32(vibemid[index - 6]);
                    renderer.material.SetTexture("_VIBES", textures[frame]);
                    index++;
                    once = true;
                    madecontact = loopswitch;
                    nextframe = Time.time + framerate;
                }
                else
                {
                    if (!((Time.time <= nextframe)) && index == 7)
                    {
                        frame = Boo.Lang.Runtime.RuntimeServices.UnboxInt32(vibemid[index - 6]);
                        renderer.material.SetTexture("_VIBES", textures[frame]);
                        index--;
                        once = true;
                        madecontact = loopswitch;
                        nextframe = Time.time + framerate;
                    }
                }
            }
        }

        // Runs during any contact, or after contact once the loop has broken out and vibbing_b is
        // false. When the block above has just advanced, it pushed nextframe forward, so this one
        // cannot show a second frame in the same Update.
        if (contact || !contact && madecontact == "midbreak" && !vibbing_b)
        {
            // Jumps from either loop frame straight into the end sequence.
            if (index == 6 && madecontact == "midbreak" || index == 7 && madecontact == "midbreak")
            {
                index = 8;
            }

            if (!((Time.time <= nextframe)) && index >= 8 && index < 13)
            {
                frame = Boo.Lang.Runtime.RuntimeServices.UnboxInt32(vibeend[index - 8]);
                renderer.material.SetTexture("_VIBES", textures[frame]);
                index++;
                nextframe = Time.time + framerate;
            }

            // After the last end frame the cycle resets, and the return leaves the step back to
            // "start" for a later Update.
            if (!((Time.time <= nextframe)) && index == 13)
            {
                frame = Boo.Lang.Runtime.RuntimeServices.UnboxInt32(vibeend[index - 8]);
                renderer.material.SetTexture("_VIBES", textures[frame]);
                once = false;
                index = 0;
                madecontact = "reset";
                return;
            }
        }


        // Rearms the sound and the offset placement. Because it needs contact to have ended,
        // holding contact after a cycle does not replay it.
        if (!contact && madecontact == "reset" && !vibbing_b)
        {
            madecontact = "start";
            audonce = false;
            aniover = true;
        }
    }
    public void OnCollisionEnter(
        Collision col
    )
    {
        contact = true;
        nocontact = false;
        // Only the first contact point is used. Unity's Vector3 == compares within a small
        // tolerance, so only near axis-aligned normals move the locater: along x it takes the
        // point with z raised by 0.2, along z the point with x lowered by 0.25. Any other normal
        // leaves it where it was.
        if (col.contacts[0].normal == new Vector3(-1, 0, 0) || col.contacts[0].normal == new Vector3(1, 0, 0))
        {
            // Transform.position returns a copy, so each axis is changed on the copy and written
            // back.
            Vector3 position = locater.position;
            position.x = col.contacts[0].point.x;
            locater.position = position;
            position = locater.position;
            position.z = col.contacts[0].point.z + 0.2f;
            locater.position = position;
        }
        else
        {
            if (col.contacts[0].normal == new Vector3(0, 0, -1) || col.contacts[0].normal == new Vector3(0, 0, 1))
            {
                Vector3 position = locater.position;
                position.x = col.contacts[0].point.x - 0.25f;
                locater.position = position;
                position = locater.position;
                position.z = col.contacts[0].point.z;
                locater.position = position;
            }
        }
    }
    public void OnCollisionExit(
        Collision col
    )
    {
        contact = false;
        nocontact = true;
        maponce = false;
    }
    /// <summary>
    /// Re-reads the loaded level after 0.75 s and turns off that scene's ambience and eyes-closed
    /// trigger.
    /// </summary>
    public virtual System.Collections.IEnumerator audiofinished()
    {
        yield return new WaitForSeconds(0.75f);
        if (Application.loadedLevelName == "MUSEUM_HALLWAY_ABC")
        {
            FMODsound.ambience_off = true;
            EYES_CLOSED_MASTER.eyesclosedtrigger = false;
        }
        else
        {
            if (Application.loadedLevelName == "APARTMENT")
            {
                FMODsound.apart_ambience_off = true;
                APART_EYES_CLOSED_MASTER.APARTeyesclosedtrigger = false;
            }
        }
    }
    public void Main()
    {
        looplenght = 10f;
    }
}
