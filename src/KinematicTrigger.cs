/*
 * Counts Update frames after the object named targetName1 enters or leaves. kinematicGameObject
 * becomes non-kinematic releaseVal frames after entry and kinematic holdVal frames after exit.
 */
using UnityEngine;

public class KinematicTrigger : MonoBehaviour {
	
	public string targetName1;
	
	public GameObject kinematicGameObject;
	
	public bool release;
	public bool hold;
	
	public int triggerTimer = 0;
	public int releaseVal;
	public int holdVal;
	
	void OnTriggerEnter(Collider victim) {
		if(victim.gameObject.name == targetName1){
			hold = false;
			release = true;
			triggerTimer = 0;
		}
	}
	
	void OnTriggerExit(Collider victim) {
		if(victim.gameObject.name == targetName1){
			release = false;
			hold = true;
			triggerTimer = 0;
		}
	}
	
	void Update(){
		if(release){
			triggerTimer++;
			// The equality fires once per entry or exit. With releaseVal 30 it acts on the 30th
			// Update, and a value of 0 or below never acts.
			if(triggerTimer == releaseVal){
				kinematicGameObject.rigidbody.isKinematic = false;
			}
		}
		else if(hold){
			triggerTimer++;
			if(triggerTimer == holdVal){
				kinematicGameObject.rigidbody.isKinematic = true;
			}
		}
	}
}
