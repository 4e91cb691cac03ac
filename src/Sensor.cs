/*
 * Acts as a trigger volume that reacts when a chosen object, or any object, enters it. On each new
 * entry it adds a component by type name to targetGameObject and creates a prefab. On exit it
 * forgets the object and, when removeOnExit is set, destroys the last component added and the last
 * object created.
 */
using UnityEngine;
using System.Collections;

[RequireComponent(typeof(BoxCollider))]
[RequireComponent(typeof(Rigidbody))]
public class Sensor : MonoBehaviour {

	public Vector3 size;
	
	public bool isTriggered;
	
	public string monoScript;
	
	public GameObject prefabToCreate;
	
	public GameObject targetGameObject;
	
	public GameObject triggerGameObject;
	
	public bool removeOnExit;
	
	public bool onlyTriggerOnce;
	
	bool hasBeenTriggered;
	
	GameObject objectCreated;
	
	Object componentAdded;
	
	ArrayList curTriggers = new ArrayList();
	
	// Use this for initialization
	void Start () {
		// The sensor is forced to be a trigger and weightless, so it detects objects without
		// falling or pushing them.
		collider.isTrigger = true;
		rigidbody.useGravity = false;
	}
	
	public void OnTriggerEnter (Collider _other) {
		
		GameObject other = _other.gameObject;
		
		// Colliders are mapped to their direct parent, so several child colliders of one object
		// count as one entrant.
		if(other.transform.parent != null)
		{
			other = other.transform.parent.gameObject;
		}
		
		// A null triggerGameObject means any object can trigger the sensor.
		if(other == triggerGameObject || triggerGameObject == null)
		{

			// An object already inside does not fire again until it has left.
			if(curTriggers.IndexOf(other) == -1)
			{
				curTriggers.Add(other);
				
				if(monoScript != null && monoScript != "")
				{
					componentAdded = targetGameObject.AddComponent(monoScript);
				}
				
				if(prefabToCreate != null)
				{
					
					objectCreated = (GameObject)Instantiate(prefabToCreate);
				}
				
				hasBeenTriggered = true;
			}
			
		}
		
	}

		
	public void OnTriggerExit(Collider _other) {
		
		GameObject other = _other.gameObject;
		
		if(other.transform.parent != null)
		{
			other = other.transform.parent.gameObject;
		}
		
		if(other == triggerGameObject || triggerGameObject == null)
		{
			curTriggers.Remove(other);
			
			if(!removeOnExit)
			{
				return;
			}
			
			if(componentAdded != null) 
			{
				Destroy(componentAdded);
			}
			
			// This checks the prefab field rather than objectCreated, so the created object is
			// destroyed only while a prefab is still set.
			if(prefabToCreate != null) {
				Destroy(objectCreated);
			}
		}
	}
}
