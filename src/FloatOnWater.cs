/*
 * Saves the rigidbody's mass, drag and angular drag on Awake, and restores them on OnDisable while
 * also zeroing the constant force.
 */
using UnityEngine;

public class FloatOnWater : MonoBehaviour {
	
	[HideInInspector]
	public float origDrag, origAngularDrag, origMass;
	
    public void Awake() {
		origMass = rigidbody.mass;
		origDrag = rigidbody.drag;
		origAngularDrag = rigidbody.angularDrag;
    }
	
	public void OnDisable() {
		rigidbody.angularDrag = origAngularDrag;
		rigidbody.mass = origMass;
		rigidbody.drag = origDrag;	
		
		// Only the ConstantForce's force is cleared; its torque is left as it was.
		if (rigidbody.rigidbody.constantForce != null)
			rigidbody.rigidbody.constantForce.force = new Vector3(0,0,0);
	}
}
