/*
 * Shows a quit confirmation when Escape is pressed, outside the web players. It follows the pause
 * menu's pattern with its own fadeToBlack, which fades to full black. After the tween sends
 * "ShowContents", a hovered button chosen by click either resumes at time scale 1 or calls
 * Application.Quit. In Japanese mode, Escape leaves fullscreen instead of showing the menu.
 */
using UnityEngine;

public class QuitMenu : MonoBehaviour{
	public Label title;
	public QuitMenuButton resumeBtn;
	public QuitMenuButton quitBtn;
	public QuitMenuButton activeBtn;
	public AlphaTween fadeToBlack;
	
	private CustomCursor cursor;
	
	private bool isLocked;
	
	private float showTime;
	public bool isShowing;
	
	
	public void Start(){
		HideContents();
	}
	
	private void HideContents(){
		title.Hide ();
		resumeBtn.Hide ();
		quitBtn.Hide ();
		title.gameObject.SetActiveRecursively(false);
		resumeBtn.gameObject.SetActiveRecursively(false);
		quitBtn.gameObject.SetActiveRecursively(false);
	}
	
	public void Update(){
		
		if(!isShowing){
			// Escape does nothing on the OS X and Windows web player platforms.
			// SettingsHandler.instance is read without a null check.
			if(Input.GetKeyUp(KeyCode.Escape) && Application.platform != RuntimePlatform.OSXWebPlayer  && Application.platform != RuntimePlatform.WindowsWebPlayer ){
			if(SettingsHandler.instance.isJAP){
				Debug.Log("Jap quit");
				Screen.fullScreen = false;
				return;
			}
				Debug.Log("show quit menu");
				showTime = Time.realtimeSinceStartup;
				transform.parent = fadeToBlack.gameObject.transform;
				// Sets the world position, not the local one, after reparenting under the fade
				// quad.
				transform.position = new Vector3(-35f, 370f, 783f);
				
				fadeToBlack.sendMessageOnComplete = true;
				fadeToBlack.messageTarget = gameObject;
				fadeToBlack.message = "ShowContents";
				fadeToBlack.duration = 5;
				fadeToBlack.yoyo = false;
				fadeToBlack.startAlpha = 0;
				fadeToBlack.targetAlpha = 1;
				
				fadeToBlack.StartTween();
				
				Time.timeScale = 0;
				
				isShowing = true;
				isLocked = false;
				// Clearing the active button keeps a hover from a previous showing from acting on
				// the first click.
				activeBtn = null;
			}
		}
		
		if(isShowing){
			// Ignores clicks for one real second after opening, as the pause menu does.
			if(isLocked || Time.realtimeSinceStartup - showTime < 1f)return;
			if(Input.GetMouseButtonUp(0)){
				if(activeBtn == resumeBtn){
					isLocked = true;
					HideContents();
					// Resume sets the time scale to 1, whatever it was before the menu opened.
					Time.timeScale = 1;
					isShowing = false;
					
					fadeToBlack.renderer.material.color = new Color(0, 0, 0, 0);
				}
				
				if(activeBtn == quitBtn){
					isLocked = true;
					Application.Quit();
				}
			}
		}
	}
	
	public void ShowContents(){
		title.gameObject.SetActiveRecursively(true);
		resumeBtn.gameObject.SetActiveRecursively(true);
		quitBtn.gameObject.SetActiveRecursively(true);
		
		// The title asks the quit question, so resume is labelled "no" and quit "yes".
		title.changeText.text = Consts.quit[SettingsHandler.GET_LANGUAGE()];
		resumeBtn.changeText.text = Consts.no[SettingsHandler.GET_LANGUAGE()];
		quitBtn.changeText.text = Consts.yes[SettingsHandler.GET_LANGUAGE()];
		
		title.FadeIn();
		resumeBtn.FadeIn();
		quitBtn.FadeIn();
	}
	
	/// <summary>
	/// Shrinks both buttons, then enlarges and records only the one that matches.
	/// </summary>
	public void ActivateButton(QuitMenuButton _btn){
		quitBtn.DeActivate();
		resumeBtn.DeActivate();
		
		if(_btn == quitBtn){
			quitBtn.Activate();
			activeBtn = quitBtn;
		}
		if(_btn == resumeBtn){
			resumeBtn.Activate();
			activeBtn = resumeBtn;
		}
	}
}
