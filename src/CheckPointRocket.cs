/*
 * Launches a rocket after a random delay once game time runs. FixedUpdate hands LightItUp to
 * Tools.Invoke once, and after itsOn is set every physics step calls ShootRocket. ShootRocket
 * ramps force toward shootForce, pushes along local up and counts steps until lifeTime, then
 * explodes, detaches the trail and destroys itself.
 */
using UnityEngine;

public class CheckPointRocket : MonoBehaviour {
	
	public int shootForce;
	public int force;
	
	public GameObject explosion;
	public GameObject particleTrail;
	
	private int rndNum;
	private int timer;
	public int lifeTime = 100;
	bool firstRun = true;
	
	private bool itsOn;
	// Use this for initialization
	void Start () {
		
		rigidbody.isKinematic = true;
		// Integer Random.Range excludes its top, so the default 100 becomes 60 to 104 steps.
		lifeTime += Random.Range(-40, 5);
	
	}
	
	// Update is called once per frame
	void FixedUpdate () {
		if (Time.timeScale != 0 && firstRun)
		{
			Tools.Invoke("LightItUp", Random.Range(0f, 2f), gameObject);
		    firstRun = false;
		}
		
		if (itsOn)
		     ShootRocket();
		
		
	}
	
	public void LightItUp()
	{
		itsOn = true;
	}
	public void ShootRocket()
	{	
		if (!audio.isPlaying)
		{
			audio.Play();
		}
		
		rigidbody.isKinematic = false;
		
		if (force < shootForce)
		{
			force++;
		}
		
		rigidbody.AddRelativeForce(new Vector3(0,force*30,0));
		
		rndNum = Random.Range(0, 101);
		if (rndNum == 100 && force > 30)
		{
			rigidbody.AddRelativeTorque(new Vector3(0, 0, (float)Random.Range(-10000, 10000)));
		}
		
		rigidbody.AddRelativeTorque(new Vector3(-1,0,0));
		
		timer++;
		if (timer >= lifeTime)
		{
			GameObject explo = (GameObject)Instantiate(explosion, transform.position, Quaternion.identity);
			TimedDestruction trail = (TimedDestruction)particleTrail.AddComponent(typeof(TimedDestruction));
			trail.lifeTime = 100f;
			transform.DetachChildren();
			Destroy(gameObject);
		}
	}

}
