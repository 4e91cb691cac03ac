using UnityEngine;

public class KillMax : MonoBehaviour {

	public bool onlyIfMoving;
	/// <summary>
	/// Compared with sqrMagnitude, so it is a squared speed: 25 means speed 5.
	/// </summary>
	public float killVelocity;

	//if true, if Max passes by the object, then the object will not kill him regardless
	//D: There's also a bug that surfaces when this is active and max lands on the left side of the boulder, killing him
	public bool compareVectors;
	public bool killOthers;

	void Start () {
	
	}

	public void OnCollisionEnter (Collision victim) {

		// GameHandler may be missing here; that case falls to the branches for other objects.
		if (GameHandler.instance != null && victim.gameObject == GameHandler.instance.max) {
			
			if(!onlyIfMoving) {
				GameHandler.instance.max.SendMessage ("OnDeath", SendMessageOptions.DontRequireReceiver);
			}
			else {
				
				if(rigidbody != null)
				{
					Vector3 velocity = rigidbody.velocity;
					
					if(velocity.sqrMagnitude > killVelocity) {
						//basically, if the latter vector is to the right of the former,
						//and max is too, or if the latter vector is to the left and max is,
						//there are no collisions
						
						if(compareVectors)
						{
							// Max is spared when this hazard is right of him and moving right,
							// away from him.
							if(transform.position.x > GameHandler.instance.max.transform.position.x && rigidbody.velocity.x > 0)
							{
								return;
							}
							
							// Same for left of him and moving left.
							if(transform.position.x < GameHandler.instance.max.transform.position.x && rigidbody.velocity.x < 0)
							{
								return;
							}
						}
						
						GameHandler.instance.max.SendMessage ("OnDeath", SendMessageOptions.DontRequireReceiver);
					}
				}
				
			}

		}
		else if (!onlyIfMoving) {
			victim.gameObject.SendMessage ("OnDeath", SendMessageOptions.DontRequireReceiver);
		}
		else if (rigidbody != null)
		{
			// Objects other than Max skip the direction check.
			if(rigidbody.velocity.sqrMagnitude > killVelocity) {
				victim.gameObject.SendMessage ("OnDeath", SendMessageOptions.DontRequireReceiver);
			}
		}
	}

	public void OnTriggerEnter (Collider victim) {
		
		// Same rules as the collision handler, for trigger contacts.
		if (GameHandler.instance != null && victim.gameObject == GameHandler.instance.max) {
			
			if(!onlyIfMoving) {
				GameHandler.instance.max.SendMessage ("OnDeath", SendMessageOptions.DontRequireReceiver);
			}
			else {
				
				if(rigidbody != null)
				{
					Vector3 velocity = rigidbody.velocity;
					
					// killVelocity is again a squared speed.
					if(velocity.sqrMagnitude > killVelocity) {
						
						//basically, if the latter vector is to the right of the former,
						//and max is too, or if the latter vector is to the left and max is,
						//there are no collisions
						
						if(compareVectors)
						{
							if(transform.position.x > GameHandler.instance.max.transform.position.x && rigidbody.velocity.x > 0)
							{
								return;
							}
							
							if(transform.position.x < GameHandler.instance.max.transform.position.x && rigidbody.velocity.x < 0)
							{
								return;
							}
						}
						
						GameHandler.instance.max.SendMessage ("OnDeath", SendMessageOptions.DontRequireReceiver);
					}
				}
				
			}
			
		}
		else if (!onlyIfMoving) {
			// Non-Max victims die without a speed check when onlyIfMoving is off.
			victim.gameObject.SendMessage ("OnDeath", SendMessageOptions.DontRequireReceiver);
		}
		else if (rigidbody != null)
		{
			if(rigidbody.velocity.sqrMagnitude > killVelocity) {
				victim.gameObject.SendMessage ("OnDeath", SendMessageOptions.DontRequireReceiver);
			}
		}
	}
	
	public void OnDrawGizmos()
	{
		Gizmos.DrawIcon(transform.position, "Skull And Crossbones Icon.tif");
		
	}
}
