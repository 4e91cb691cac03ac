/*
 * Moves and turns the transform by fixed amounts each physics step in its local space, optionally
 * flipping their sign after a set number of steps.
 */
using UnityEngine;

/// <summary>
/// Kinematic mover.
/// Can be toggled to automatically reverse direction and rotation
/// </summary>
public class KinematicMover : MonoBehaviour {
	
	public float objectRotation;
	public float objectMovementX;
	public float objectMovementY;
	public float reverseRotationInterval = 100.0f;
	public float reverseMovementInterval = 100.0f;
	public bool reverseRotation, reverseMovement;
	public float counter = 0;
	
	public void FixedUpdate() {
		
		
		// Both flips share one counter and movement resets it first, so with both intervals at 100
		// the rotation check never sees 100 and rotation never flips.
		if (reverseMovement && counter >= reverseMovementInterval) {
			objectMovementX*=-1;
			objectMovementY*=-1;
			counter = 0;
		}
		if (reverseRotation && counter >= reverseRotationInterval) {
			objectRotation*=-1;
			counter=0;
		}
		
		if (reverseRotation ||reverseMovement)
			counter++;
		
		
		transform.Translate(objectMovementX,objectMovementY,0);
		transform.Rotate(0,0,objectRotation);
	}
	
	
}
