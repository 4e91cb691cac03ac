/*
 * Fires volleys of copies of spawnObject from this object's position, timed in frames rather than
 * seconds, so nothing spawns while Time.timeScale is 0. Update places one object every
 * individualDelay+2 frames until a volley is done, then stops and passes StartBurst and
 * volleyDelay to Tools.Invoke; StartBurst turns bursting back on. OnEnable resets the counters, so
 * re-enabling starts a fresh volley.
 */
using UnityEngine;

public class BurstObjectSpawner : MonoBehaviour
{
	
	public GameObject spawnObject;

	public Vector3 spawnVelocity;
	
	public int burstAmount = 10;

	public int individualDelay = 10;

	public float volleyDelay = 20.0f;

	public float velocityDeviation = 10.0f;

	private ObjectSpawner spawnScript;
	
	private GameObject spawnedObject;

	private int frameCounter;

	private int spawnCounter;

	private bool bursting = true;

	public AudioClip sound;


	// Use this for initialization
	void Start () {

	}

	void Update ()
	{
		if (Time.timeScale == 0)
			return;

		if (bursting) {
			// With individualDelay 10, the counter climbs from 0 to 11 over 11 frames, and the
			// 12th frame spawns.
			if (frameCounter > individualDelay)
			{
				frameCounter = 0;
				// Using <= gives burstAmount+1 objects per volley, which is 11 with the default of
				// 10.
				if (spawnCounter <= burstAmount) {
					Spawn ();
				}
				else
				{
					bursting = false;
					spawnCounter = 0;
					Tools.Invoke ("StartBurst", volleyDelay, gameObject);
					Debug.Log ("invoking");
				}
			}
			else
			{
				frameCounter++;
			}
			
		}

	}

	public void StartBurst()
	{
		Debug.Log ("called by invoke");
		bursting = true;
	}

	public void OnEnable()
	{
		bursting = true;
		frameCounter = 0;
		spawnCounter = 0;
	}

	private void Spawn ()
	{
		spawnedObject = Instantiate (spawnObject, gameObject.transform.position, gameObject.transform.rotation) as GameObject;		
		spawnCounter++;
		if (spawnedObject.rigidbody != null) {
			// Each offset falls in [-velocityDeviation/2, velocityDeviation/2], which is ±5 for
			// the default 10. Only x and y vary, so z velocity comes from spawnVelocity alone.
			float rand1 = (Random.Range (0.0f, velocityDeviation) - (velocityDeviation / 2));
			float rand2 = (Random.Range (0.0f, velocityDeviation) - (velocityDeviation / 2));
			Vector3 deviation = new Vector3 (rand1, rand2, 0.0f);
			spawnedObject.rigidbody.velocity = spawnVelocity + deviation;
			// The sound plays only for spawned objects that have a rigidbody.
			if(sound != null)
			{
				Tools.MakeSoundObject(gameObject, transform.position, sound, 200);
			}



		}


	}

	public void OnDrawGizmos()
	{
		Gizmos.DrawIcon(transform.position, "Plus Icon.tif");
		
	}

}
