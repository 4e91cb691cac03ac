using UnityEngine;

public class DontDestroyOnLoad : MonoBehaviour {


	void Awake () {

		// Keeps the object when a new scene loads.
		DontDestroyOnLoad(gameObject); //should be a generic script in the first scene to persist between scene changes
	}

}
