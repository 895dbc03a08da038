/*
 * Each frame, puts this object on layer 10 when the player's z exceeds its own z minus 0.2, layer
 * 8 when below, and the player on 9.
 */
using UnityEngine;

[System.Serializable]
public class GRAVE_LAYER_SWITCH : MonoBehaviour
{
GameObject playerobj;

    void Awake(){
    playerobj = GameObject.FindWithTag("PLAYER");
	}

void  LateUpdate (){

    if(playerobj.transform.position.z > this.transform.position.z - 0.2f){
        this.gameObject.layer = 10;
        playerobj.gameObject.layer = 9;
    }
    if(playerobj.transform.position.z < this.transform.position.z - 0.2f){
        this.gameObject.layer = 8;
        playerobj.gameObject.layer = 9;
	}
}
}
