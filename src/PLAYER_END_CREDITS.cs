/*
 * Drives the player sprite in the end credits. Start raises the end music flag and fades ambient
 * light from black to white over two seconds. Once the static beginendcredits is set, Update shows
 * the sprite and plays END_CREDITS a single time. Direction stores the walk direction that Update
 * reads. milkswap shows the milk, and playerdestroy raises the kitchen table and credits roll
 * flags.
 */
using UnityEngine;
using System.Collections;


public class PLAYER_END_CREDITS : MonoBehaviour
{

    public GameObject milk;
    public GameObject milkicon;
    public static float speed = 1.5f;
	
    public static float framerate = 0.1f;
    float nextframe;
    int frame;
    Vector3 diagonal;
    Vector3 newdiag;
    string lastmove;

    public static string anidirection;
    bool once;
    bool once1;
    bool once2;

    bool rendererON;

    public static bool beginendcredits;

    public virtual void Start()
    {
        FMODsound.end_mus = true;
        StartCoroutine(Fadein(Color.black, Color.white, 2));
	}

    public virtual void Update()
    {
        if (beginendcredits && once2 == false)
        {
            renderer.enabled = true;
            animation.Play("END_CREDITS");
            once2 = true;
        }

        // While walking RIGHT during the animation, frames 5..8 loop and lastmove becomes "down",
        // so once the animation stops, the "down" branch holds frame 1.
        if (anidirection == "RIGHT" && animation.isPlaying)
        {
            FMODsound.walking = true;
            framePlay(5, 9);
            lastmove = "down";
        }
        else if (lastmove == "down")//stop down
        {
            FMODsound.walking = false;
            frame = 1;
            renderer.material.SetTextureOffset("_MainTex", new Vector2(0, 1 - 0.015625f * frame));
        }
        else if (lastmove == "up")// stop up
        {
            FMODsound.walking = false;
            frame = 13;
            renderer.material.SetTextureOffset("_MainTex", new Vector2(0, 1 - 0.015625f * frame));
        }
        else if (lastmove == "left")// stop left
        {
            FMODsound.walking = false;
            frame = 9;
            renderer.material.SetTextureOffset("_MainTex", new Vector2(0, 1 - 0.015625f * frame));
        }
        else if (lastmove == "right")// stop right
        {
            FMODsound.walking = false;
            frame = 5;
            renderer.material.SetTextureOffset("_MainTex", new Vector2(0, 1 - 0.015625f * frame));
        }
    }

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

    public virtual void Direction(string direction)
    {
        anidirection = direction;
    }

    public virtual void milkswap(string milkswap)
    {
        if (milkswap == "SWAP")
        {
            milk.renderer.enabled = true;
            FMODsound.item_used = true;
            // Removes only the single object found with the MILK_ICON tag.
            Destroy(GameObject.FindWithTag("MILK_ICON"));
        }
    }

    public virtual System.Collections.IEnumerator playerdestroy(string playerdestroy)
    {
        // Any other string ends the coroutine at once; "KILL" waits one second before raising the
        // next flags and hiding the sprite.
        if (playerdestroy == "KILL")
        {
            yield return new WaitForSeconds(1);
            KITCHEN_TABLE.eat_cornflakes = true;
            CREDITS_ROLL.roll = true;
            renderer.enabled = false;
        }
    }

    public virtual System.Collections.IEnumerator Fadein(Color startcol, Color endcol, float fadetime)
    {

        float i = 0;//current amount color lerped
        // i climbs by deltaTime / fadetime each frame; e.g. 2 s at 60 fps adds about 0.0083 per
        // frame, so the fade takes about 120 frames. Color.Lerp clamps i, so an overshoot past 1
        // still gives endcol.
        float rate = 1.0f / fadetime;//rate at which it color lerps
        while (i < 1.0f)
        {
            i += Time.deltaTime * rate;
            RenderSettings.ambientLight = Color.Lerp(startcol, endcol, i);
            yield return null;
        }
    }

    public virtual void Main()
    {
    }

}
