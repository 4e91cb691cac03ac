/*
 * Launches projectile once triggerTarget, which defaults to Max, enters. It sets the projectile's
 * velocity and optional spin about z, then destroys this trigger so it fires only once.
 */
using UnityEngine;

public class TriggerdObjectLauncher : MonoBehaviour {

   public Vector3 launchVelocity = Vector3.zero;	
   public GameObject projectile;	
   public bool addSpin;	
   public float spinVelocity;
   public GameObject triggerTarget;
   
	// Use this for initialization
	void Start () 
    {
		if (triggerTarget == null)
			triggerTarget = GameHandler.instance.max;
		
	}
	
	void OnTriggerEnter(Collider other)
	{
		if (other.gameObject == triggerTarget)
	          Launch();   
	}
	
	void Launch()
	{
		projectile.rigidbody.velocity = launchVelocity;	
		
		if (addSpin)
			projectile.rigidbody.angularVelocity = Vector3.forward * spinVelocity;
		Destroy(gameObject);
	}
	
}
