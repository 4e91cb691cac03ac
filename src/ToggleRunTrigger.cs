/*
 * When the target enters, flips run on every listed PhysicsTweaker. With an empty list, it flips
 * the target's own tweaker and cuts its velocity instead. With toggle, the target's exit flips the
 * listed tweakers back; an empty list does nothing on exit.
 */
using UnityEngine;

public class ToggleRunTrigger : MonoBehaviour {
	
	public GameObject target;
	public bool toggle;
	public GameObject[] runObjects=new GameObject[1];	
	
	void Start() {
		collider.isTrigger = true;
	}
	
	public void OnTriggerEnter(Collider luckyBastard) {
	
		if (luckyBastard.gameObject==target)
		{
			if (runObjects.Length > 0)
			{
				for (int i=0; i<runObjects.Length;i++)
				{	
					PhysicsTweaker runScript = runObjects[i].GetComponent(typeof(PhysicsTweaker)) as PhysicsTweaker;
					runScript.run = !runScript.run;
				}
			}
			else
			{
				PhysicsTweaker runScript = target.GetComponent(typeof(PhysicsTweaker)) as PhysicsTweaker;
				// Keeps a quarter of the velocity, e.g. (8, 4, 0) becomes (2, 1, 0).
				luckyBastard.gameObject.rigidbody.velocity=0.25f*luckyBastard.gameObject.rigidbody.velocity;
				runScript.run= !runScript.run;
			}
		}
	}
	
	public void OnTriggerExit(Collider other) {
		if (other.gameObject==target && toggle) {	
			if (runObjects.Length > 0) {
				for (int i=0; i<runObjects.Length;i++) {	
					PhysicsTweaker runScript = runObjects[i].GetComponent(typeof(PhysicsTweaker)) as PhysicsTweaker;
					runScript.run= !runScript.run;
				}
			}
		}
	}
}
