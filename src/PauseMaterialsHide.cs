/*
 * Hides the renderer while the game is frozen and shows it otherwise, driven by the "freeze"
 * message.
 */
using UnityEngine;

public class PauseMaterialsHide : MonoBehaviour {
	
	// Use this for initialization
	void Start () {
		
		if(!Application.isPlaying){ return; }
		
		Message.Instance.Listen("freeze", this);
	}
	
	public void OnEnable()
	{
		// Before GameHandler exists, the renderer keeps whatever state it had.
		if(GameHandler.instance == null){ return; }
		
		if(GameHandler.instance.freezeMode)
		{
			renderer.enabled = false;
		}
		else {
			renderer.enabled = true;
		}
	}
	
	public void OnFreeze()
	{
		renderer.enabled = false;
	}
	
	public void OnDefrost()
	{
		renderer.enabled = true;
	}
}
