/*
 * Spawns three numbered pickups one at a time near the object tagged DOT_OF_DEATH, or its
 * placeholder when that is absent, driven by the static index i: i starts at -1, becomes 0 two
 * seconds after Start, and is raised by NUMBER_DESTROY on each pickup. When i reaches 3, outside
 * the killed state, the completion flags are set once.
 */
using System.Collections;
using UnityEngine;

[System.Serializable]
public class NUMBERS_SPAWNER : MonoBehaviour
{
    public GameObject[] numbers_prefabs;
    public Transform killerdot;
    public bool running;
    private int oldi = -1;
    public static int i = -1;
    private bool once;
    public FMODsound targetScript;
    private Vector3 pos1;

    public new void Awake()
    {
        // i is static and keeps its value across scene loads, so it is reset here.
        i = -1;
        oldi = -1;
    }

    public new void Start()
    {
        StartCoroutine_Auto(waittostart());
    }

    public new void Update()
    {
        if (GameObject.FindWithTag("DOT_OF_DEATH") != null)
            killerdot = GameObject.FindWithTag("DOT_OF_DEATH").transform;
        else if (GameObject.FindWithTag("DOT_OF_DEATH") == null)
            killerdot = GameObject.FindWithTag("DOT_OF_DEATH_PLACEHOLDER").transform;
        // oldi makes each value of i spawn once; running keeps a second spawn from starting during
        // the wait.
        if (oldi != i && i < 3 && !running)
        {
            oldi = i;
            StartCoroutine_Auto(spawn());
        }
        else if (i == 3 && !once && !running && !MASTER_CONTROL.killedstate)
        {
            targetScript.fadewalk = true;
            PNG_SEQ_DS.collected_all = true;
            MASTER_CONTROL.combination_acquired = true;
            DOT_OF_DEATH.dotshrink = true;
            once = true;
        }
    }

    public new IEnumerator spawn()
    {
        running = true;
        // The int overload excludes its upper bound, so the wait is 2, 3 or 4 seconds.
        int randomnum = Random.Range(2, 5);
        yield return new WaitForSeconds(randomnum);
        pos1 = new Vector3(Random.Range(killerdot.position.x - 1, killerdot.position.x + 1), 1, Random.Range(killerdot.position.z - 1, killerdot.position.z + 1));
        GameObject number = (GameObject)Instantiate(numbers_prefabs[i], pos1, Quaternion.Euler(0, 180, 0));
        if (i == 0)
            number.name = "FIVE";
        else if (i == 1)
            number.name = "THREE";
        else if (i == 2)
            number.name = "EIGHT";
        running = false;
    }

    public new IEnumerator waittostart()
    {
        yield return new WaitForSeconds(2);
        i = 0;
    }

    public new void Main()
    {
    }
}
