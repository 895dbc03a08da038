/*
 * Moves the player between scenes through door triggers. OnTriggerEnter sets nextlevel when an
 * object tagged PLAYER enters, but for a set of named doors only while certain MASTER_CONTROL
 * flags hold; Update then branches on the name of whichdoor, sets sound flags and loads the
 * matching scene. Most doors go through a LevelWait coroutine that waits 0.075 seconds, stores an
 * entry name in MASTER_CONTROL.doorEntered and calls Application.LoadLevel; three doors load at
 * once.
 */
using System.Collections;
using UnityEngine;

[System.Serializable]
public class NEXT_PREVIOUS_LEVEL : MonoBehaviour
{
    /// <summary>
    /// Set only in OnTriggerEnter and never cleared by this class, so once true the matching branch
    /// in Update runs on every frame after.
    /// </summary>
    private bool nextlevel;
    /// <summary>
    /// Its name, not this object's, picks the branch in Update, while the trigger checks gate on
    /// this object's own name, so the two can differ.
    /// </summary>
    public GameObject whichdoor;

    public new void Update()
    {
        // Names that match no branch do nothing, even with nextlevel set.
        if (whichdoor.name == "DOOR_APART_IN")
        {
            // The apartment doors and TO_HALLWAY_ABC2 change no sound flags and only start their
            // coroutine.
            if (nextlevel == true)
                StartCoroutine_Auto(LevelWait14());
        }
        else if (whichdoor.name == "DOOR_APART_OUT")
        {
            if (nextlevel == true)
                StartCoroutine_Auto(LevelWait15());
        }
        else if (whichdoor.name == "TO_OUTSIDE_APART")
        {
            if (nextlevel == true)
            {
                // Leaving the apartment block turns guide ambience and the car sound on and stops
                // the football sound; the way back in at TO_HALLWAY_FROM_OUTSIDE does the reverse
                // for ambience and car.
                FMODsound.guide_ambience_on = true;
                FMODsound_football.footballoff = true;
                FMODsound_car.car_off = false;
                StartCoroutine_Auto(LevelWait1());
            }
        }
        else if (whichdoor.name == "TO_HALLWAY_FROM_OUTSIDE")
        {
            if (nextlevel == true)
            {
                FMODsound.guide_ambience_off = true;
                FMODsound_robin.robin_gone = true;
                FMODsound_car.car_off = true;
                StartCoroutine_Auto(LevelWait2());
            }
        }
        else if (whichdoor.name == "TO_SHOP")
        {
            if (nextlevel == true)
            {
                // Both cycling branches, this and THIEF_CHASE, set a music status of 1.5 and
                // switch off guide ambience, car and beep; THIEF_CHASE also ends the shop music.
                FMODmusicCC.CC_STATUS = 1.5f;
                FMODsound.guide_ambience_off = true;
                FMODsound_car.car_off = true;
                FMODsound.beep_off = true;
                StartCoroutine_Auto(LevelWait3());
            }
        }
        else if (whichdoor.name == "THIEF_CHASE")
        {
            if (nextlevel == true)
            {
                FMODsound_SHOP_MUS.shop_mus_off = true;
                FMODmusicBC.BC_STATUS = 1.5f;
                FMODsound.guide_ambience_off = true;
                FMODsound_car.car_off = true;
                FMODsound.beep_off = true;
                StartCoroutine_Auto(LevelWait4());
            }
        }
        else if (whichdoor.name == "SHOP_IN")
        {
            if (nextlevel == true)
            {
                FMODsound.guide_ambience_off = true;
                FMODsound_car.car_off = true;
                // Walking into the shop only turns sounds off; walking out at SHOP_OUT turns guide
                // ambience and the car back on.
                FMODsound.beep_off = true;
                StartCoroutine_Auto(LevelWait5());
            }
        }
        else if (whichdoor.name == "SHOP_OUT")
        {
            if (nextlevel == true)
            {
                FMODsound.guide_ambience_on = true;
                FMODsound_car.car_off = false;
                StartCoroutine_Auto(LevelWait6());
            }
        }
        else if (whichdoor.name == "MUSEUM_IN")
        {
            if (nextlevel == true)
            {
                // MUSEUM_IN and GRAVEYARD_IN share the same sound changes and differ only in the
                // scene their coroutine loads.
                FMODsound.snail_mus_end = true;
                FMODsound.snail_sing_end = true;
                FMODsound.guide_ambience_off = true;
                StartCoroutine_Auto(LevelWait7());
            }
        }
        else if (whichdoor.name == "GRAVEYARD_IN")
        {
            if (nextlevel == true)
            {
                FMODsound.snail_mus_end = true;
                FMODsound.snail_sing_end = true;
                FMODsound.guide_ambience_off = true;
                StartCoroutine_Auto(LevelWait8());
            }
        }
        else if (whichdoor.name == "GRAVEYARD_OUT")
        {
            if (nextlevel == true)
            {
                // Leaving the graveyard turns the guide off rather than just its ambience.
                FMODsound.guide_off = true;
                StartCoroutine_Auto(LevelWait9());
            }
        }
        else if (whichdoor.name == "MUSEUM_MAIN_DOOR_OUT")
        {
            if (nextlevel == true)
            {
                // Leaving by the main door stops the crowd and every painting's sound and brings
                // guide ambience back; TO_SCULPT_ROOM and TO_HALLWAY_ABC stop the paintings and
                // the janitor footsteps instead.
                FMODsound_crowd.crowd_off = true;
                FMODsound_DALI.dali_off = true;
                FMODsound_PICASSO.picasso_off = true;
                FMODsound_POLLOCK.pollock_off = true;
                FMODsound_STARRY.starry_off = true;
                FMODsound_MARILYN.marilyn_off = true;
                FMODsound.guide_ambience_on = true;
                StartCoroutine_Auto(LevelWait10());
            }
        }
        else if (whichdoor.name == "TO_SCULPT_ROOM")
        {
            if (nextlevel == true)
            {
                FMODsound.janitor_walking_end = true;
                FMODsound_DALI.dali_off = true;
                FMODsound_PICASSO.picasso_off = true;
                FMODsound_POLLOCK.pollock_off = true;
                FMODsound_STARRY.starry_off = true;
                FMODsound_MARILYN.marilyn_off = true;
                StartCoroutine_Auto(LevelWait11());
            }
        }
        else if (whichdoor.name == "TO_MAIN_GALLERY_FROM_SCULPT_ROOM")
        {
            if (nextlevel == true)
            {
                // These three doors skip the 0.075 second wait and set doorEntered themselves
                // before loading.
                MASTER_CONTROL.doorEntered = "TO_MAIN_GALLERY_FROM_SCULPT_ROOM";
                Application.LoadLevel("MAIN_GALLERY");
            }
        }
        else if (whichdoor.name == "TO_HALLWAY_ABC")
        {
            if (nextlevel == true)
            {
                FMODsound.janitor_walking_end = true;
                FMODsound_DALI.dali_off = true;
                FMODsound_PICASSO.picasso_off = true;
                FMODsound_POLLOCK.pollock_off = true;
                FMODsound_STARRY.starry_off = true;
                FMODsound_MARILYN.marilyn_off = true;
                StartCoroutine_Auto(LevelWait12());
            }
        }
        else if (whichdoor.name == "TO_MAIN_GALLERY_FROM_HALLWAY")
        {
            if (nextlevel == true)
            {
                MASTER_CONTROL.doorEntered = "TO_MAIN_GALLERY_FROM_HALLWAY";
                Application.LoadLevel("MAIN_GALLERY");
            }
        }
        else if (whichdoor.name == "TO_MONA_ROOM")
        {
            if (nextlevel == true)
            {
                MASTER_CONTROL.doorEntered = "TO_MONA_ROOM";
                Application.LoadLevel("MONA_ROOM");
            }
        }
        else if (whichdoor.name == "TO_HALLWAY_ABC2")
        {
            if (nextlevel == true)
                StartCoroutine_Auto(LevelWait13());
        }
        else if (whichdoor.name == "SECRET_DOOR")
        {
            if (nextlevel == true)
            {
                FMODsound_crowd.crowd_off = true;
                StartCoroutine_Auto(LevelWait16());
            }
        }
    }

    public new void OnTriggerEnter(Collider col)
    {
        // Any door whose name is not in this list opens for any collider tagged PLAYER; each
        // listed name has its own branch below with extra conditions, and a listed door whose
        // conditions fail does nothing.
        if (gameObject.name != "TO_OUTSIDE_APART" && gameObject.name != "SECRET_DOOR" && gameObject.name != "NEW_LEVEL_TO_SHOP" && gameObject.name != "NEW_LEVEL_CHASE_THIEF" && gameObject.name != "NEW_LEVEL_INTO_SHOP" && gameObject.name != "TO_OUTSIDE_SHOP" && gameObject.name != "NEW_LEVEL_INTO_MUESUM" && gameObject.name != "NEW_LEVEL_GRAVEYARD" && gameObject.name != "MUSEUM_MAIN_DOOR_OUT" && gameObject.name != "TO_SCULPT_ROOM" && gameObject.name != "TO_HALLWAY_ABC")
        {
            if (col.gameObject.tag == "PLAYER")
                nextlevel = true;
        }
        else if (gameObject.name == "TO_OUTSIDE_APART" && MASTER_CONTROL.got_keys == true)
        {
            if (col.gameObject.tag == "PLAYER")
                nextlevel = true;
        }
        else if (gameObject.name == "NEW_LEVEL_TO_SHOP" && MASTER_CONTROL.onbike == true)
        {
            // The ride to the shop needs the player on the bike, the thief chase needs the old
            // bike and the milk, and walking into the shop needs neither bike.
            if (col.gameObject.tag == "PLAYER")
                nextlevel = true;
        }
        else if (gameObject.name == "NEW_LEVEL_CHASE_THIEF" && MASTER_CONTROL.onoldbike == true && MASTER_CONTROL.gotmilk == true)
        {
            if (col.gameObject.tag == "PLAYER")
                nextlevel = true;
        }
        else if (gameObject.name == "NEW_LEVEL_INTO_SHOP" && (MASTER_CONTROL.onbike != true && MASTER_CONTROL.onoldbike != true))
        {
            if (col.gameObject.tag == "PLAYER")
                nextlevel = true;
        }
        else if (gameObject.name == "TO_OUTSIDE_SHOP" && MASTER_CONTROL.gotmilk == true && MASTER_CONTROL.paidformilk == true)
        {
            // TO_OUTSIDE_SHOP opens when gotmilk and paidformilk agree: both true passes here,
            // both false passes in the next branch, while milk taken but not paid, or the reverse,
            // matches neither and the door stays shut.
            if (col.gameObject.tag == "PLAYER")
                nextlevel = true;
        }
        else if (gameObject.name == "TO_OUTSIDE_SHOP" && (MASTER_CONTROL.gotmilk != true && MASTER_CONTROL.paidformilk != true))
        {
            if (col.gameObject.tag == "PLAYER")
                nextlevel = true;
        }
        else if (gameObject.name == "NEW_LEVEL_GRAVEYARD" && (MASTER_CONTROL.onbike != true && MASTER_CONTROL.onoldbike != true && BICYCLE_SCRIPT.inrange != true))
        {
            // The graveyard and museum entrances also need BICYCLE_SCRIPT.inrange false, so the
            // player must be off the bike and out of its range; the museum adds gotticket.
            if (col.gameObject.tag == "PLAYER")
                nextlevel = true;
        }
        else if (gameObject.name == "NEW_LEVEL_INTO_MUESUM" && (MASTER_CONTROL.onbike != true && MASTER_CONTROL.onoldbike != true && BICYCLE_SCRIPT.inrange != true && MASTER_CONTROL.gotticket == true))
        {
            if (col.gameObject.tag == "PLAYER")
                nextlevel = true;
        }
        else if (gameObject.name == "SECRET_DOOR" && (MASTER_CONTROL.eyesclosed != true && MASTER_CONTROL.secretdoorfound == true))
        {
            // The secret door needs to be found and the eyes open; the sculpt room and hallway
            // need janitor_exists false, and the main door needs maindoorjammed false.
            if (col.gameObject.tag == "PLAYER")
                nextlevel = true;
        }
        else if (gameObject.name == "TO_SCULPT_ROOM" && MASTER_CONTROL.janitor_exists != true)
        {
            if (col.gameObject.tag == "PLAYER")
                nextlevel = true;
        }
        else if (gameObject.name == "TO_HALLWAY_ABC" && MASTER_CONTROL.janitor_exists != true)
        {
            if (col.gameObject.tag == "PLAYER")
                nextlevel = true;
        }
        else if (gameObject.name == "MUSEUM_MAIN_DOOR_OUT" && MASTER_CONTROL.maindoorjammed != true)
        {
            if (col.gameObject.tag == "PLAYER")
                nextlevel = true;
        }
    }

    public IEnumerator LevelWait1()
    {
        // The short wait runs before doorEntered is written and the scene loads; sound flags were
        // already set in Update.
        yield return new WaitForSeconds(0.075f);
        // doorEntered is static, so it keeps this value into the loaded scene.
        MASTER_CONTROL.doorEntered = "TO_OUTSIDE_APART";
        Application.LoadLevel("OUTSIDE_APART");
    }

    public IEnumerator LevelWait2()
    {
        yield return new WaitForSeconds(0.075f);
        MASTER_CONTROL.doorEntered = "TO_HALLWAY_FROM_OUTSIDE";
        Application.LoadLevel("HALLWAY");
    }

    public IEnumerator LevelWait3()
    {
        yield return new WaitForSeconds(0.075f);
        // The player's position is stored in bikevector before the cycling scene loads.
        MASTER_CONTROL.bikevector = GameObject.FindWithTag("PLAYER").transform.position;
        MASTER_CONTROL.doorEntered = "TO_SHOP";
        Application.LoadLevel("CYCLING_TO_SHOP");
    }

    public IEnumerator LevelWait4()
    {
        yield return new WaitForSeconds(0.075f);
        // Same as LevelWait3 but for the thief chase, whose entry name matches the scene name.
        MASTER_CONTROL.bikevector = GameObject.FindWithTag("PLAYER").transform.position;
        MASTER_CONTROL.doorEntered = "CYCLING_AFTER_THIEF";
        Application.LoadLevel("CYCLING_AFTER_THIEF");
    }

    public IEnumerator LevelWait5()
    {
        yield return new WaitForSeconds(0.075f);
        MASTER_CONTROL.doorEntered = "SHOP";
        Application.LoadLevel("SHOP");
    }

    public IEnumerator LevelWait6()
    {
        yield return new WaitForSeconds(0.075f);
        MASTER_CONTROL.doorEntered = "TO_OUTSIDE_SHOP";
        Application.LoadLevel("OUTSIDE_SHOP");
    }

    public IEnumerator LevelWait7()
    {
        yield return new WaitForSeconds(0.075f);
        MASTER_CONTROL.doorEntered = "MAIN_GALLERY";
        Application.LoadLevel("MAIN_GALLERY");
    }

    public IEnumerator LevelWait8()
    {
        yield return new WaitForSeconds(0.075f);
        MASTER_CONTROL.doorEntered = "GRAVEYARD";
        Application.LoadLevel("GRAVEYARD");
    }

    public IEnumerator LevelWait9()
    {
        yield return new WaitForSeconds(0.075f);
        // LevelWait9 and LevelWait10 load the same scene, OUTSIDE_G&M, with different entry names,
        // so it is reached from the graveyard and from the museum main door under separate names.
        MASTER_CONTROL.doorEntered = "OUTSIDE_G&M";
        Application.LoadLevel("OUTSIDE_G&M");
    }

    public IEnumerator LevelWait10()
    {
        yield return new WaitForSeconds(0.075f);
        MASTER_CONTROL.doorEntered = "MUSEUM_MAIN_DOOR_OUT";
        Application.LoadLevel("OUTSIDE_G&M");
    }

    public IEnumerator LevelWait11()
    {
        yield return new WaitForSeconds(0.075f);
        MASTER_CONTROL.doorEntered = "TO_SCULPT_ROOM";
        Application.LoadLevel("SCULPT_ROOM");
    }

    public IEnumerator LevelWait12()
    {
        yield return new WaitForSeconds(0.075f);
        // LevelWait12 and LevelWait13 both load MUSEUM_HALLWAY_ABC, told apart only by
        // doorEntered.
        MASTER_CONTROL.doorEntered = "TO_HALLWAY_ABC";
        Application.LoadLevel("MUSEUM_HALLWAY_ABC");
    }

    public IEnumerator LevelWait13()
    {
        yield return new WaitForSeconds(0.075f);
        MASTER_CONTROL.doorEntered = "TO_HALLWAY_ABC2";
        Application.LoadLevel("MUSEUM_HALLWAY_ABC");
    }

    public IEnumerator LevelWait14()
    {
        yield return new WaitForSeconds(0.075f);
        MASTER_CONTROL.doorEntered = "HALLWAY";
        Application.LoadLevel("HALLWAY");
    }

    public IEnumerator LevelWait15()
    {
        yield return new WaitForSeconds(0.075f);
        MASTER_CONTROL.doorEntered = "APARTMENT";
        Application.LoadLevel("APARTMENT");
    }

    public IEnumerator LevelWait16()
    {
        yield return new WaitForSeconds(0.075f);
        // The secret door's entry name differs from the JANITOR_INSTALLATION scene it loads.
        MASTER_CONTROL.doorEntered = "SECRET_DOOR";
        Application.LoadLevel("JANITOR_INSTALLATION");
    }

    public new void Main()
    {
    }
}
