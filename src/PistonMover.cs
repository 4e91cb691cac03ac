/*
 * Drives the rigidbody back and forth along Y, or along X when horizontalMovement is set. It
 * alternates phases of timeGoingUp and timeGoingDown seconds at upSpeed and downSpeed, and
 * startTime marks the start of the current phase.
 */
using UnityEngine;

public class PistonMover : MonoBehaviour {
	public bool horizontalMovement = false;
	
	float startTime;
	public float timeGoingUp = 2;
	public float timeGoingDown = 2;
	
	public float upSpeed = 200;
	public float downSpeed = 100;
	
	public bool goingUp = true;
	
	public bool moveIt = true;
	
	void Start () {
		startTime = Time.time;
	}
	
	void FixedUpdate () {
		if(goingUp){
			// The phase switches on the first physics step past its length, and that step still
			// moves in the old direction.
			if(Time.time > timeGoingUp+startTime){
				goingUp = false;
				startTime = Time.time;
			}
			if(horizontalMovement){
				rigidbody.velocity = new Vector3(upSpeed,0,0);
			}else{
				rigidbody.velocity = new Vector3(0,upSpeed,0);
			}
			
		}else{
			if(Time.time > timeGoingDown+startTime){
				goingUp = true;
				startTime = Time.time;
			}
			if(horizontalMovement){
				rigidbody.velocity = new Vector3(-downSpeed,0,0);
			}else{
				rigidbody.velocity = new Vector3(0,-downSpeed,0);
			}
		}
	}
}
