/*
 * Sends OnDeath to whatever enters the trigger, unless the entering body's object carries a
 * component named in excludeObjectsWithComponent.
 */
using UnityEngine;

public class DeathTrigger : MonoBehaviour {

	public string[] excludeObjectsWithComponent;


	public void OnTriggerEnter (Collider victim) {

		bool exclude = false;

		for (int i = 0; i < excludeObjectsWithComponent.Length; i ++) {

			// The exclusion check looks at the attached rigidbody's object, but the message goes
			// to the collider's own object, which may be a child of it.
			if (victim.attachedRigidbody.gameObject.GetComponent (excludeObjectsWithComponent[i]) != null) {
				exclude = true;
			}
		}

		// With an empty list, every entering collider receives OnDeath.
		if (!exclude) {
						victim.gameObject.SendMessage ("OnDeath", SendMessageOptions.DontRequireReceiver);
		}

	}

	public void OnDrawGizmos()
	{
		Gizmos.DrawIcon(transform.position, "Skull And Crossbones Icon.tif");
		
	}
}
