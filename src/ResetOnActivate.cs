/*
 * Returns the object to its world pose from Awake each time it is enabled, and also on disable
 * when useDisable is set.
 */
using UnityEngine;

public class ResetOnActivate : MonoBehaviour {

	Quaternion origRot;
	Vector3 	origPos;
	
	public bool useDisable;
	
	void Awake() {
		origPos = transform.position;
		origRot = transform.rotation;
	}
	
	void OnEnable()
	{
		transform.position = origPos;
		transform.rotation = origRot;
		
		// Only the linear velocity is cleared, so any spin is kept.
		if(!rigidbody.isKinematic)
		{
			rigidbody.velocity = Vector3.zero;
		}
		
	}
	
	void OnDisable()
	{
		if(!useDisable){ return; }
		
		transform.position = origPos;
		transform.rotation = origRot;
		
		if(!rigidbody.isKinematic)
		{
			rigidbody.velocity = Vector3.zero;
		}
	}
}
