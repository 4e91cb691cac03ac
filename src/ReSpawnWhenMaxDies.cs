/*
 * Puts an object back where it started, using the pose and drag recorded in Awake. Start registers
 * for the "maxDeath" message; HandleMaxSpawn always resets, and OnInActive resets only when
 * autoResetWhenInActive is set. useLocalPosition must stay fixed at runtime, because capture and
 * restore both read it.
 */
using UnityEngine;

public class ReSpawnWhenMaxDies : MonoBehaviour {
	
	Vector3 origPos;
	Quaternion origRot;
	float origDrag;
	float origAngDrag;
	
	public bool autoResetWhenInActive;
	
	public bool useLocalPosition;
	
	public bool resetKinematic;
	
	public GameObject spawnParticles;
	
	public bool puffTwice;
	
	
	void Awake()
	{
		if(!useLocalPosition)
		{
			origPos = transform.position;
			origRot = transform.rotation;
		}
		else 
		{
			origPos = transform.localPosition;
			origRot = transform.localRotation;
		}
		
		
		if(rigidbody != null)
		{
			origDrag = rigidbody.drag;
			origAngDrag = rigidbody.angularDrag;
		}
	}
	
	public void Start(){
		Message.Instance.Listen("maxDeath", this);
	}
	
	
	public void OnInActive()
	{
		if(autoResetWhenInActive)
		{
			Reset();
			
		}
	}
	
	public void HandleMaxSpawn()
	{
		
		Reset();
	}
	
	void OnDisable()
	{
		StopAllCoroutines();
	}
	
	public void Reset (){
		
		// With puffTwice there is one puff where the object was and a second one where it
		// reappears.
		if(puffTwice && spawnParticles != null)
		{
			Instantiate(spawnParticles, gameObject.transform.position, gameObject.transform.rotation);
		}
		
		if(!useLocalPosition)
		{
			transform.position = origPos;
			transform.rotation = origRot;
		}
		else 
		{
			transform.localPosition = origPos;
			transform.localRotation = origRot;
		}
		
		
		if(rigidbody != null)
		{
			rigidbody.drag = origDrag;
			rigidbody.angularDrag = origAngDrag;
			if(!rigidbody.isKinematic)
			{
				rigidbody.velocity = Vector3.zero;
				rigidbody.angularVelocity = Vector3.zero;
			}
		}
		
		// This runs after the velocity clear; made kinematic first, the isKinematic check would
		// skip zeroing the speed.
		if(resetKinematic)
		{
			rigidbody.isKinematic = true;
		}
		
		if(spawnParticles != null)
		{
			Instantiate(spawnParticles, gameObject.transform.position, gameObject.transform.rotation);
		}
	}
	
	
}
