/*
 * Sets _Blend to 0 or 1 on the first eight shared grass materials, following
 * MASTER_CONTROL.grass_is_green.
 */
using UnityEngine;

public class SET_GRASS : MonoBehaviour {
	
	public Material[] allmaterials;
	
	void Awake(){
		
		if(MASTER_CONTROL.grass_is_green == false) {
				for(int i = 0; i < 9; i++) {
					if (i < 8) {
						// Each pass assigns a new shared material, so the renderer ends showing
						// allmaterials[7]. Changing a shared material changes it on every renderer
						// that uses it. With i < 8, index 8 is skipped, and the array needs at
						// least eight entries.
						renderer.sharedMaterial = allmaterials[i];
						renderer.sharedMaterial.SetFloat("_Blend",0);
					}
				}
		} else 	if(MASTER_CONTROL.grass_is_green) {
				for(int i = 0; i < 9; i++) {
					if (i < 8) {
						renderer.sharedMaterial = allmaterials[i];
						renderer.sharedMaterial.SetFloat("_Blend",1);
					}
				}
		}
		
	}
}
