/*
 * Spawns copies of a prefab at this object's pose, either on demand or on a timer counted in
 * physics steps, and keeps the copies in a list. When autoSpawn is set, FixedUpdate sends an early
 * OnSpawn message, starts the spawn sound and then spawns when the counter reaches spawnInterval.
 * Spawn enforces the total limit and culls every live copy once too many are running.
 * KillSpawnedObjects is the shared teardown: it tells each copy it died and resets the count.
 */
using UnityEngine;
using System.Collections;

public class ObjectSpawner : MonoBehaviour {
	
	public int numberOfSpawns = 1;
	
	public GameObject spawnObject;
	
	private GameObject spawnedObject;
	
	public Vector3 spawnVelocity = Vector3.zero;
	
	public bool autoSpawn;
	
	public int spawnInterval = 200;
	
	public int counter;
	
	private ArrayList spawnedObjects;
	
	public int maxActiveSpawnsRunning = 20;
	
	public int numSpawned;
	
	public int offsetMessage;
	
	public int offsetParticles;
	
	public GameObject spawnListener;
	
	public GameObject spawnParticles;
	
	public AudioClip spawnSound;

	private Audio audioScript;

	// Use this for initialization
	public void Start ( ) {
	
		spawnedObjects = new ArrayList();
			
		audioScript = (Audio)GetComponent(typeof(Audio));
	}
	
	public void FixedUpdate ( ) {
		
		// A zero time scale means the game is paused, so the counter does not advance.
		if(Time.timeScale == 0){ return; }
		
		if(autoSpawn)
		{
			
			// offsetMessage fires the message ahead of the spawn: with spawnInterval 200 and
			// offsetMessage 20, OnSpawn is sent when counter is 180.
			if(spawnListener != null && counter + offsetMessage == spawnInterval)
			{
				spawnListener.SendMessage("OnSpawn", null, SendMessageOptions.DontRequireReceiver);
			}
			
			if(spawnParticles != null && counter + offsetParticles == spawnInterval && audioScript != null)
			{
				audioScript.PlaySound();
			}
			
			// The counter is reset even when Spawn makes nothing because the limit is reached.
			if(counter >= spawnInterval)
			{
				if(spawnParticles != null)
				{
					Instantiate(spawnParticles, gameObject.transform.position, gameObject.transform.rotation);
				}
				
				if(audioScript != null)
				{
					audioScript.StopSound();
				}
				
				if(spawnSound != null) {
					Tools.MakeSoundObject(gameObject,   transform.position,  spawnSound, 150);	
				}
				
				
				Spawn();
				
				
				counter = 0;
			}
			else if(numSpawned < numberOfSpawns || numberOfSpawns == 0)
			{
				// numberOfSpawns of 0 means no limit; otherwise the timer stops once the limit is
				// reached.
				counter ++;
			}
		}
	 }
	 
	public void OnDrawGizmos( ) { 
		Gizmos.DrawIcon(transform.position, "Plus Icon.tif"); 
	}
	
	public void Spawn ( ) {
		
		if(numSpawned < numberOfSpawns || numberOfSpawns == 0)
		{
			spawnedObject = (GameObject)Instantiate(
				spawnObject, 
				gameObject.transform.position, 
				gameObject.transform.rotation);
			
			if(spawnedObject.rigidbody != null)
			{
				spawnedObject.rigidbody.velocity = spawnVelocity;
			}
			
			// The cull runs before the new copy is counted, so the list afterwards holds only the
			// new copy and numSpawned restarts at 1.
			if(numSpawned >= maxActiveSpawnsRunning )
			{
				KillSpawnedObjects();
			}
			
			numSpawned ++;
			
			spawnedObjects.Add(spawnedObject);
		}
		
	}
	
	/// <summary>
	/// Skips both the numberOfSpawns limit and the cull, but still counts and tracks the copy.
	/// </summary>
	public void Spawn(GameObject _spawnObject)
	{
		spawnedObject = (GameObject)Instantiate(
			_spawnObject, 
			gameObject.transform.position, 
			gameObject.transform.rotation);
		
		if(spawnedObject.rigidbody != null)
		{
			spawnedObject.rigidbody.velocity = spawnVelocity;
		}
		
		numSpawned ++;
		spawnedObjects.Add(spawnedObject);
	}
	
	public void KillSpawnedObjects ( ) {
		
		Debug.Log("KillSpawnedObjects");
		
		for(int i = 0; i < spawnedObjects.Count; i ++)
		{
			GameObject o = (GameObject)spawnedObjects[i];
			
			// Entries whose objects were already destroyed compare equal to null and are skipped.
			if(o != null)
			{
				if(spawnParticles != null)
				{
					Instantiate(spawnParticles, o.transform.position, gameObject.transform.rotation);
				}
				
				// Copies are not destroyed here; they only receive OnDeath, and the list forgets
				// them.
				o.SendMessage("OnDeath", null, SendMessageOptions.DontRequireReceiver);
			}
		}
		
		spawnedObjects = new ArrayList();
		numSpawned = 0;
		
	}
}
