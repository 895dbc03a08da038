/*
 * Sets the footstep surface parameters in FMODsound when a character enters this trigger, choosing
 * the value from this object's name. A PLAYER-tagged collider sets floorvalue, and an
 * ANGRY_NEIGHBOUR-tagged one sets angry_floorvalue. Nothing resets them on exit, so each keeps the
 * value of the last surface entered.
 */
using System;
using UnityEngine;

[Serializable]
public class FMOD_FLOOR_SURFACES : MonoBehaviour
{
	public virtual void OnTriggerEnter(Collider col)
	{
		// Ten names are recognised for the player, ranging from WOOD at 0.15 to REAL_TILE at 0.95.
		// Entering a GRAVEL trigger, for example, sets 0.55, and an unlisted name leaves the
		// previous value in place.
		if(col.gameObject.tag == "PLAYER")
		{
			if(gameObject.name == "CARPET")
			{
				FMODsound.floorvalue = 0.5f;
			}
			else
			{
				if(gameObject.name == "CONCRETE")
				{
					FMODsound.floorvalue = 0.45f;
				}
				else
				{
					if(gameObject.name == "GRASS")
					{
						FMODsound.floorvalue = 0.35f;
					}
					else
					{
						if(gameObject.name == "GRAVEL")
						{
							FMODsound.floorvalue = 0.55f;
						}
						else
						{
							if(gameObject.name == "TILE")
							{
								FMODsound.floorvalue = 0.25f;
							}
							else
							{
								if(gameObject.name == "WOOD")
								{
									FMODsound.floorvalue = 0.15f;
								}
								else
								{
									if(gameObject.name == "MUSEUM_REAL")
									{
										FMODsound.floorvalue = 0.65f;
									}
									else
									{
										if(gameObject.name == "REAL_WOOD")
										{
											FMODsound.floorvalue = 0.75f;
										}
										else
										{
											if(gameObject.name == "REAL_CARPET")
											{
												FMODsound.floorvalue = 0.85f;
											}
											else
											{
												if(gameObject.name == "REAL_TILE")
												{
													FMODsound.floorvalue = 0.95f;
												}
											}
										}
									}
								}
							}
						}
					}
				}
			}
		}
		
		// The neighbour uses the same values as the player but only for the six plain surfaces;
		// MUSEUM_REAL and the REAL_ names leave angry_floorvalue unchanged.
		if(col.gameObject.tag == "ANGRY_NEIGHBOUR")
		{
			if(gameObject.name == "CARPET")
			{
				FMODsound.angry_floorvalue = 0.5f;
			}
			else
			{
				if(gameObject.name == "CONCRETE")
				{
					FMODsound.angry_floorvalue = 0.45f;
				}
				else
				{
					if(gameObject.name == "GRASS")
					{
						FMODsound.angry_floorvalue = 0.35f;
					}
					else
					{
						if(gameObject.name == "GRAVEL")
						{
							FMODsound.angry_floorvalue = 0.55f;
						}
						else
						{
							if(gameObject.name == "TILE")
							{
								FMODsound.angry_floorvalue = 0.25f;
							}
							else
							{
								if(gameObject.name == "WOOD")
								{
									FMODsound.angry_floorvalue = 0.15f;
								}
							}
						}
					}
				}
			}
		}
	}

	public virtual void Main()
	{
	}
}
