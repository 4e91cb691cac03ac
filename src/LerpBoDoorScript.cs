/*
 * Moves a door from wherever the last command found it toward openPosition1, openPosition2 or the
 * local origin, lerping with a timer t that each command restarts and Update advances until
 * t*doorSpeed*speedMod reaches 1. OnBtnDown opens and OnBtnUp closes along openPosition1,
 * OnActivate toggles that path and OnActivate2 toggles toward openPosition2. OnReset, also reached
 * through HandleMaxSpawn, zeroes t and, with posResetOnEnable, snaps the door shut.
 */
using UnityEngine;

//BODOOR BODO DOOR -  THE DOOR THAT POPS OUT WHEN YOU PRESS THE BUTTON.
public class LerpBoDoorScript: MonoBehaviour {

	public Vector3 openPosition1;
	public Vector3 openPosition2;
	
	public float speed = 0.2f;
	private float speedMod = 1f;
	private float doorSpeed;
	
	public bool useDifferentReturnSpeed = false;
	public float returnSpeed = 0.05f;
	
	private float openMag = 0f;
	private float startMag = 0f;
	
	public Vector3 startPos = new Vector3(0.0f, 0.0f, 0.0f);
	
	public float t;
	
	private bool inUse = false;
	public int useStat = 0;
	
	private bool position2 = false;
	
	public bool posResetOnEnable = false;
	
	public bool open = false;
	
	public bool resetWhenMaxDies = false;

	void Start() {
		
		if(resetWhenMaxDies)  {
			Message.Instance.Listen("maxDeath", this);
		}
		
	}
	public void HandleMaxSpawn(){
		OnReset();
	}
	
	public void OnReset() {
		Debug.Log("RESET...");
		
		t = 0;
		
		if(posResetOnEnable) {
			
			open = false;
			
			startPos = Vector3.zero;
			Debug.Log("RESET"+transform.localPosition);
			transform.localPosition = Vector3.zero;
			Debug.Log("POS:"+transform.localPosition);
			
		}
		
	}

	void FixedUpdate() {
	}

	void Update ()
	{
		// A leg lasts 1/(doorSpeed*speedMod) seconds: speed 0.2 with speedMod 1.01 gives about
		// 4.95 s. doorSpeed stays 0 until the first open frame sets it.
		if (t*doorSpeed*speedMod < 1)
		{
			t += Time.deltaTime;
		}
		
		if (open)
		{
				
			if(doorSpeed!=speed) {
				doorSpeed = speed;
			}
			
			if (position2)
			{
				transform.localPosition = Vector3.Lerp(startPos, openPosition2, t*(doorSpeed*speedMod));	
			}
			else
			{
				transform.localPosition = Vector3.Lerp(startPos, openPosition1, t*(doorSpeed*speedMod));	
			}
		}
		else
		{
			// Without useDifferentReturnSpeed, closing reuses the doorSpeed last set while
			// opening.
			if (useDifferentReturnSpeed && (doorSpeed != returnSpeed))
			{
				doorSpeed = returnSpeed;
			}
			
			if (position2)
			{
				transform.localPosition = Vector3.Lerp(startPos, Vector3.zero, t*(doorSpeed*speedMod));	
			}
			else
			{
				transform.localPosition = Vector3.Lerp(startPos, Vector3.zero, t*(doorSpeed*speedMod));	
			}
		}
		
		if(t*doorSpeed >= 0.99f && inUse) {
			inUse = false;
			if(transform.localPosition.sqrMagnitude < 10) {
				useStat = 0;
			}
		}
	}
	
	public void OnBtnDown() {
		
		if(inUse)  {
			return; }
		

		if(useStat==2)   {
			return; }
		
		position2 = false;
		
		open = true;
		startPos = transform.localPosition;
		
		openMag = openPosition1.sqrMagnitude;
		startMag = startPos.sqrMagnitude+1;
		
		// open was just set true, so the else branch runs here. Example: openPosition1 (0,10,0)
		// gives openMag 100; from the origin startMag is 1 and speedMod 1.01, while from (0,5,0)
		// startMag is 26 and speedMod 1.26, so a half-open door finishes its leg sooner.
		if(!open){
			speedMod = 1f + (openMag-startMag)/openMag;
		}else{
			speedMod = 1f + startMag/openMag;
		}
		
		t = 0;
	}
	
	public void OnBtnUp() {
		
		if(inUse) {
			return; }
		

		if(useStat==2)   {
			return; }
		
		position2 = false;
		
		open = false;
		startPos = transform.localPosition;
		
		openMag = openPosition1.sqrMagnitude;
		startMag = startPos.sqrMagnitude+1;
		
		// open is false here, so the first branch runs: with openMag 100, a door at (0,5,0) gets 1
		// + 74/100 = 1.74, and a fully open one gets 0.99.
		if(!open){
			speedMod = 1f + (openMag-startMag)/openMag;
		}else{
			speedMod = 1f + startMag/openMag;
		}
		
		t = 0;
	}
	
	public void OnActivate() {
		Debug.Log("ON ACTIVATE");

		if(inUse)  {
			return; }
		

		if(useStat==2)  {
			return; }
		
		position2 = false;
		
		open = !open;
		startPos = transform.localPosition;
		
		
		openMag = openPosition1.sqrMagnitude;
		startMag = startPos.sqrMagnitude+1;
		
		if(!open){
			speedMod = 1f + (openMag-startMag)/openMag;
		}else{
			speedMod = 1f + startMag/openMag;
		}
		
		t = 0;
	}
	
	public void OnActivate2() {
		Debug.Log("ON ACTIVATE 2");
		if(inUse) {
			return; }
		
		if(useStat==1) {
			return; }
		
		position2 = true;
		
		open = !open;
		// speedMod is not recomputed here, so this leg keeps the factor from the last
		// openPosition1 command.
		startPos = transform.localPosition;
		
		t = 0;
	}
}
