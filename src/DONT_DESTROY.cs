/*
 * Keeps the first object carrying this alive across scene loads and stores it in a static; any
 * later copy destroys itself in Awake.
 */
using System;
using UnityEngine;

[Serializable]
public class DONT_DESTROY : MonoBehaviour
{
	[NonSerialized]
	public static GameObject instance;


	public virtual void Awake()
	{
		if (instance)
		{
			Destroy(gameObject);
		}
		else
		{
			DontDestroyOnLoad(gameObject);
			DONT_DESTROY.instance = gameObject;
		}
	}


	public virtual void OnDisable()
	{
		print("jkjk");
	}


	public virtual void Main()
	{
		DONT_DESTROY.instance = gameObject;
	}


}
