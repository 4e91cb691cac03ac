/*
 * Breaks a rock after rockLife collisions; Volcano sets rockLife on each rock it spawns. Every hit
 * plays the collision sound, and the hit that reaches rockLife (the third for 3, the first for 0
 * or less) plays the destroy sound, spawns the explosion and destroys the rock. Falling faster
 * than 50 units per second starts its audio.
 */
using UnityEngine;

public class VolcanoStone : MonoBehaviour {

	public float breakForce;
	public GameObject explosion;

    private int HitPoints = 0;

    public AudioClip rockDestroy;
    public AudioClip rockCol;
    public int rockLife = 3;


     void Update()
    {
        if ((rigidbody.velocity.y < -50.0) && !audio.isPlaying)
            audio.Play();
    }
	
	public void OnCollisionEnter(Collision col)
	{
        Tools.MakeSoundObject(gameObject, transform.position, rockCol, 200);
        
        HitPoints++;
        if (HitPoints >= rockLife)
        {
            Tools.MakeSoundObject(transform.position, rockDestroy, 200);
            Instantiate(explosion, gameObject.transform.position, Quaternion.identity);
            Destroy(gameObject);
        }
	}
}
