/*
 * Makes kinematicGameObject non-kinematic and wakes it when target, or max if target is unset,
 * enters. Nothing sets it back.
 */
using UnityEngine;

public class KinematicTriggerOneTime : MonoBehaviour {
	
	public GameObject target;
	
	public GameObject kinematicGameObject;
	
	// Use this for initialization
	void Start () {
	
	}
	
	void OnTriggerEnter(Collider victim) { 
		if(victim.gameObject == target || (target==null && victim.gameObject == GameHandler.instance.max)){
			kinematicGameObject.rigidbody.isKinematic = false;
			kinematicGameObject.rigidbody.WakeUp();
		}
	}
}
