/*
 * On OnDeath it optionally spawns deathParticles at its position. It then destroys destroyTarget,
 * or its own GameObject when no target is set.
 */
using UnityEngine;

public class DeathScript : MonoBehaviour 
{
	
	public GameObject destroyTarget;

	public void OnDeath()
	{
		Debug.Log ("OnDeath");
		
		if (deathParticles != null) {
			Instantiate (deathParticles, gameObject.transform.position, gameObject.transform.rotation);
		}
		if (destroyTarget == null) {
			Destroy (gameObject);
		}
		else {
			Destroy (destroyTarget);

		}

	}


	public GameObject deathParticles;
	
	
	public void OnDrawGizmos()
	{
		Gizmos.DrawIcon(transform.position, "Skull And Crossbones Icon.tif");
		
	}
}
