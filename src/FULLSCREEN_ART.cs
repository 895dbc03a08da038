/*
 * Switches between the gallery view and a fullscreen painting, driven each frame by the static
 * flag off. When off becomes true, the player's bench picks a pair of art renderers to show, the
 * world renderers are hidden, the text targets are finished and that painting is marked as viewed;
 * when off becomes false the swap is reversed. once and once1 make each branch run a single time
 * per change of off. Once all five paintings are seen, heresjohnny jams the main door and spawns
 * the janitor.
 */
using UnityEngine;
using System.Collections;
using System.Linq;

[System.Serializable]
public class FULLSCREEN_ART : MonoBehaviour
{
    public GameObject[] turworldnoff;
    public GameObject[] turnarton;
    public static bool off;
    private int artnum;
    public bool once=false;
    public bool once1;

    /// <summary>
    /// One slot per painting: it holds 1 until that painting is seen, then its artnum, so all five
    /// seen reads {0,2,4,6,8}.
    /// </summary>
    private int[] viewed;
    public static bool janitorcreated=false;
    public GameObject janitor_prefab;
    public TEXT_CONTROL pollocktarget;
    public TEXT_CONTROL warholtarget;
    public TEXT_CONTROL doorjammedtarget;

    void Awake()
    {
        viewed = new int[]{1,1,1,1,1};
    }

    public void LateUpdate()
    {
        // Slots 10 and 11 fall back to placeholders when the cart or janitor is absent, so the
        // 13-entry loops below still have objects to toggle.
        if (GameObject.FindWithTag("CART") == null)
        {
            turworldnoff[10] = GameObject.FindWithTag("CART_PLACEHOLDER");

        }
        if (GameObject.FindWithTag("JANITOR") == null)
        {
            turworldnoff[11] = GameObject.FindWithTag("JANITOR_PLACEHOLDER");

        }
        // it's off and has been toggled
        if (off && !once)
        {


            

            // Each bench sets artnum to the first of its two turnarton entries (Dali 0, Picasso 2,
            // Pollock 4, Starry 6, Warhol 8); if no bench name matches, artnum keeps its last
            // value.
            if (PLAYER_SCRIPT.currentbench == "BENCH_UP_DALI")
            {
                artnum = 0;
                viewed[0] = 0;
                if(!MASTER_CONTROL.maindoorjammed)
                    FMODsound_DALI.dali_on = true;
            }
            if (PLAYER_SCRIPT.currentbench == "BENCH_DOWN_PICASSO")
            {
                artnum = 2;
                viewed[1] = 2;
                if (!MASTER_CONTROL.maindoorjammed)
                    FMODsound_PICASSO.picasso_on = true;
            }
            if (PLAYER_SCRIPT.currentbench == "BENCH_LEFT_POLLOCK")
            {
                artnum = 4;
                viewed[2] = 4;
                if (!MASTER_CONTROL.maindoorjammed)
                    FMODsound_POLLOCK.pollock_on = true;
            }
            if (PLAYER_SCRIPT.currentbench == "BENCH_DOWN_STARRY")
            {
                artnum = 6;
                viewed[3] = 6;
                if (!MASTER_CONTROL.maindoorjammed)
                    FMODsound_STARRY.starry_on = true;
            }
            if (PLAYER_SCRIPT.currentbench == "BENCH_UP_WARHOL")
            {
                artnum = 8;
                viewed[4] = 8; 
                if (!MASTER_CONTROL.maindoorjammed)
                    FMODsound_MARILYN.marilyn_on = true;
            }

            turnarton[artnum].renderer.enabled = true;
            turnarton[artnum + 1].renderer.enabled = true;
            for (int i = 0; i < 13; i++)
                turworldnoff[i].renderer.enabled = false;

            pollocktarget.StopCoroutine("typeText");
            pollocktarget.finishtypeText();
            warholtarget.StopCoroutine("typeText");
            warholtarget.finishtypeText();
            doorjammedtarget.StopCoroutine("typeText");
            doorjammedtarget.finishtypeText();
            FMODsound.player_talking = false;
            if (GameObject.FindWithTag("MILK_ICON") != null)
                GameObject.FindWithTag("MILK_ICON").renderer.enabled = false;
            once = true;
            once1 = false;

        }
        else if (!off && !once1)
        {
            // This branch also runs on the first frame, since off and once1 both start false,
            // leaving the world visible and art entries 0 and 1 hidden.
            turnarton[artnum].renderer.enabled = false;
            turnarton[artnum + 1].renderer.enabled = false;
            for (int i = 0; i < 13; i++)
                turworldnoff[i].renderer.enabled = true;
            if (GameObject.FindWithTag("MILK_ICON") != null)
                GameObject.FindWithTag("MILK_ICON").renderer.enabled = true;

            // Checked only when leaving the art view; janitorcreated, set inside heresjohnny,
            // keeps a second janitor from being started.
            if (viewed.SequenceEqual(new int[]{0,2,4,6,8}) && !janitorcreated)
                StartCoroutine(heresjohnny());

            once = false;
            once1 = true;
            
        }


    }

    /// <summary>
    /// Sets the door and sound flags at once, then waits two seconds before spawning the janitor at
    /// (2,1,-1.5), turned 180 degrees about Y, and naming it JANITOR.
    /// </summary>
    public IEnumerator heresjohnny()
    {
        janitorcreated = true;
        MASTER_CONTROL.maindoorjammed = true;
        FMODsound_PICASSO.picasso_off = true;
        FMODsound_MARILYN.marilyn_off = true;
        FMODsound_STARRY.starry_off = true;
        FMODsound_POLLOCK.pollock_off = true;
        FMODsound_DALI.dali_off = true;
        yield return new WaitForSeconds(2);
        GameObject janitor1 = (GameObject)Instantiate(janitor_prefab, new Vector3(2,1,-1.5f), Quaternion.Euler(0,180,0));
        janitor1.name = "JANITOR";
    }
}
