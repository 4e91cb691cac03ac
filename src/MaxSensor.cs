/*
 * Casts one ray per physics step and publishes the result in public fields for other scripts. The
 * ray follows direction rotated by this object, or in world space when directionReleativeToMax is
 * false. It skips the Triggers and Drawings layers and hits on ignoreRB.
 */
using UnityEngine;
public class MaxSensor : MonoBehaviour {
	public bool directionReleativeToMax = true;
	
	public bool isTriggered = false;
	public int triggeredNum = 0;
	public Collider collidingWith;
	public Rigidbody targetRigidBody;
	public Vector3 direction;
	
	public float distance; // between sensor and collider
	public float distToTrigger;// threshold for triggering
	public RaycastHit rh;
	public Rigidbody ignoreRB; // pass in maxs rigid body to ignore
	
	private int triggerLayerId;
	private int drawingsLayerId;
	private LayerMask layerTriggers;
	private LayerMask layerObstacles;
	
	// Use this for initialization
	void Start () {
		triggerLayerId = LayerMask.NameToLayer("Triggers");
		drawingsLayerId = LayerMask.NameToLayer("Drawings");
		layerTriggers = 1 << triggerLayerId;
		// Bit mask of every layer except Triggers and Drawings, used for the raycast.
		layerObstacles = ~(1 << triggerLayerId | 1 << drawingsLayerId);
	}
	
	void FixedUpdate() {
		// Cleared every step so a miss leaves them false or null; distance keeps the value of the
		// last hit.
		isTriggered = false;
		targetRigidBody = null;
		collidingWith = null;
		Ray r = new Ray(transform.position, transform.rotation * direction); 
		
		if(! directionReleativeToMax){
            r = new Ray(transform.position, direction);
        }
		
		Debug.DrawRay(r.origin, r.direction * distToTrigger, Color.red);
        if(Physics.Raycast( r, out rh, distToTrigger, layerObstacles )){ 

			// Only the first hit is examined, so hitting ignoreRB ends the step untriggered even
			// if something lies behind it.
			if(rh.rigidbody == ignoreRB && ignoreRB != null)
				return;
			
			distance = Vector3.Distance(transform.position, rh.point);
			collidingWith = rh.collider;
			targetRigidBody = rh.collider.attachedRigidbody;
			if( distance < distToTrigger){
					isTriggered = true;
			}
        }
    }
}
