/*
 * Clicking this object starts Transition's out-transition with Reload as the callback, and Reload
 * loads level 1 through LoadHandler.
 */
using UnityEngine;

public class RestartDemo : MonoBehaviour {
	
	
	void OnMouseUp(){
		Transition.instance.TransOut("Reload",gameObject);
		Transition.instance.camera.enabled = true;
		
	}
	
	public void Reload(){
		LoadHandler.instance.levelToLoad = 1;
		Application.LoadLevel(LoadHandler.instance.levelToLoad);
	}
}
