/*
 * Counts the HUD pickup display up from fromInt to toInt, one step every delay seconds of real
 * time, updating the text and light, then removes itself.
 */
using UnityEngine;

public class TweenScore : MonoBehaviour {
	
	float startTime;
	public float delay;
	public int fromInt;
	public int toInt;
	public Hud hud;
	
	bool firstRun = true;
	
	float beginLight;
	float removeLightPerCount;
	
	void Start () {
		startTime = Time.realtimeSinceStartup;
		hud = GameHandler.instance.score.hud;
		beginLight = hud.lightInBulp;
	}
	
	// Update is called once per frame
	void Update () {
		
		if(toInt - fromInt == 0){
			Destroy(this);
		}
		
		if(firstRun){
			firstRun = false;
		}
		
		// Real time keeps counting while the game is paused; going from 3 to 7 with delay 0.1
		// takes four steps, about 0.4 s.
		if(Time.realtimeSinceStartup >= startTime + delay){
			startTime = Time.realtimeSinceStartup; 
			fromInt++;
			hud.text = fromInt + "/" + GameHandler.instance.score.maxScore;
			hud.SetLight(fromInt/GameHandler.instance.score.maxScore);
			if(fromInt == toInt){
				Destroy(this);
			}
		}
		
	}
	
	public void SetPickupsAndDestroy(){
		hud.text = GameHandler.instance.score.score + "/" + GameHandler.instance.score.maxScore;
		hud.SetLight(0);
		Destroy(this);
		
	}
}
