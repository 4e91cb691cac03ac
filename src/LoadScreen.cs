using UnityEngine;

/// <summary>
/// The picture shown while a level loads, in the scene named SCENE. It is kept across the load, so
/// the level's GameHandler can put its material on the transition and then hide it.
/// </summary>
public class LoadScreen : MonoBehaviour {
	
	public const string SCENE = "LoadScreen";
	
	void Start () {
		DontDestroyOnLoad(gameObject);
		Application.LoadLevel(LoadHandler.instance.levelToLoad);
	}
	
	// A level without a GameHandler (the menu) does not take the load screen over, so it goes.
	void OnLevelWasLoaded () {
		if (FindObjectOfType(typeof(GameHandler)) == null)
			Destroy(gameObject);
	}
	
	// Hidden by the level's GameHandler once the transition shows its material.
	void OnDisable () {
		Destroy(gameObject);
	}
}
