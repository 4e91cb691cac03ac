/*
 * Pushes each rigidbody staying in the trigger along this object's right axis with power.
 */
using UnityEngine;

public class Speedup : MonoBehaviour {

	public float power;
	void OnTriggerStay(Collider coll) {
		if(coll.rigidbody)
			coll.rigidbody.AddForce(transform.right * power);		
	}
}
