/*
 * Deletes player drawings that touch this object. Each handler checks that the collider is on the
 * DrawingColliders layer. It then uses Tools.GetComponentInParents to find the Drawing that owns
 * the collider and calls Delete(true) on it. The two handlers are the same, so solid and trigger
 * setups both work.
 */
using UnityEngine;

public class KillDrawings : MonoBehaviour {

	public void OnCollisionEnter (Collision victim) {
		
		if (victim.collider.gameObject.layer == LayerMask.NameToLayer ("DrawingColliders")) {
			
			Drawing victimScript = (Drawing)Tools.GetComponentInParents (victim.collider.gameObject.transform,"Drawing");
			victimScript.Delete (true);
		}
		
	}

	public void OnTriggerEnter (Collider victim) {
		
		if (victim.collider.gameObject.layer == LayerMask.NameToLayer ("DrawingColliders")) {
			
			Drawing victimScript = (Drawing)Tools.GetComponentInParents (victim.collider.gameObject.transform,"Drawing");
			victimScript.Delete (true);
		}
		
	}

	public void OnDrawGizmos()
	{
		Gizmos.DrawIcon(transform.position, "KDI.tif");
	}
}
