/*
 * Shows a level's saved stats (pickups, secrets, best time and a speed-run icon) and fades their
 * icons in or hides them. MenuContent.ActivateLabel calls FadeIn with a level number or calls
 * Hide. FadeIn fills the texts and sets fadeIn. Update then runs FadeInExec once per frame until
 * count reaches COUNT_TO. curLevel keeps a repeated FadeIn for the same level from restarting the
 * fade, and Hide resets it.
 */
using UnityEngine;

public class LevelInfo : MonoBehaviour {
	
	public GameObject pickupIcon;
	public Label pickupText;
	public GameObject secretIcon;
	public Label secretText;
	public GameObject timeIcon;
	public Label timeText;
	public GameObject speedIcon;
	public bool isSpeedRun;
	public bool fadeIn;
	/// <summary>
	/// Frames run so far in the current fade, from 0 up to COUNT_TO.
	/// </summary>
	int count;
	public int curLevel;
	
	int COUNT_TO = 30;
	
	// Use this for initialization
	void Start () 
	{
		// Runs Hide after a .5 delay, so everything starts transparent and curLevel starts at 0.
		Tools.Invoke ("Hide", .5f, this.gameObject);
	}
	// Update is called once per frame
	void Update () 
	{
		if ( fadeIn == true )
			FadeInExec();
		
	}
	
	
	public void FadeIn(int level) 
	{
		// The same level is already shown, so the running or finished fade is left alone.
		if(level==curLevel)
		{
			return;
		}
		
		isSpeedRun = false;
		
		// Without a SaveHandler the texts keep what they last showed, but the icons still fade in.
		if (SaveHandler.instance != null)
		{
			LevelData data = SaveHandler.instance.GetLevelData(level);
			if (data!=null)
			{
				// Counts show as found/total, e.g. 12/30. Totals come from Consts arrays indexed
				// level-1, so level must be at least 1.
				Debug.Log("level"+level);
				// Pickups
				pickupText.changeText.text = "" + data.pickups + "/" + Consts.pickUpsOnLevels[level-1];
				
				// secrets
				if(data.secretsArr!=null)
				{
					secretText.changeText.text = "" + data.secretsArr.Length + "/" + Consts.secretsOnLevels[level-1];
				}
				else
				{
					// A save with no secrets array shows - instead of 0/total.
					secretText.changeText.text = "-";	
				}
				
				// Time
				timeText.changeText.text = "" + Tools.ConvertSecsToTime(data.bestTime);

				// Speedrun icon
				if(data.speedRun==true)
				{
					isSpeedRun = true;
				}
			}
			else
			{
				// There is no saved data for this level, so every stat shows -.
				pickupText.changeText.text = "-";
				secretText.changeText.text = "-";
				timeText.changeText.text = "-";
			}
		}
		
		curLevel = level;
		// count restarts at 0, so a fade already running begins again from transparent.
		count = 0;
		fadeIn = true;	
		
		pickupText.FadeIn();
		secretText.FadeIn();
		timeText.FadeIn();
	}
	
	/// <summary>
	/// Each icon keeps its colour while its alpha is eased from 0 toward 1 over COUNT_TO steps. The
	/// speed icon is forced to white and stays at alpha 0 unless the save marked a speed run.
	/// </summary>
	void FadeInExec()
	{

			// Timer
			timeIcon.renderer.material.color = new Color(timeIcon.renderer.material.color.r, timeIcon.renderer.material.color.g, timeIcon.renderer.material.color.b, Tween.easeInOutRegular(count, 0, 1, COUNT_TO));
		
			// Secret
			secretIcon.renderer.material.color = new Color(secretIcon.renderer.material.color.r, secretIcon.renderer.material.color.g, secretIcon.renderer.material.color.b, Tween.easeInOutRegular(count, 0, 1, COUNT_TO));

			// pickup
			pickupIcon.renderer.material.color = new Color(pickupIcon.renderer.material.color.r, pickupIcon.renderer.material.color.g, pickupIcon.renderer.material.color.b, Tween.easeInOutRegular(count, 0, 1, COUNT_TO));
			
			// Speedrun icon
			if(isSpeedRun==true)
			{
				speedIcon.renderer.material.color = new Color(1, 1, 1, Tween.easeInOutRegular(count, 0, 1, COUNT_TO));
			}
			else
			{
				speedIcon.renderer.material.color = new Color(1, 1, 1, 0);
			}
		
		count ++;
		// After COUNT_TO calls the fade ends and Update stops calling this method.
		if( count >= COUNT_TO )
		{
			count = 0;
			fadeIn = false;
		}
	}
	
	
	public void Hide() 
	{
		// Levels start at 1, so curLevel 0 lets the next FadeIn run for any level.
		curLevel = 0;
		
		pickupText.Hide();
		// Only alpha goes to 0, so the icon keeps its colour for the next fade.
		pickupIcon.renderer.material.color = new Color(pickupIcon.renderer.material.color.r, pickupIcon.renderer.material.color.g, pickupIcon.renderer.material.color.b, 0);
		
		secretText.Hide();
		secretIcon.renderer.material.color = new Color(secretIcon.renderer.material.color.r, secretIcon.renderer.material.color.g, secretIcon.renderer.material.color.b, 0);
		
		timeText.Hide();
		timeIcon.renderer.material.color = new Color(timeIcon.renderer.material.color.r, timeIcon.renderer.material.color.g, timeIcon.renderer.material.color.b, 0);
		
		speedIcon.renderer.material.color = new Color(1, 1, 1, 0);	
		
	}
	
}
