/*
 * Kills Max when he touches this object, through either a solid collision or a trigger. Both
 * handlers send OnDeath to Max. If onlyIfMoving is set, they do so only when this object's own
 * rigidbody is moving faster than velocity.
 */
using UnityEngine;

public class HurtMax : MonoBehaviour {

	public bool onlyIfMoving;
	/// <summary>
	/// This is compared with the plain speed, not the squared speed, in units per second.
	/// </summary>
	public float velocity;


	void Start () {
	
	}

	public void OnCollisionEnter (Collision victim) {
		if (victim.gameObject == GameHandler.instance.max) {

			if(!onlyIfMoving) {
				GameHandler.instance.max.SendMessage ("OnDeath", SendMessageOptions.DontRequireReceiver);
			}
			else {
				
				// The speed read here is this object's, not Max's, so a still hazard never kills
				// when onlyIfMoving is set.
				if(rigidbody.velocity.magnitude > velocity) {
					GameHandler.instance.max.SendMessage ("OnDeath", SendMessageOptions.DontRequireReceiver);
				}
				
			}

		}
	}

	public void OnTriggerEnter (Collider victim) {
		if (victim.gameObject == GameHandler.instance.max) {
			
			if(!onlyIfMoving) {
				GameHandler.instance.max.SendMessage ("OnDeath", SendMessageOptions.DontRequireReceiver);
			}
			else {
				
				if(rigidbody.velocity.magnitude > velocity) {
					GameHandler.instance.max.SendMessage ("OnDeath", SendMessageOptions.DontRequireReceiver);
				}
				
			}
			
		}
	}
	
	public void OnDrawGizmos()
	{
		Gizmos.DrawIcon(transform.position, "Skull And Crossbones Icon.tif");
		
	}
}
