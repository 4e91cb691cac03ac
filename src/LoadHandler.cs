using UnityEngine;

/// <summary>
/// Made once by StartDemo and kept across scene loads. GotoLoadScreen brings up the load screen,
/// which then loads the level in levelToLoad.
/// </summary>
public class LoadHandler : MonoBehaviour {
	
	public static LoadHandler instance;
	
	// Build index of the level to load.
	public int levelToLoad;
	public bool introLoadedFromExtras;
	
	void Awake () {
		instance = this;
		DontDestroyOnLoad(gameObject);
	}
	
	public static void GotoLoadScreen()
	{
		Application.LoadLevel(LoadScreen.SCENE);
	}
}
