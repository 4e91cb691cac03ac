/*
 * In autoSpawn mode this counts physics steps, and at spawnInterval it emits particles and sound
 * and calls Spawn, which puts a ball at the launcher with spawnVelocity. Before the launch it can
 * send OnSpawn to spawnListener and start the particles and Audio early, offsetMessage and
 * offsetParticles steps ahead. numSpawned counts launches against numberOfSpawns, where 0 means no
 * limit. Once numSpawned reaches maxActiveSpawnsRunning, KillSpawnedObjects sends OnDeath to each
 * listed object and resets the list and the count.
 */
using UnityEngine;
using System.Collections;

public class TennisBallLauncher : MonoBehaviour {
	
	//CLONE STAMPEDER
	public GameObject spawnObject;
	private GameObject spawnedObject;
	
	ArrayList spawnedObjects;
	
	public int numberOfSpawns = 1;
	
	public int spawnInterval = 200;
	
	public bool autoSpawn = false;
	
	public int counter = 0;

	public int numSpawned =0;
	
	
	public Vector3 spawnVelocity = Vector3.zero;
	
	public int maxActiveSpawnsRunning = 20;
	
	public int offsetMessage = 0;
	public int offsetParticles = 0;
	
	public GameObject spawnListener;
	public GameObject spawnParticles;
	
	public AudioClip spawnSound;
	Audio audioScript;
	
	
	// Use this for initialization
	public void Start () {
		spawnedObjects = new ArrayList();
		audioScript = (Audio)GetComponent(typeof(Audio));
	}
	
	
	// Update is called once per frame
	public void FixedUpdate () {
		
		if(Time.timeScale == 0)
			return;
		
		if(autoSpawn){
			
			if(spawnListener != null)
			if((counter+offsetMessage) == spawnInterval){
				spawnListener.SendMessage("OnSpawn",null,SendMessageOptions.DontRequireReceiver);				
			}
			
			if(spawnParticles != null)
			if(counter+offsetParticles == spawnInterval){
				Object.Instantiate(spawnParticles,gameObject.transform.position,gameObject.transform.rotation);
				if(audioScript != null)
				audioScript.PlaySound();
			}
			
			
		
			// The counter only climbs while launches remain, so once numberOfSpawns is used up it
			// stops short of the interval and no more launches happen.
			if(counter >= spawnInterval){
				if(spawnParticles != null)
				Object.Instantiate(spawnParticles,gameObject.transform.position,gameObject.transform.rotation);
				if(audioScript != null)
				audioScript.StopSound();
				if(spawnSound != null)
				Tools.MakeSoundObject(gameObject,transform.position,spawnSound,250);
				Spawn();
				counter = 0;
			}else if(numSpawned < numberOfSpawns || numberOfSpawns == 0){
				counter++;
			}
		}
		
		
	}
	
	public void OnDrawGizmos(){
		Gizmos.DrawIcon(transform.position,"Plus Icon.tif");
	}
	
	/// <summary>
	/// Makes the ball from spawnObject the first time (or when it is gone), then reuses it, moving
	/// it back to the launcher and resetting its velocity.
	/// </summary>
	public void Spawn(){
		if(numSpawned < numberOfSpawns || numberOfSpawns == 0){
			if(spawnedObject == null)
				spawnedObject = (GameObject) Instantiate(spawnObject, transform.position, transform.rotation);
			spawnedObject.transform.position = transform.position;
			if(spawnedObject.rigidbody != null){
				spawnedObject.rigidbody.velocity = spawnVelocity;
			}
			
			// Reaching maxActiveSpawnsRunning empties the list and zeroes numSpawned before this
			// launch is counted, so the count restarts at 1.
			if(numSpawned >= maxActiveSpawnsRunning){
				KillSpawnedObjects();
			}
			
			numSpawned ++;
			spawnedObjects.Add(spawnedObject);
		}
	}
	
	public void Spawn(GameObject _spawnObject){
		spawnedObject = (GameObject) Instantiate(_spawnObject, gameObject.transform.position, gameObject.transform.rotation);
		
		if(spawnedObject.rigidbody != null){
			spawnedObject.rigidbody.velocity = spawnVelocity;
		}
		numSpawned ++;
		spawnedObjects.Add(spawnedObject);
	}
	
	public void KillSpawnedObjects(){
		Debug.Log("KillSpawnedObjects");
		for (int i=0;i<spawnedObjects.Count;i++){
			GameObject go = (GameObject) spawnedObjects[i];
			if(go != null){
				
				if(spawnParticles != null)
				Object.Instantiate(spawnParticles,go.transform.position,gameObject.transform.rotation);
				
				go.SendMessage("OnDeath",null,SendMessageOptions.DontRequireReceiver);
				}
		}
		
		// Setting numSpawned back to zero also reopens launches under the numberOfSpawns limit.
		spawnedObjects = new ArrayList();
		
		numSpawned = 0;
	}
}
