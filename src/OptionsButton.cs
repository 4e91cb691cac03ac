/*
 * Switches the menu to the extras view and back. HandleAction, sent by a main-menu label, stops
 * the idle tweens, starts the tweens that move the scene and sets menuState to EXTRAS. GoBack sets
 * MAIN_MENU and restarts the start tweens. isLocked blocks both while a move runs. TweenDone
 * clears it and shows the balloons and the game info, and Unlock clears it alone.
 */
using UnityEngine;

public class OptionsButton : MonoBehaviour {
	
	MenuContent menuContent;
	public PositionTween[] posTweensToStart;
	public RotationTween[] rotTweensToStart;
	public PositionTween[] posTweensToStop;
	public RotationTween[] rotTweensToStop;
	
	bool isShowing;
	GameObject balloons;
	public bool isLocked;
	
	public GameInfo gameInfo;

	public AudioClip goUp;
	public AudioClip goDown;
	
	// Use this for initialization
	void Start () 
	{
		// MenuContent is looked up on the object named GUI Camera, and the balloons on a sibling
		// named balloons.
		menuContent = (MenuContent)GameObject.Find("GUI Camera").GetComponent(typeof(MenuContent));
		balloons = transform.parent.FindChild("balloons").gameObject;
		
		// On 4:3 screens the game info is shrunk and shifted to fit.
		if(menuContent.is4x3)
		{
			gameInfo.gameObject.transform.localScale *= .8f;
			gameInfo.gameObject.transform.position += new Vector3(2f, -7f, 0);
		}
	}
	
	void HandleAction()
	{
		if(isLocked==true)
		{
			return;
		}
		
		// When already showing, the call only turns the GUI off.
		if(isShowing==false)
		{
			GotoOptions();
			audio.PlayOneShot(goUp);
			isLocked=true;
			menuContent.menuState = MenuContent.MenuStates.EXTRAS;
			isShowing = true;
		}
		// The GUI stays off until MenuContent calls TurnOnGUI again, for example from ShowExtras.
		menuContent.TurnOffGUI();
	}
	
	public void GoBack()
	{
		if(isLocked==true)
		{
			return;
		}
		
		audio.PlayOneShot(goDown);
		// Stays locked until TweenDone or Unlock runs.
		isLocked=true;
		menuContent.menuState = MenuContent.MenuStates.MAIN_MENU;
		isShowing = false;
		
		gameInfo.Hide();
		
		// The balloon tweens only stop looping; they are not stopped.
		DisbleBalloons();
		isShowing = false;	
			
		for( int i=0; i<posTweensToStart.Length; i++)
		{
			posTweensToStart[i].enabled = true;
			posTweensToStart[i].StartTween();
		}
		for( int i=0; i<rotTweensToStart.Length; i++)
		{
			rotTweensToStart[i].enabled = true;
			rotTweensToStart[i].StartTween();
		}
	}
	
	public void GotoOptions()
	{
		
		// The idle tweens are disabled before the move starts.
		for( int i=0; i<posTweensToStop.Length; i++)
		{
			posTweensToStop[i].enabled = false;
		}
		for( int i=0; i<rotTweensToStop.Length; i++)
		{
			rotTweensToStop[i].enabled = false;
		}
			
		for( int i=0; i<posTweensToStart.Length; i++)
		{
			posTweensToStart[i].enabled = true;
			posTweensToStart[i].StartTween();
		}
		for( int i=0; i<rotTweensToStart.Length; i++)
		{
			rotTweensToStart[i].enabled = true;
			rotTweensToStart[i].StartTween();
		}
	}
	
	public void TweenDone()
	{
		EnableBalloons();
		gameInfo.FadeIn();
		isLocked=false;
	}
	
	public void Unlock()
	{
		isLocked=false;
	}

	
	public void EnableBalloons()
	{
		Component[] tweens = balloons.GetComponentsInChildren(typeof(PositionTween));
		foreach(PositionTween tween in tweens)
		{
			tween.loop = true;
			// StartTween runs only for a tween that is not playing, so a running pass is not
			// restarted.
			if(tween.isPlaying==false)
			{
				tween.StartTween();
			}
		}
	}
	
	public void DisbleBalloons()
	{
		Component[] tweens = balloons.GetComponentsInChildren(typeof(PositionTween));
		foreach(PositionTween tween in tweens)
		{
			tween.loop = false;
		}
	}
}
