/*
 * Couples two rigidbodies like a pulley: each physics step takes each side's vertical velocity
 * change times mass and applies its negative as an impulse to the other side.
 */
using UnityEngine;

public class PulleyScript : MonoBehaviour {
	public float accelL;
	public float velL;
	public float lastVelL;
	public float myForceL;
	
	
	public float accelR;
	public float velR;
	public float lastVelR;
	public float myForceR;
	
	public Rigidbody pL;
	public Rigidbody pR;
    // Use this for initialization
	void Start () {
	}
	
	void FixedUpdate () {
		
		lastVelL = velL;
		velL = pL.velocity.y;
		// On the first step lastVelL is 0, so the whole current velocity counts as change.
		accelL = velL - lastVelL;
		myForceL = accelL * pL.mass;
		
		lastVelR = velR;
		velR = pR.velocity.y;
		accelR = velR - lastVelR;
		myForceR = accelR * pR.mass;
		
		Debug.Log("NAME: " + transform.name);
		Debug.Log("SPEED: " + rigidbody.velocity);
		pL.AddForce (0f, -myForceR, 0f, ForceMode.Impulse);
		pR.AddForce (0f, -myForceL, 0f, ForceMode.Impulse);
		
		Debug.Log("SPEED AFTER FORCE: " + rigidbody.velocity);
		Debug.Log("--------");
	}
}
