/*
 * Sets the upward velocity of each non-kinematic rigidbody in the trigger to power, keeping its x
 * velocity and zeroing z.
 */
using UnityEngine;

public class ShootupTrigger : MonoBehaviour {

	public float power = 500;

	void OnTriggerEnter(Collider col){
	    if(col.attachedRigidbody != null && !col.attachedRigidbody.isKinematic)
		{
			col.attachedRigidbody.velocity= new Vector3 (col.attachedRigidbody.velocity.x, power , 0);
		}
	}
	
	/// <summary>
	/// Repeating this each step holds the upward speed at power for as long as the body stays
	/// inside.
	/// </summary>
	void OnTriggerStay(Collider col){
	    if(col.attachedRigidbody != null && !col.attachedRigidbody.isKinematic)
		{
			col.attachedRigidbody.velocity= new Vector3 (col.attachedRigidbody.velocity.x, power , 0);
		}
	}




}
