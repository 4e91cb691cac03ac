/*
 * Destroys the object a delay after it takes a hit harder than force, optionally leaving a
 * particle prefab behind.
 */
using UnityEngine;

public class BreakOnHardCollision : MonoBehaviour {
	
	public float force;
	public float deathTime;
	public GameObject spawnParticles;
	
	// Use this for initialization
	void Start () {
	
	}
	
	void OnCollisionEnter (Collision col) {
		// The length of impactForceSum is compared with force, and lighter hits do nothing.
		if(col.impactForceSum.magnitude > force){
			Tools.Invoke("WaitAndDestroy", deathTime, this.gameObject);
		}
	}
	
	void OnDisable (){
		StopAllCoroutines();
	}
	
	public void WaitAndDestroy () {
		if(spawnParticles != null){
			Instantiate(spawnParticles, gameObject.transform.position, gameObject.transform.rotation);
		}
		Destroy(gameObject);
	}
}
