/*
 * Picks sprite-sheet frames for the parent Enemy from its state and shows them on this renderer's
 * material through Tools.ShowSpriteFrame. OnWillRenderObject dispatches on enemy.state to one
 * stepping method, then records prevState so each method can tell a fresh entry and restart at its
 * first frame. Frames advance on real gaps stored in lastTime and hold at the end of each range,
 * except the run cycle, which loops. Enemy's TURNING state reads curFrame, so a turn ends only
 * when this loop reaches runCycle[1].
 */
using UnityEngine;

public partial class EvilGoboAnimation : MonoBehaviour {
	private int rowNumber;
	private int colNumber;
	
	private Vector2 offset;
	private Renderer theRenderer;

	int colCount = 8;
	int rowCount = 8;
	/// <summary>
	/// An 8×8 sheet; the frame index is taken modulo these 64 cells.
	/// </summary>
	int totalCells = 64;
	
	public int[] runCycle = {0,9};
	/// <summary>
	/// Ranges are {first, last} frame indices; Start picks the hat set that matches enemy.type.
	/// </summary>
	int[] suburbiaHatPutOn = {10,20};
	int[] suburbiaHatProtected = {19,21};
	int[] suburbiaHatTakeOff = {21,25};
	
	int[] piratHatPutOn = {26,36};
	int[] piratHatProtected = {35,37};
	int[] piratHatTakeOff = {37,41};

	int[] robotHatPutOn = {42,52};
	int[] robotHatProtected = {51,53};
	int[] robotHatTakeOff = {53,57};

	int[] liftCycle = {58,63};


	public int curFrame;
	int prevFrame = -1;
	
	
	float lastTime;
	
	Enemy enemy;
	Enemy.States prevState;
	
	GameObject animationPane;
	Vector3 localPosition;
	
	int[] putOnHat;
	int[] takeOffHat;
	int[] hatOn;
	
	void Start () {
		enemy = (Enemy)transform.parent.GetComponent(typeof(Enemy));
		theRenderer = renderer;
		
		// Called once here; prevFrame -1 makes sure frame 0 gets applied.
		OnWillRenderObject();
		switch(enemy.type){
			case Enemy.Type.SUBURBIA:
				putOnHat = suburbiaHatPutOn;
				takeOffHat = suburbiaHatTakeOff;
				hatOn = suburbiaHatProtected;
				break;
			case Enemy.Type.PIRAT:
				putOnHat = piratHatPutOn;
				takeOffHat = piratHatTakeOff;
				hatOn = piratHatProtected;
				break;
			case Enemy.Type.ROBOT:
				putOnHat = robotHatPutOn;
				takeOffHat = robotHatTakeOff;
				hatOn = robotHatProtected;
				break;
		}
	}
	
	void OnRun(){
		if(Time.time - lastTime > 0.05){
			lastTime = Time.time;
			curFrame++;
		}
		
		// Entering from any state other than WALKING or TURNING restarts the loop at runCycle[0].
		if(prevState != Enemy.States.WALKING && prevState != Enemy.States.TURNING){
			curFrame = runCycle[0];
		}
		
		if(curFrame > runCycle[1]){
			curFrame = runCycle[0];
		}
	}
	
	void OnPutOnHat(){	
		// Spreads the range over putOnHatTime: 1 s over frames 10 to 20 gives one frame every 0.1
		// s, then the last frame holds.
		if(Time.time - lastTime > enemy.putOnHatTime/(putOnHat[1] - putOnHat[0])){
			lastTime = Time.time;
			curFrame++;
		}
		
		if(enemy.state != prevState){
			curFrame = putOnHat[0];
		}
		
		if(curFrame >= putOnHat[1]){
			curFrame = putOnHat[1];
		}
	}
	
	void OnProtected(){	
		if(Time.time - lastTime > 0.04){
			lastTime = Time.time;
			curFrame++;
		}
		if(enemy.state != prevState){
			curFrame = hatOn[0];
		}
		if(curFrame >= hatOn[1]){
			curFrame = hatOn[1];
		}
	}
	
	void OnTakeOffHat(){	
		// With the defaults, 0.5 s over frames 21 to 25 advances one frame every 0.125 s.
		if(Time.time - lastTime > enemy.takeOffHatTime/(takeOffHat[1] - takeOffHat[0])){
			lastTime = Time.time;
			curFrame++;
		}
		if(enemy.state != prevState){
			curFrame = takeOffHat[0];
		}
		if(curFrame >= takeOffHat[1]){
			curFrame = takeOffHat[1];
		}
	}

	void OnLift(){
		if(Time.time - lastTime > 0.05){
			lastTime = Time.time;
			curFrame++;
		}
		
		if(enemy.state != prevState){
			curFrame = liftCycle[0];
		}
		
		if(curFrame >= liftCycle[1]){
			curFrame = liftCycle[1];
		}
	}

	public void OnWillRenderObject(){
		switch(enemy.state){
			case Enemy.States.WALKING:
				OnRun();				
				break;
			case Enemy.States.PUT_ON_HAT:	
				OnPutOnHat();			
				break;
			case Enemy.States.TAKE_OFF_HAT:	
				OnTakeOffHat();			
				break;
			case Enemy.States.PROTECTED:	
				OnProtected();			
				break;
			case Enemy.States.LIFTING_DRAWING:
				OnLift();				
				break;
			case Enemy.States.TURNING:
				OnRun();				
				break;
		}
		
		prevState = enemy.state;
		
		// The material is changed only when the frame has changed.
		if(curFrame != prevFrame){
			SetSpriteAnimation(curFrame,  
              colCount,  
              rowCount,  
              rowNumber,  
              colNumber,   
              totalCells);
            
		}
        
		prevFrame = curFrame;
	
	}
	
	void SetSpriteAnimation(int index, int colCount, int rowCount, int rowNumber, int colNumber, int totalCells)
	{
		offset = Tools.ShowSpriteFrame(theRenderer.material, index % totalCells, colCount, rowCount, rowNumber, colNumber);
	}
}
