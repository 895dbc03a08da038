/*
 * Fills a graveyard block with 24 graves on a fixed six-by-four grid, each with a texture chosen
 * at random. Awake lays out the grid offsets and fills arr with the texture indices from..to;
 * Start then seeds Random from the object's name, draws one index per grave without replacement
 * and spawns a child clone using that material. Unity runs Awake before Start, so arr is full when
 * drawing begins.
 */
using UnityEngine;

[System.Serializable]
public class GRAVES_SCRIPT : MonoBehaviour
{
    public Material[] gravetexture;
    public GameObject prefab;
    public GameObject[] clone;
    /// <summary>
    /// Offsets from this object's position, filled in Awake.
    /// </summary>
    private Vector3[] grave_pos = new Vector3[24];
    public Vector3 poo = new Vector3(2.0f,2.0f,2.0f);

    /// <summary>
    /// Pool of texture indices not yet used; each draw removes one.
    /// </summary>
    public UnityScript.Lang.Array arr = new UnityScript.Lang.Array();
    public int from;
    public int to = 23;
    public bool once = true;



    public void Start()
    {
        // The name must read x:z with integer parts; for example 3:5 gives total 6+15+3+4-5+5 =
        // 28.
        string n = transform.name;  //x:z 
        string[] nn = n.Split(":"[0]);
        int x = UnityScript.Lang.UnityBuiltins.parseInt(nn[0]);
        int z = UnityScript.Lang.UnityBuiltins.parseInt(nn[1]);
        float total = x*2+z*3+x+4-z+5;
        Random.seed = (int)total;

        // The name-based seed only shapes this draw, which reseeds to a value from 1 to 100, so
        // blocks with different names can still end up with the same layout.
        Random.seed = 1+Random.Range(0,100);
        
        for (int y = 0; y < 24; y++)
        {
            // The integer Range excludes its upper bound, so max is always a valid pool index;
            // with the default 0..23 pool it covers 24 entries on the first grave and 1 on the
            // last.
            int max = Random.Range(0,arr.length);
            Material chosen_material = null;
            
            // The drawn value selects the texture at the same index; a value outside 0..23 leaves
            // chosen_material null.
            if ((int)arr[max] == 0)
                chosen_material = gravetexture[0];
            if ((int)arr[max] == 1)
                chosen_material = gravetexture[1];
            if ((int)arr[max] == 2)
                chosen_material = gravetexture[2];
            if ((int)arr[max] == 3)
                chosen_material = gravetexture[3];
            if ((int)arr[max] == 4)
                chosen_material = gravetexture[4];
            if ((int)arr[max] == 5)
                chosen_material = gravetexture[5];
            if ((int)arr[max] == 6)
                chosen_material = gravetexture[6];
            if ((int)arr[max] == 7)
                chosen_material = gravetexture[7];
            if ((int)arr[max] == 8)
                chosen_material =gravetexture[8];
            if ((int)arr[max] == 9)
                chosen_material = gravetexture[9];
            if ((int)arr[max] == 10)
                chosen_material = gravetexture[10];
            if ((int)arr[max] == 11)
                chosen_material = gravetexture[11];
            if ((int)arr[max] == 12)
                chosen_material = gravetexture[12];
            if ((int)arr[max] == 13)
                chosen_material = gravetexture[13];
            if ((int)arr[max] == 14)
                chosen_material = gravetexture[14];
            if ((int)arr[max] == 15)
                chosen_material = gravetexture[15];
            if ((int)arr[max] == 16)
                chosen_material = gravetexture[16];
            if ((int)arr[max] == 17)
                chosen_material = gravetexture[17];
            if ((int)arr[max] == 18)
                chosen_material = gravetexture[18];
            if ((int)arr[max] == 19)
                chosen_material = gravetexture[19];
            if ((int)arr[max] == 20)
                chosen_material = gravetexture[20];
            if ((int)arr[max] == 21)
                chosen_material = gravetexture[21];
            if ((int)arr[max] == 22)
                chosen_material = gravetexture[22];
            if ((int)arr[max] == 23)
                chosen_material = gravetexture[23];
                
                
            // Removing the drawn entry keeps any texture from repeating within this block.
            arr.RemoveAt(max);


            // clone needs at least 24 slots; each grave sits at its grid offset from this object,
            // turned 180 degrees about Y, and is parented here.
            clone[y]=(GameObject)Instantiate(prefab,grave_pos[y] +transform.position,Quaternion.Euler(0,180,0));
            clone[y].transform.parent = transform;
            clone[y].renderer.material =chosen_material;
        }
    }
        
        

    void Awake()
    {
        // Four rows of six: x runs from -1.5 to 4.5 in steps of 1.2, z steps down by 1.25 from 3.0
        // to -0.75, all at height 1.
        grave_pos[0] = new Vector3(-1.5f, 1.0f, 3.0f);
        grave_pos[1] = new Vector3(-0.3f, 1.0f, 3.0f);
        grave_pos[2] = new Vector3(0.9f, 1.0f, 3.0f);
        grave_pos[3] = new Vector3(2.1f, 1.0f, 3.0f);
        grave_pos[4] = new Vector3(3.3f, 1.0f, 3.0f);
        grave_pos[5] = new Vector3(4.5f, 1.0f, 3.0f);
        grave_pos[6] = new Vector3(-1.5f, 1.0f, 1.75f);
        grave_pos[7] = new Vector3(-0.3f, 1.0f, 1.75f);
        grave_pos[8] = new Vector3(0.9f, 1.0f, 1.75f);
        grave_pos[9] = new Vector3(2.1f, 1.0f, 1.75f);
        grave_pos[10] = new Vector3(3.3f, 1.0f, 1.75f);
        grave_pos[11] = new Vector3(4.5f, 1.0f, 1.75f);
        grave_pos[12] = new Vector3(-1.5f, 1.0f, 0.5f);
        grave_pos[13] = new Vector3(-0.3f, 1.0f, 0.5f);
        grave_pos[14] = new Vector3(0.9f, 1.0f, 0.5f);
        grave_pos[15] = new Vector3(2.1f, 1.0f, 0.5f);
        grave_pos[16] = new Vector3(3.3f, 1.0f, 0.5f);
        grave_pos[17] = new Vector3(4.5f, 1.0f, 0.5f);
        grave_pos[18] = new Vector3(-1.5f, 1.0f, -0.75f);
        grave_pos[19] = new Vector3(-0.3f, 1.0f, -0.75f);
        grave_pos[20] = new Vector3(0.9f, 1.0f, -0.75f);
        grave_pos[21] = new Vector3(2.1f, 1.0f, -0.75f);
        grave_pos[22] = new Vector3(3.3f, 1.0f, -0.75f);
        grave_pos[23] = new Vector3(4.5f, 1.0f, -0.75f);

        // The range is inclusive: the defaults 0 and 23 give 24 indices, one per grave.
        for (int a = from; a <= to; a++)
            arr.Push(a);
    }
}
