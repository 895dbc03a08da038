/*
 * Sets the orthographic size so that 100 pixels span one world unit; a 1080 px screen gives 5.4.
 */
using System;
using UnityEngine;

[Serializable]
public class test : MonoBehaviour
{
	public virtual void Awake()
	{
		camera.orthographicSize = (Screen.height/100f)/2f;
	}


}
