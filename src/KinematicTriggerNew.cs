/*
 * Flips kinematicGameObject's kinematic state and wakes it each time target, or max when target is
 * unset, enters the trigger.
 */
using UnityEngine;

public class KinematicTriggerNew : MonoBehaviour {
	
	public GameObject target;
	
	public GameObject kinematicGameObject;
	
	void OnTriggerEnter(Collider victim) {
		if(victim.gameObject == target || (target==null && victim.gameObject == GameHandler.instance.max)){
			kinematicGameObject.rigidbody.isKinematic = !(kinematicGameObject.rigidbody.isKinematic);
			kinematicGameObject.rigidbody.WakeUp();
		}
	}
}
