/*
 * Each physics step drives the AudioSource's volume and pitch from the rigidbody's z spin.
 */
using UnityEngine;

[RequireComponent (typeof(AudioSource))]
public class RotatingObjectSound : MonoBehaviour {

	public float maxSpeed;
	public bool debug; 
	private float oldMaxRot = 0.0f;
		
	void FixedUpdate () {
		
		if(debug)
		{
			if(rigidbody.angularVelocity.z > oldMaxRot)
				oldMaxRot = rigidbody.angularVelocity.z;
		}
		
		audio.volume = Mathf.Clamp01(
			Mathf.Abs(rigidbody.angularVelocity.z / maxSpeed)
			);
			
		// Pitch reaches its 1.5 cap once spin hits half maxSpeed; at rest it is 0.5.
		audio.pitch = Mathf.Clamp01(
			Mathf.Abs(rigidbody.angularVelocity.z / (maxSpeed/2.0f))
			) + 0.5f;
	}
}
