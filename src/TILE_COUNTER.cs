/*
 * Tracks which grid tile the object is on, 10 units wide in x and 6.5 in z, and updates
 * oldtilex/oldtilez when a boundary value is reached.
 */
using System;
using UnityEngine;

[Serializable]
public class TILE_COUNTER : MonoBehaviour
{
	bool Xonce;
	bool Zonce;
	
	int oldtilex;
	int oldtilez;
	
	float posX;
	int posXint;	
	float posZ;
	int posZint;	
	
	
	public virtual void LateUpdate ()
	{
		posX = transform.position.x;
		posXint = (int)posX;

		posZ = transform.position.z;
		// z is scaled by 10 before truncating so that 6.5-unit tiles divide evenly; z = 13.0 gives
		// 130, and 130 / 65 is tile 2.
		posZint = (int)(posZ*10);

		if ( posXint%10 == 0 && Xonce == false) {
			if(( posXint / 10 ) != oldtilex) {
				oldtilex = posXint / 10;
				Xonce = true;
			}
		}
		else if( posXint%10 != 0 && Xonce == true)
		    Xonce = false;

		if ( posZint%65 == 0 && Zonce == false) {
			if(( posZint / 65 ) != oldtilez) {
				oldtilez = posZint / 65;
				Zonce = true;
			}
		}
		else if( posZint%65 != 0 && Zonce == true)
			Zonce = false;
	}
}
