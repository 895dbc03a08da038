/*
 * Removes this milk object on load once MASTER_CONTROL.gotmilk is set; otherwise its trigger sets
 * the static milkinrange true when any collider enters and false when one leaves.
 */
using UnityEngine;

[System.Serializable]
public class MILK_SCRIPT : MonoBehaviour
{
    private float framerate = 0.5f;
    private float nextframe;
    private int frame;
    public static object milkinrange;

    public new void Awake()
    {
        if (MASTER_CONTROL.gotmilk == true)
            Destroy(gameObject);
    }

    public new void Update()
    {
    }

    public new void OnTriggerEnter(Collider col)
    {
        milkinrange = true;
    }

    public new void OnTriggerExit(Collider col)
    {
        milkinrange = false;
    }

    public new void Main()
    {
        // Nothing here changes frame, so the offset stays at (0, 0).
        renderer.material.SetTextureOffset("_MainTex", new Vector2(0, 0.5f * frame));
    }
}
