/*
 * Shows the progress panel of the extras menu. FadeIn fills the labels from the saved totals and
 * starts the fades: Update raises the four icons' alpha over 30 frames, while each Label fades its
 * own text. Outside the EXTRAS state Update hides everything each frame, so the panel only ever
 * shows there. Start schedules Hide right after load so the panel starts invisible, and shifts it
 * right on 16:10 screens.
 */
using UnityEngine;

public class GameInfo : MonoBehaviour {
	
	public Label text;
	
	public GameObject pickupIcon;
	public Label pickupText;
	
	public GameObject secretIcon;
	public Label secretText;
	
	public GameObject timeIcon;
	public Label timeText;

	public GameObject speedIcon;
	public Label speedText;
	
	public bool fadeIn;
	 
	private int count;
	
	private MenuContent mc;
	
	public bool isShowing;
	
	private int COUNT_TO = 30;
	// Use this for initialization
	void Start () {
		Tools.Invoke("Hide", 0.01f, gameObject);
		mc = (MenuContent) FindObjectOfType(typeof(MenuContent));
		if (mc.is16x10) transform.localPosition += new Vector3(5f, 0f, 0f);
	}
	
	// Update is called once per frame
	void Update () {
		if (fadeIn) {
			FadeInExec();
			mc = (MenuContent) FindObjectOfType(typeof(MenuContent));
		}
		// This runs every frame, so a FadeIn called in any other menu state is undone on the next
		// Update.
		if (mc.menuState != MenuContent.MenuStates.EXTRAS) {
			Hide();
		}
	}
	
	public void FadeIn() {
		// With no SaveHandler the labels keep their old text, but the fade still runs.
		if (SaveHandler.instance != null) {
			// The Japanese line leaves out the levels word; both give the percentage and the
			// highest completed level out of 15.
			if (SettingsHandler.instance != null && SettingsHandler.instance.isJAP) {
				text.changeText.text = ""+Consts.progress[SettingsHandler.GET_LANGUAGE()].ToUpper()+": "+SaveHandler.instance.GetTotalPercentage()+"% - "+SaveHandler.instance.GetHighstCompletedLevel()+"/15";
			} else {
				text.changeText.text = Consts.progress[SettingsHandler.GET_LANGUAGE()].ToUpper()+": "+SaveHandler.instance.GetTotalPercentage()+"% - "+Consts.levels[SettingsHandler.GET_LANGUAGE()]+": "+SaveHandler.instance.GetHighstCompletedLevel()+"/15";
			}
				
			pickupText.changeText.text = ""+SaveHandler.instance.GetTotalPickups()+"/"+SaveHandler.instance.GetTotalMaxPickups();
			secretText.changeText.text = ""+SaveHandler.instance.GetTotalSecrets()+"/"+SaveHandler.instance.GetTotalMaxSecrets();
			timeText.changeText.text = SaveHandler.instance.GetTotalTime();
			speedText.changeText.text = ""+SaveHandler.instance.GetTotalSpeedRuns()+"/14";
		}
		isShowing = true;
		count = 0;
		fadeIn = true;
		pickupText.FadeIn();
		secretText.FadeIn();
		timeText.FadeIn();
		speedText.FadeIn();
		text.FadeIn();
	}
	
	private void FadeInExec() {
		// Each icon's alpha comes from the ease at step count of COUNT_TO; the speed icon's rgb is
		// set to white rather than kept.
		pickupIcon.renderer.material.color = new Color(pickupIcon.renderer.material.color.r, pickupIcon.renderer.material.color.g, pickupIcon.renderer.material.color.b, Tween.easeInOutRegular(count, 0, 1, COUNT_TO));
		secretIcon.renderer.material.color = new Color(secretIcon.renderer.material.color.r, secretIcon.renderer.material.color.g, secretIcon.renderer.material.color.b, Tween.easeInOutRegular(count, 0, 1, COUNT_TO));
		timeIcon.renderer.material.color = new Color(timeIcon.renderer.material.color.r, timeIcon.renderer.material.color.g, timeIcon.renderer.material.color.b, Tween.easeInOutRegular(count, 0, 1, COUNT_TO));			
		speedIcon.renderer.material.color = new Color(1, 1, 1, Tween.easeInOutRegular(count, 0, 1, COUNT_TO));			

		count++;
		// After 30 calls the fade stops, so it lasts 30 frames whatever the frame rate.
		if (count >= COUNT_TO) {
			count = 0;
			fadeIn = false;
		}
	}
	
	public void Hide() {
		isShowing = false;
		pickupText.Hide();
		pickupIcon.renderer.material.color = new Color(pickupIcon.renderer.material.color.r, pickupIcon.renderer.material.color.g, pickupIcon.renderer.material.color.b, 0);
		secretText.Hide();
		secretIcon.renderer.material.color = new Color(secretIcon.renderer.material.color.r, secretIcon.renderer.material.color.g, secretIcon.renderer.material.color.b, 0);
		timeText.Hide();
		timeIcon.renderer.material.color = new Color(timeIcon.renderer.material.color.r, timeIcon.renderer.material.color.g, timeIcon.renderer.material.color.b, 0);		
		text.Hide();
		speedText.Hide();
		// Icons keep their rgb with alpha zeroed, except the speed icon, which becomes transparent
		// white.
		speedIcon.renderer.material.color = new Color(1, 1, 1, 0);
	}
}
