using UnityEngine;

/// <summary>
/// Added by Pen to each drawn object: a hit harder than minCollisionVelocity puts the particle
/// effect at the first contact point.
/// </summary>
public class ColissionParticleScript : MonoBehaviour {

	public float minCollisionVelocity;
	public GameObject particleSystem;

	void OnCollisionEnter(Collision collision) {
		if (particleSystem == null) {
			return;
		}
		if (collision.relativeVelocity.magnitude > minCollisionVelocity) {
			Instantiate(particleSystem, collision.contacts[0].point, Quaternion.identity);
		}
	}
}
