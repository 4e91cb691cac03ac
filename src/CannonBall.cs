/*
 * Plays a rolling sound while the ball moves fast, and on a collision after fuseTime real seconds
 * spawns an explosion and an explosion-sound object, then removes itself.
 */
using UnityEngine;

public class CannonBall : MonoBehaviour 
{
	public	GameObject	explosion;
	public	AudioClip	explosionSound;
	
	public	float		fuseTime;
	
	private float		startTime;

	private void Start() 
	{
		startTime = Time.realtimeSinceStartup;	
	}
	
	private void Update()
	{
		if (transform.rigidbody.velocity.magnitude > 100 && !audio.isPlaying)
		{
			audio.Play();
		}
	}
	
	public void OnCollisionEnter(Collision col)
	{
		// Real time since Start is used, so timeScale does not stretch the fuse, and hits before
		// it runs out are ignored.
		if ((Time.realtimeSinceStartup - startTime) > fuseTime)
		{
			// make temp gameobject with sound source and sound attached to it.
			
			GameObject go = new GameObject("cannonballExplosion");
			go.AddComponent(typeof(AudioSource));
			//AudioSource Attached
			go.audio.clip = explosionSound;
			go.audio.loop = false;
			go.audio.playOnAwake = false;
			
			go.AddComponent(typeof(EmitEffectSound));

			Instantiate(explosion, col.transform.position, Quaternion.identity);
		
			Destroy(gameObject);
		}
	}
}
