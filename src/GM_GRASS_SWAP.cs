/*
 * Picks this object's material on Awake: materials[1] when grass_is_green is set, otherwise
 * materials[0].
 */
using UnityEngine;

[System.Serializable]
public class GM_GRASS_SWAP : MonoBehaviour
{
    public Material[] materials;
	// Use this for initialization
	public void Awake()
    {
        if (!MASTER_CONTROL.grass_is_green)
            renderer.material = materials[0];
        else
            renderer.material = materials[1];


	}
}
