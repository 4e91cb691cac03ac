/*
 * Runs the outro after the movie. Credits stay inactive until StartCredits. Then a skip input, or
 * the credits' doneScrolling flag, replaces them with text showing a generated soundtrack code.
 * Once that text has been shown for more than four real seconds, a further skip input fades out
 * through Transition, which calls LoadMenu. showingMusicCode and unlockTime carry the state
 * between the two stages.
 */
using UnityEngine;

public class OutroHandler : MonoBehaviour {
	
	
	public GameObject credits;
	public GameObject movie;
	public GameObject unlocks;
	
	public AlphaTweenOffAfterSecs toCreditsTween;
	
	public int curStep;
	
	public ChangeText movieUnlockText;
	
	private float unlockTime;
	
	private bool showingMusicCode = false;
	
	public bool creditsStarted = false;
	

	// Use this for initialization
	void Awake () {
		
		credits.SetActiveRecursively(false);
		
		
		movieUnlockText.text = "";
		
		
	}
	
	// Use this for initialization
	void Start () {
		
		if(Transition.instance != null)
		{
			Transition.instance.TransIn();
		}
		
    }
	
	public void StartCredits()
	{
		Debug.Log("StartCredits");
		credits.SetActiveRecursively(true);
		
		creditsStarted = true;
	}
	
	
	// Update is called once per frame
	void Update () {
	 	//Escape
		if((	Input.GetKeyUp(KeyCode.Escape) || 
			Input.GetMouseButton(0) ||
			Input.GetButtonUp("Push/Pull") ||
		   (credits != null && ((CreditsHandler)credits.GetComponent(typeof(CreditsHandler))).doneScrolling) 
		   )){
			
			Debug.Log("unlockTime : " + unlockTime);
			
			if(!showingMusicCode) //reading credits first time
			{
				NextStep();
			}
			else if(unlockTime != 0 && Time.realtimeSinceStartup - unlockTime >4)
			{
				Exit();
			}
			
		}
	}
	
	private void NextStep()
	{
		Debug.Log("NEXT STEP");
		
		// Acts only while the credits are active, so input before StartCredits, or after they are
		// destroyed, does nothing.
		if(credits != null && credits.active)
		{
			Destroy(credits);
			
			
			string musicCode = MusicCodeGenerator.CreateCode();
			
			
			Debug.Log("MUSIC CODE : " + musicCode);
			
			Debug.Log("TEST OF MUSIC CODE : " + MusicCodeGenerator.CheckCode(musicCode));
			
			
			// The code sits between localized before and after strings for the current language;
			// the result is then wrapped by Tools.MakeMultiline with 60.
			movieUnlockText.text = Consts.congratulationsSoundtrackUnlockedBeforeCode[SettingsHandler.GET_LANGUAGE()] + " " + musicCode + " " + Consts.congratulationsSoundtrackUnlockedAfterCode[SettingsHandler.GET_LANGUAGE()];
			movieUnlockText.text = Tools.MakeMultiline(movieUnlockText.text, 60);
			
			unlockTime = Time.realtimeSinceStartup;
			showingMusicCode = true;
		}
	}
	
	private void Exit()
	{
		Debug.Log("exit");
		
		Transition.instance.TransOut("LoadMenu", gameObject);
	}
	
	public void LoadMenu()
	{
		Application.LoadLevel(1);
	}
}
