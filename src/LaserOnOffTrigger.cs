/*
 * Forwards a hold signal: when the activationTrigger object enters this trigger, activationTarget
 * gets OnBtnDown, and when it leaves, OnBtnUp. Other colliders are ignored, and a target without
 * those handlers raises no error.
 */
using UnityEngine;

public class LaserOnOffTrigger : MonoBehaviour {
	
	public GameObject activationTrigger;
	public GameObject activationTarget;
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	void OnTriggerEnter( Collider col ) 
	{
		if(col.gameObject ==  activationTrigger) {
			activationTarget.SendMessage("OnBtnDown",SendMessageOptions.DontRequireReceiver);

		}
	}

	void OnTriggerExit( Collider col ) 
	{
		if(col.gameObject ==  activationTrigger) {
			activationTarget.SendMessage("OnBtnUp",SendMessageOptions.DontRequireReceiver);		
		}
		
	}
}
