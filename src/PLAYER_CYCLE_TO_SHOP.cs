/*
 * Controls the cycling player in CYCLING_TO_SHOP and CYCLING_AFTER_THIEF. While alive, Update
 * plays the riding frames and moves the player along local z from the vertical axis, unless the
 * matching boost animation is playing. A collision with anything outside a fixed list of names
 * sets killed. From then on, Update finishes any typing text, stops sounds, shows the crash frame,
 * slides the sphere back at the background speed and starts Anothertry, which waits three seconds
 * and reloads the scene. Static killed_once flags survive that reload, so the next load can reset
 * the music once.
 */
using UnityEngine;
using System.Collections;


public class PLAYER_CYCLE_TO_SHOP : MonoBehaviour
{

    public Material[] materials;
    /// <summary>
    /// Static, so all instances share it and it keeps its value across scene reloads.
    /// </summary>
    public static float speed = 1.5f;
	
    public static float framerate = 0.1f;
    float nextframe;
    int frame;
    Vector3 diagonal;
    Vector3 newdiag;
    bool killed;
    string collobject;

    /// <summary>
    /// Boxed copy of SPEED_CONTROL.BGspeed, refreshed every Update and converted back to float for
    /// the death slide.
    /// </summary>
    public System.Object PlayerDeadSpeed;
    /// <summary>
    /// Anothertry sets these just before the reload; because they are static, they are still true
    /// in the new load.
    /// </summary>
    public static bool killed_once;
    public static bool killed_once1;

    public TEXT_CONTROL eviltarget;
    /// <summary>
    /// Per-instance guards that make the death sounds and music resets fire once per scene load.
    /// </summary>
    bool once;
    bool once2;
    bool once3;

    public float position;
    public float offset;
    public Transform sphere;
    public bool reset;
    public GameObject parent;
    public GameObject stranger;

	public virtual void  Awake (){
        if (Application.loadedLevelName == "CYCLING_TO_SHOP")
        {
            MASTER_CONTROL.killedstate = false;
            MASTER_CONTROL.onbike = true;
            // With position 0, the wrap below gives back the starting x: for x = 5, offset is -15,
            // and 20 - |-15 % 40| = 5.
            offset = -20 + transform.position.x;
        }
        else if (Application.loadedLevelName == "CYCLING_AFTER_THIEF")
        {
            MASTER_CONTROL.killedstate = false;
            MASTER_CONTROL.onoldbike = true;
            MASTER_CONTROL.onbike = false;
            offset = -20 + transform.position.x;
        }
	}

    public virtual void Update()
    {
        if (Application.loadedLevelName == "CYCLING_TO_SHOP")
        {
            // Runs on the first frame after a reload caused by death and asks the music to reset
            // once.
            if (killed_once && once2 == false)
            {
                FMODmusicCC.reset_CC = true;
                once2 = true;
            }
        }
        else if (Application.loadedLevelName == "CYCLING_AFTER_THIEF")
        {
            if (killed_once1 && once3 == false)
            {
                FMODmusicBC.reset_BC = true;
                once3 = true;
            }
        }

        PlayerDeadSpeed = SPEED_CONTROL.BGspeed;

        if (killed == false)
        {
            transform.position += Vector3.zero - new Vector3(0, 0, 0);
            ((BoxCollider)collider).center = new Vector3(0.3f, 0, 4.32f);
            ((BoxCollider)collider).size = new Vector3(7.33f, 0.5f, 0.5f);
            if (Application.loadedLevelName == "CYCLING_TO_SHOP")
            {
                framePlay(23, 27);
            }
            if (Application.loadedLevelName == "CYCLING_AFTER_THIEF")
            {
                framePlay(46, 50);
            }

            // An axis value below -0.01 moves the player along +z and a value above 0.01 along -z,
            // at speed units per second; values within 0.01 of zero move nothing. Input is ignored
            // while the parent or stranger boost animation is enabled.
            if (Input.GetAxis("Vertical") < -0.01f)
            {
                if (Application.loadedLevelName == "CYCLING_TO_SHOP")
                {
                    if (!parent.animation["PLAYER_BOOST"].enabled)
                    {
                        transform.position += Vector3.zero;
                        transform.Translate(0, 0, speed * Time.deltaTime);
                    }
                }

                if (Application.loadedLevelName == "CYCLING_AFTER_THIEF")
                {
                    if (!stranger.animation["THIEF_STRANGER_BOOST"].enabled)
                    {

                        transform.position += Vector3.zero;
                        transform.Translate(0, 0, speed * Time.deltaTime);
                    }

                }

            }
            else if (Input.GetAxis("Vertical") > 0.01f)
            {
                if (Application.loadedLevelName == "CYCLING_TO_SHOP")
                {
                    if (!parent.animation["PLAYER_BOOST"].enabled)
                    {
                        transform.position += Vector3.zero;
                        transform.Translate(0, 0, -1 * speed * Time.deltaTime);
                    }
                }
                if (Application.loadedLevelName == "CYCLING_AFTER_THIEF")
                {
                    if (!stranger.animation["THIEF_STRANGER_BOOST"].enabled)
                    {
                        transform.position += Vector3.zero;
                        transform.Translate(0, 0, -1 * speed * Time.deltaTime);
                    }
                }
            }
        }


        if(killed)
        {

            // Each tagged text still in the scene has its typeText coroutine stopped and is
            // completed with finishtypeText.
            if(GameObject.FindWithTag("EVIL_THOUGHT_TEXT") != null)
            {
                eviltarget.StopCoroutine("typeText");
                eviltarget.finishtypeText();
            }

            if(GameObject.FindWithTag("IDEATEXT1") != null)
            {
                ((GameObject.FindWithTag("IDEATEXT1").GetComponent(typeof(TEXT_CONTROL))) as TEXT_CONTROL).StopCoroutine("typeText");
                ((GameObject.FindWithTag("IDEATEXT1").GetComponent(typeof(TEXT_CONTROL))) as TEXT_CONTROL).finishtypeText();
            }
            if(GameObject.FindWithTag("IDEATEXT2") != null)
            {
                ((GameObject.FindWithTag("IDEATEXT2").GetComponent(typeof(TEXT_CONTROL))) as TEXT_CONTROL).StopCoroutine("typeText");
                ((GameObject.FindWithTag("IDEATEXT2").GetComponent(typeof(TEXT_CONTROL))) as TEXT_CONTROL).finishtypeText();
            }
            if(GameObject.FindWithTag("IDEATEXT3") != null)
            {
                ((GameObject.FindWithTag("IDEATEXT3").GetComponent(typeof(TEXT_CONTROL))) as TEXT_CONTROL).StopCoroutine("typeText");
                ((GameObject.FindWithTag("IDEATEXT3").GetComponent(typeof(TEXT_CONTROL))) as TEXT_CONTROL).finishtypeText();
            }
            if(GameObject.FindWithTag("IDEATEXT4") != null)
            {
                ((GameObject.FindWithTag("IDEATEXT4").GetComponent(typeof(TEXT_CONTROL))) as TEXT_CONTROL).StopCoroutine("typeText");
                ((GameObject.FindWithTag("IDEATEXT4").GetComponent(typeof(TEXT_CONTROL))) as TEXT_CONTROL).finishtypeText();
            }
            if(Application.loadedLevelName == "CYCLING_TO_SHOP")
            {
                FMODsound.cycling_off = true;
            }
            else if(Application.loadedLevelName == "CYCLING_AFTER_THIEF")
            {
                FMODsound.oldbike_cycling_off = true;
            }
            // Freezing all constraints holds the player's body still while the scene waits to
            // reload.
            rigidbody.constraints = RigidbodyConstraints.FreezeAll;
            StartCoroutine(Anothertry());
            // framePlay(37, 38) resets at 38, so only frame 37 is drawn; the other scene likewise
            // shows only frame 60.
            if(Application.loadedLevelName == "CYCLING_TO_SHOP") 
            {
                framePlay(37, 38);
            } 
            else if(Application.loadedLevelName == "CYCLING_AFTER_THIEF")
            {
                framePlay(60, 61);
            }

            Vector3 newPosition;
            // The dead player drifts with the background, using the same 40-unit wrap as the
            // obstacles, driven by the boxed BGspeed.
            position = position - System.Convert.ToSingle(PlayerDeadSpeed) * 4 * Time.deltaTime;
            float posoffset = position + offset;
            float absvalue = Mathf.Abs(posoffset % 40);
            if (absvalue < 0) absvalue = 0 + absvalue;
            if (absvalue >= 0) absvalue = 20 - absvalue;
            newPosition = sphere.transform.position;
            newPosition.x = absvalue;
            sphere.transform.position = newPosition;
        }

    }

    /// <summary>
    /// A frame outside bot..top snaps to bot. Every framerate seconds, the method draws the current
    /// frame at y = 1 - frame/64 and steps on, resetting to bot when it reaches top, so top itself
    /// is never drawn. For 23..27 it shows 23, 24, 25 and 26, with frame 23 at y = 0.640625.
    /// </summary>
    public virtual void framePlay(int bot, int top)
    {
        if (frame < bot || frame > top)
        {
            frame = bot;
        }



        if (Time.time > nextframe)
        {
            if (frame < top)
            {
                renderer.material.SetTextureOffset("_MainTex", new Vector2(0, 1 - 0.015625f * frame));
                frame++;
            }
            if (frame >= top)
            {
                frame = bot;
            }
            nextframe = Time.time + framerate;
        }

    }

	public virtual void  OnCollisionEnter ( Collision collision  ) {
		collobject = collision.transform.name;
        // Hitting anything not named here counts as a crash; the listed walls, spawner, idea
        // symbols and gear texts are ignored.
        if (collobject != "IDEA_SYMBOL_SPAWNER" &&
            collobject != "WALL_TOP_MID" &&
            collobject != "WALL_BOT" &&
            collobject != "idea_symbol1" &&
            collobject != "idea_symbol2" &&
            collobject != "idea_symbol3" &&
            collobject != "idea_symbol4" &&
            collobject != "FIRST_GEAR_TEXT" &&
            collobject != "SECOND_GEAR_TEXT" &&
            collobject != "THIRD_GEAR_TEXT" &&
            collobject != "FORTH_GEAR_TEXT")
        {
            // The death music and hit sound fire only on the first crash of this load.
            if(!once)
            {
                FMODmusicDEATH.playdeathmus = true;
                FMODsound.hitbycar = true;
                once = true; 
            }
            killed = true;
            MASTER_CONTROL.killedstate = true;
        }

	}

    
    /// <summary>
    /// Sets the sound-off flags first. After three seconds it raises the static flag for the
    /// current scene and reloads the level; that static flag is what carries the death into the new
    /// load.
    /// </summary>
    public virtual System.Collections.IEnumerator Anothertry()
    {
        FMODsound.stranger_cycling_off = true;
        FMODsound.guide_ambience_off = true;
        FMODsound_car.car_off = true;
        FMODsound.beep_off = true;

        yield return new WaitForSeconds(3);
        if (Application.loadedLevelName == "CYCLING_TO_SHOP"){
            killed_once = true;
        }
        else if (Application.loadedLevelName == "CYCLING_AFTER_THIEF"){
            killed_once1 = true;
        }
        Application.LoadLevel(Application.loadedLevel);
    }

    public virtual void Main()
    {
    }

}
