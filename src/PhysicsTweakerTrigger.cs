/*
 * When the watched object enters, sets run on the PhysicsTweaker of every listed object; with
 * toggle, its exit clears run again. Start makes this collider a trigger.
 */
using UnityEngine;

/// <summary>
/// PhysicsTweaker trigger.
/// Activates a PhysicsTweaker if the assigned object enters the trigger zone
/// </summary>
public class PhysicsTweakerTrigger : MonoBehaviour {
	
	public GameObject triggerObject;
	public bool toggle;
	/// <summary>
	/// Every entry is dereferenced, so each must be set and carry a PhysicsTweaker.
	/// </summary>
	public GameObject[] runObjects=new GameObject[1];
	
	void Start() {
		collider.isTrigger = true;
	}
	
	public void OnTriggerEnter(Collider other) {
		
		// With triggerObject unset or destroyed, any collider entering starts the tweakers.
		if (triggerObject) {
			
			if (other.gameObject==triggerObject) {
				
					for (int i=0; i<runObjects.Length;i++) {	
						PhysicsTweaker runScript = runObjects[i].GetComponent(typeof(PhysicsTweaker)) as PhysicsTweaker;
						runScript.run=true;
					}
				}
			
		} else {
			
			for(int j=0; j<runObjects.Length; j++) {
				PhysicsTweaker runScript = runObjects[j].GetComponent(typeof(PhysicsTweaker)) as PhysicsTweaker;
				runScript.run = true;
			}
			
		}
			
	}
	
	
	public void OnTriggerExit(Collider other) {
		
		// Without toggle, exits do nothing, so the tweakers keep running after the first entry.
		if (toggle) {	
			
			if (triggerObject) {

				if (other.gameObject==triggerObject) {
					
						for (int i=0; i<runObjects.Length;i++) {	
							PhysicsTweaker runScript = runObjects[i].GetComponent(typeof(PhysicsTweaker)) as PhysicsTweaker;
							runScript.run=false;
						}
				}
				
			} else {
				
				for(int j=0; j<runObjects.Length; j++) {
					PhysicsTweaker runScript = runObjects[j].GetComponent(typeof(PhysicsTweaker)) as PhysicsTweaker;
					runScript.run = false;
				}
			}
		}
			
	}
}
