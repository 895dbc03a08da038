/*
 * Animates a door by stepping its texture offset through rows 0, 1 and 2, a quarter of the texture
 * apart, one step every 0.05 seconds. The static neigh_close flag plays 0, 1, 2 and neigh_open
 * plays 2, 1, 0, each clearing its own flag at the end. The close sets doorclosed and
 * neigh_door_open 0 on drawing row 2; the open sets dooropen on row 1 and neigh_door_open 1.1 when
 * done.
 */
using UnityEngine;

[System.Serializable]
public class NEIGHBOUR_DOOR : MonoBehaviour
{
    private float framerate = 0.05f;
    private float nextframe;
    private int frame = 2;
    public GameObject door;
    public static bool neigh_open;
    public static bool neigh_close;
    private int lastframe;

    public new void LateUpdate()
    {
        if (neigh_close == true && !(Time.time <= nextframe))
        {
            // A close leaves frame at 3 and an open leaves it at -1, so each pass first steps
            // frame back into 0..2.
            if (frame == -1)
                frame++;
            if (frame < 3)
            {
                if (frame == 2 && lastframe == 1)
                {
                    FMODsound_football.neigh_door_open = 0;
                    FMODsound.doorclosed = true;
                }
                door.renderer.material.SetTextureOffset("_MainTex", new Vector2(0, 0.25f * frame));
                lastframe = frame;
                frame++;
                nextframe = Time.time + framerate;
                if (frame == 3)
                    neigh_close = false;
            }
        }

        if (neigh_open == true && !(Time.time <= nextframe))
        {
            if (frame == 3)
                frame--;
            if (frame <= 2 && frame > -1)
            {
                if (frame == 1 && lastframe == 2)
                    FMODsound.dooropen = true;
                door.renderer.material.SetTextureOffset("_MainTex", new Vector2(0, 0.25f * frame));
                lastframe = frame;
                frame--;
                nextframe = Time.time + framerate;
                if (frame == -1)
                {
                    neigh_open = false;
                    FMODsound_football.neigh_door_open = 1.1f;
                }
            }
        }
    }

    public new void Main()
    {
        door.renderer.material.SetTextureOffset("_MainTex", new Vector2(0, 0.25f * frame));
    }
}
