using UnityEngine;

public class Loader : MonoBehaviour {
		
	// Use this for initialization
	void Start ()
	{

		// Adds a SaveHandler only when none exists, so a reloaded menu does not create a second
		// one.
		if(SaveHandler.instance==null)
		{
			gameObject.AddComponent(typeof(SaveHandler));
		}
	}

}
