/*
 * Clicking this collider logs the loaded scene name, finds GameHandler under the "CameraPlatform"
 * object and calls its CleanLevel.
 */
using UnityEngine;

public class MenuButton : MonoBehaviour {
	public string loadScene = "";
	
	private void Start () {	
	}
	
	private void OnMouseDown () {
		Debug.Log("loadedLevel= "+Application.loadedLevelName);
		GameHandler gh = (GameHandler)GameObject.Find("CameraPlatform").GetComponentInChildren( typeof(GameHandler) );
		gh.CleanLevel();
	}
	
	void OnDrawGizmos () {
	}
}
