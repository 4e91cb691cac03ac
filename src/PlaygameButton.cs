using UnityEngine;

/// <summary>
/// Toggles the menu between the main menu and world selection, and blocks further clicks until a
/// tween reports back through TweenDone or Unlock.
/// </summary>
public class PlaygameButton : MonoBehaviour
{
	private MenuContent menuContent;

	public PositionTween tween;
	public PositionTween[] posTweensToStart;//positiontweens to run, when we click on a sector
	public RotationTween[] rotTweensToStart;//rotationtweens to run, when we click on a sector
	
	public PositionTween[] posTweensToStop;//feathers etc.
	public RotationTween[] rotTweensToStop;
	
	public string message;
	private bool isShowing;
	public bool isLocked;
	
	public AudioClip startGame;
	
	void Start()
	{		
		// Assumes an object named "GUI Camera" with a MenuContent exists; otherwise menuContent
		// stays null and the first access throws.
		menuContent = (MenuContent)GameObject.Find ("GUI Camera").GetComponent(typeof(MenuContent));	
		if(menuContent.is4x3)
		{
			for(int i=0;i<posTweensToStart.Length;i++)
			{
				if(posTweensToStart[i].label == "backBtn")
				{
					// In 4:3 layout the back button's target is shifted 22 units along x, once at
					// startup, so the shift is not applied again on later tweens.
					posTweensToStart[i].targetPos.x += 22;	
				}	
			}	
		}
	}
	
	/// <summary>
	/// Invoked by name from elsewhere, since nothing here calls it directly.
	/// </summary>
	void HandleAction ()
	{		
		if(isLocked)
		{
			return;	
		}
		if(!isShowing)//if we show startbutton on worldmap and click it, we GOTO the worldmap
		{
			audio.PlayOneShot(startGame);
			GotoWorldChooser();	
			// The flag only clears again when a tween's completion message calls TweenDone or
			// Unlock, so without that message the button stays locked.
			isLocked = true; //wait until our tween is done before we unlock action
			menuContent.menuState = MenuContent.MenuStates.WORLD_CHOOSER;
			isShowing = true;
			
			
		}else{
			GoBack();	
			isLocked = true; //wait until our tween is done before we unlock action
			menuContent.menuState = MenuContent.MenuStates.MAIN_MENU;
			isShowing = false;
		}	
		// Runs on both branches so no GUI boxes remain during either transition.
		menuContent.TurnOffGUI();
	}
	
	public void TweenDone()
	{
		isLocked = false; 
	}
	
	public void Unlock()
	{
		isLocked = false; 	
	}

	/// <summary>
	/// Replays the same start tweens as the forward path, so the return relies on each tween's
	/// settings (for example yoyo reversing its target) to move back.
	/// </summary>
	public void GoBack()
	{
		audio.PlayOneShot(startGame);
		isLocked = true;//wait for tween to finish, and then unlock so we can click again
		menuContent.menuState = MenuContent.MenuStates.MAIN_MENU;
		isShowing = false;
		for (int i = 0; i < posTweensToStart.Length; i++) {
			posTweensToStart [i].enabled = true;
			posTweensToStart[i].StartTween();
		}
		for (int i = 0; i < rotTweensToStart.Length; i++) {
			rotTweensToStart [i].enabled = true;
			rotTweensToStart[i].StartTween();			
		}		
	}
	
	public void GotoWorldChooser()
	{
		menuContent.SendMessage("TurnOffGUI", this, SendMessageOptions.DontRequireReceiver);//ensure no gui-boxes hang around when transitioning
		for (int i = 0; i < posTweensToStop.Length; i++) {
			posTweensToStop[i].enabled = false;
		}		
		for (int i = 0; i < rotTweensToStop.Length; i++) {
			rotTweensToStop[i].enabled = false;		
		}
		for (int i = 0; i < posTweensToStart.Length; i++) {
			posTweensToStart[i].enabled = true;
			posTweensToStart[i].StartTween();
		}
		for (int i = 0; i < rotTweensToStart.Length; i++) {
			rotTweensToStart[i].enabled = true;
			rotTweensToStart[i].StartTween();			
		}	
	}
}
