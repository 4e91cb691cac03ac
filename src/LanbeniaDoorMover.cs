/*
 * Drives the rigidbody at a constant velocity, reapplied every physics step: up (or right with
 * horizontalMovement) while goingUp holds, and down (or left) otherwise. OnBtnDown and OnBtnUp set
 * the direction and restart startTime. ResetSelf restores the position and direction captured in
 * Start; it runs on disable, and through HandleMaxSpawn when Start has registered for maxDeath.
 */
using UnityEngine;

public class LanbeniaDoorMover : MonoBehaviour {
	
	public bool horizontalMovement=false;
	public float timeGoingUp = 2f;
	public float timeGoingDown = 2f;
	private float startTime;
	public float upSpeed = 200f;
	public float downSpeed = 100f;
	public bool goingUp = true;
	
	public bool resetWhenMaxDies = false;
	public bool startGoingUp = false;
	public Vector3 startPosition = new Vector3(0,0,0);
	
	bool moveIt = true;
	public bool doNotResetVIP = false;
	public bool stopOnCollisionWithGeom = true;
	

	void Start() {
		startPosition = transform.localPosition;
		startGoingUp = goingUp;
		startTime = Time.time;

		
		if(resetWhenMaxDies)
			Message.Instance.Listen("maxDeath", this);
	}

	
	
	public void HandleMaxSpawn(){
		ResetSelf();
		
	}
	
	public void OnCollisionEnter( Collision col ) {
	}
	
	public void ResetSelf() {
		
		// With doNotResetVIP set, neither disabling nor HandleMaxSpawn moves the door back.
		if(doNotResetVIP) {
			return;
		}
		
		goingUp = startGoingUp;
		// Only position and direction are restored; the next FixedUpdate sets the velocity again
		// from goingUp.
		transform.localPosition = 	startPosition;
	}
	
	void FixedUpdate () {
		if(Time.timeScale == 0) {
			return;
		}
		
		if(goingUp)
		{	
			if(Time.time > (timeGoingUp + startTime))
			{
			}
			
			if(horizontalMovement) {
				rigidbody.velocity = new Vector3(upSpeed,0,0);
			}else {
				rigidbody.velocity = new Vector3(0,upSpeed,0);
			}
		}
		else 
		{
			if(Time.time > (timeGoingDown + startTime))
			{
			}
			
			if(horizontalMovement) {
				rigidbody.velocity = new Vector3(-downSpeed,0,0);
			}else {
				rigidbody.velocity = new Vector3(0,-downSpeed,0);
			}
		}
	}
	
	
	void OnActivate() {		
	}
	
	void OnDisable() {
		ResetSelf();
	}
	
	
	void OnBtnDown() {
		goingUp = true;	
		
		startTime = Time.time;
	}
	
	void OnBtnUp() {
		goingUp = false;	
		
		startTime = Time.time;
	}
}
