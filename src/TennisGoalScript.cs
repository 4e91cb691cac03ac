/*
 * When a collider with a rigidbody and the spawned tennis ball's clone name enters, this sends
 * OnBtnUp to targetToActivate, which must have a receiver, and plays the sound here.
 */
using UnityEngine;

public class TennisGoalScript : MonoBehaviour {
	
	public GameObject targetToActivate;
	
	public AudioClip sound;
	
	private void OnTriggerEnter(Collider other){
		if(other.rigidbody != null){
			if(other.name == "obj_tennisBall(Clone)"){
				Debug.Log("GOAL");
				targetToActivate.SendMessage("OnBtnUp",SendMessageOptions.RequireReceiver);
				Tools.MakeSoundObject(gameObject,transform.position,sound,200);
			}
		}
	}
}
