/*
 * On Awake, unloads unreferenced assets and forces a garbage collection when the object loads.
 */
using UnityEngine;
[System.Serializable]
public class CLEAN_UP : MonoBehaviour {
    public CLEAN_UP() {
    }
    public virtual void Awake() {
          Resources.UnloadUnusedAssets();
          System.GC.Collect();
    }
    public virtual void Main() {
    }
}
