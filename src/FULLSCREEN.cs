/*
 * Polls keys each frame: F toggles fullscreen and Escape quits the application.
 */
using System;
using UnityEngine;

[Serializable]
public class FULLSCREEN : MonoBehaviour
{
	public FULLSCREEN()
	{
		
	}

	public virtual void Update()
	{
		if (Input.GetKeyDown(KeyCode.F))
		{

			Screen.fullScreen = !Screen.fullScreen;
		}
		if(Input.GetKeyDown("escape"))
		{
		  Application.Quit();
		}
	}
	
	public virtual void Main()
	{

	}
}
