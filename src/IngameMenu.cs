/*
 * Runs the pause menu by polling in Update. P or Escape starts a partial fade on GameHandler's
 * shared fadeToBlack tween and sets time scale to zero, and the tween then sends "ShowContents" to
 * reveal and label the title and buttons. Hovered buttons call ActivateButton to set activeBtn. A
 * mouse or "Push/Pull" release then resumes, retries or cleans the level, depending on that
 * button. Start must run first, because it hides everything and looks up the cursor that Update
 * uses.
 */
using UnityEngine;

public class IngameMenu : MonoBehaviour{
	public Label title;
	public IngameMenuButton resumeBtn;
	public IngameMenuButton retryBtn;
	public IngameMenuButton menuBtn;
	public IngameMenuButton activeBtn;
	private CustomCursor cursor;
	/// <summary>
	/// Set once a button acts and cleared only when the menu is opened again, so a click triggers
	/// at most one action per showing.
	/// </summary>
	private bool isLocked;
	/// <summary>
	/// Real time is used because Time.timeScale is 0 while the menu is shown, so scaled time would
	/// not advance.
	/// </summary>
	private float showTime;
	private JapTextureHolder japTextureHolder;
	
	public bool isShowing;
	
	public void Start(){
		resumeBtn.Init();
		retryBtn.Init();
		menuBtn.Init();

		// In the Japanese branch, Start re-invokes itself every 0.5 s until MessageHandler exists.
		// The early return skips the cursor lookup until a later attempt gets through.
		if(SettingsHandler.instance != null && SettingsHandler.instance.isJAP) {
			if(MessageHandler.instance == null){
				Debug.Log("try start again...");
				Tools.Invoke("Start", 0.5f, gameObject);
				return;
			}
			japTextureHolder = MessageHandler.instance.japHolder;
			
			// Strips the text title (renderer, ChangeText and children) so a textured prefab can
			// replace it.
			Destroy(title.GetComponent(typeof(MeshRenderer)));
			Destroy(title.GetComponent(typeof(ChangeText)));
			for (int i = 0; i < title.transform.GetChildCount(); i++) {
				Destroy(title.transform.GetChild(i).gameObject);
			}
			
			// The prefab is turned 180° about Y and its child renderer is turned back 180°
			// locally, so the texture faces the same way as the title did.
			GameObject g = (GameObject) Instantiate(MessageHandler.instance.japHolder.inGameButtonPrefab , title.transform.position, Quaternion.AngleAxis(180, Vector3.up));
			g.transform.parent = title.transform;
			g.transform.localScale = new Vector3(2, 1, 1);
			MeshRenderer r = (MeshRenderer)g.GetComponentInChildren(typeof(MeshRenderer));
			r.gameObject.transform.localRotation = Quaternion.AngleAxis(180, Vector3.up);			
			r.material.SetTexture("_MainTex", japTextureHolder.igm_paused_Tex);
			HideContents();
		}
		else{
			HideContents();
		}
		
		cursor = (CustomCursor)GameHandler.instance.cam.GetComponent(typeof(CustomCursor));
	}
	
	/// <summary>
	/// Hide resets each fade and alpha before the objects are deactivated, so a later FadeIn starts
	/// from transparent.
	/// </summary>
	private void HideContents(){
		title.Hide ();
		resumeBtn.Hide ();
		retryBtn.Hide ();
		menuBtn.Hide ();
		title.gameObject.SetActiveRecursively(false);
		resumeBtn.gameObject.SetActiveRecursively(false);
		retryBtn.gameObject.SetActiveRecursively(false);
		menuBtn.gameObject.SetActiveRecursively(false);
	}
	
	public void Update(){
		if(GameHandler.instance == null) return;
		// While the level is done, play is off or controls are locked, the menu cannot be opened,
		// but a menu that is already open still handles input.
		if(GameHandler.instance.levelDone || (!GameHandler.instance.inGame || GameHandler.instance.lockControls)){
			if(!isShowing){
				return;
			}
		}
		
		if(!isShowing){
			if(Input.GetKeyUp(KeyCode.P) || Input.GetKeyUp(KeyCode.Escape)){
				showTime = Time.realtimeSinceStartup;
				// Parents the menu under the fade quad and sets the fade to end at alpha 0.35. The
				// tween sends "ShowContents" to this object when it completes.
				transform.parent = GameHandler.instance.fadeToBlack.gameObject.transform;
				transform.localPosition = new Vector3(56, 0, -848f);
				GameHandler.instance.fadeToBlack.sendMessageOnComplete = true;
				GameHandler.instance.fadeToBlack.messageTarget = gameObject;
				GameHandler.instance.fadeToBlack.message = "ShowContents";
				GameHandler.instance.fadeToBlack.duration = 5;
				GameHandler.instance.fadeToBlack.yoyo = false;
				GameHandler.instance.fadeToBlack.startAlpha = 0;
				GameHandler.instance.fadeToBlack.targetAlpha = 0.35f;
				
				GameHandler.instance.fadeToBlack.StartTween();
				cursor.show = true;
				
				GameHandler.instance.inGame = false;
				// Time scale zero freezes scaled gameplay, but this Update keeps running.
				Time.timeScale = 0;
				
				isShowing = true;
				isLocked = false;
			}
		}
		
		if(isShowing){
			// Ignores clicks for one real second after opening. If the menu opens at t=10.0,
			// releases before t=11.0 do nothing.
			if(isLocked || Time.realtimeSinceStartup - showTime < 1f)return;
			if(Input.GetMouseButtonUp(0) || Input.GetButtonUp("Push/Pull")){
				// activeBtn stays null until a hover calls ActivateButton, so a click without a
				// hovered button matches none of these checks.
				if(activeBtn == menuBtn){
					GameHandler.instance.CleanLevel();
					isLocked = true;
				}
				
				if(activeBtn == resumeBtn){
					isLocked = true;
					HideContents();
					// Restores the game's own speed, then forces zero again when freezeMode is on.
					// The fade colour is set straight to transparent instead of tweening back.
					Time.timeScale = GameHandler.instance.timeSpeed;
					isShowing = false;
					cursor.show = false;
					
					GameHandler.instance.inGame = true;
					GameHandler.instance.fadeToBlack.renderer.material.color = new Color(0, 0, 0, 0);
					if(GameHandler.instance.freezeMode){
						Time.timeScale = 0;
					}
				}
				
				if(activeBtn == retryBtn){
					isLocked = true;
					GameHandler.instance.RetryLevel();
				}
			}
		}
	}
	
	public void ShowContents(){
		title.gameObject.SetActiveRecursively(true);
		resumeBtn.gameObject.SetActiveRecursively(true);
		retryBtn.gameObject.SetActiveRecursively(true);
		// In the demo the menu button stays inactive and is not faded in.
		if(!GameHandler.instance.isDemo)menuBtn.gameObject.SetActiveRecursively(true);		
		// Labels come from Consts arrays indexed by the current language.
		if(SettingsHandler.instance == null || !SettingsHandler.instance.isJAP) {
			title.changeText.text = Consts.paused[SettingsHandler.GET_LANGUAGE()];
			resumeBtn.changeText.text = Consts.resume[SettingsHandler.GET_LANGUAGE()];
			retryBtn.changeText.text = Consts.retry[SettingsHandler.GET_LANGUAGE()];
			menuBtn.changeText.text = Consts.menu[SettingsHandler.GET_LANGUAGE()];
		}
		else{
			// Japanese mode swaps the texture on each element's first child renderer, using the
			// holder cached in Start.
			MeshRenderer r = (MeshRenderer)title.GetComponentInChildren(typeof(MeshRenderer));
			r.material.SetTexture("_MainTex", japTextureHolder.igm_paused_Tex);
			r = (MeshRenderer)resumeBtn.GetComponentInChildren(typeof(MeshRenderer));
			r.material.SetTexture("_MainTex", japTextureHolder.igm_resume_Tex);
			r = (MeshRenderer)retryBtn.GetComponentInChildren(typeof(MeshRenderer));
			r.material.SetTexture("_MainTex", japTextureHolder.igm_retry_Tex);
			r = (MeshRenderer)menuBtn.GetComponentInChildren(typeof(MeshRenderer));
			r.material.SetTexture("_MainTex", japTextureHolder.igm_menu_Tex);
		}
		if(!GameHandler.instance.isDemo && (SettingsHandler.instance == null || !SettingsHandler.instance.isJAP)){
			menuBtn.changeText.text = Consts.menu[SettingsHandler.GET_LANGUAGE()];
		}
		
		title.FadeIn();
		resumeBtn.FadeIn();
		retryBtn.FadeIn();
		if(!GameHandler.instance.isDemo)menuBtn.FadeIn();
	}
	
	/// <summary>
	/// Shrinks every button first so at most one stays enlarged. If _btn matches none of them,
	/// activeBtn keeps its old value.
	/// </summary>
	public void ActivateButton(IngameMenuButton _btn){
		retryBtn.DeActivate();
		resumeBtn.DeActivate();
		if(!GameHandler.instance.isDemo)menuBtn.DeActivate();
		
		if(_btn == retryBtn){
			retryBtn.Activate();
			activeBtn = retryBtn;
		}
		if(_btn == menuBtn){
			menuBtn.Activate();
			activeBtn = menuBtn;
		}
		if(_btn == resumeBtn){
			resumeBtn.Activate();
			activeBtn = resumeBtn;
		}
	}
}
