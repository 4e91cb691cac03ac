/*
 * Drives a rigidbody at a fixed velocity and spin, overwriting both every frame. It can flip their
 * signs after a set number of frames.
 */
using UnityEngine;

[RequireComponent (typeof(Rigidbody))]

public class DynamicMover : MonoBehaviour {
	
	public float objectMovementX = 0.0f;
	public float objectMovementY = 0.0f;
	public float objectRotation = 5.0f;
	
	public bool reverseRotation = false;
	public bool reverseMovement = false;
	public float reverseRotationInterval = 0;
	public float reverseMovementInterval = 0;
	
	public float counter = 0;
	
	public void LateUpdate(){
		// counter counts LateUpdate calls, not seconds, and both flips share and reset it. With an
		// interval of 60, the movement reverses every 60 frames.
		if(reverseMovement == true && counter>=reverseMovementInterval){
			objectMovementX *= -1;
			objectMovementY *= -1;
			counter = 0;
		}
		if(reverseRotation == true && counter>=reverseRotationInterval){
			objectRotation *= -1;
			counter = 0;
		}
		if(reverseRotation == true || (reverseMovement == true && reverseMovementInterval != 0)){
			counter++;
		}

		rigidbody.velocity = new Vector3(objectMovementX,objectMovementY,0.0f);
		rigidbody.angularVelocity = new Vector3(0f,0f,objectRotation);
	}
}
