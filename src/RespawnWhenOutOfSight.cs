/*
 * Sends a physics object back to its starting pose when it is reported inactive, with a dust puff.
 * Start records the position, rotation and drag; it also reads GameHandler's activity area, so
 * GameHandler must exist by then.
 */
using UnityEngine;

public class RespawnWhenOutOfSight : MonoBehaviour {
	
	public bool active;
	public GameObject spawnParticles;
	Vector3 startPos;
	GameObject activityArea;
	BoxCollider activityBox;
	float startDrag;
	bool hasSpawned;
	Quaternion startRot;
	
	// Use this for initialization
	void Start () {
		
		startPos = transform.position;
		activityArea = GameHandler.instance.activityArea.gameObject;
		activityBox = (BoxCollider)activityArea.GetComponent(typeof(BoxCollider));
		startDrag = transform.rigidbody.drag;
		startRot = transform.rotation;
	}
	
	void Update ( ) {
	}
	public void OnInActive()
	{
		// The dust is made at the start position, where the object reappears, not where it
		// vanished.
		MakeDust();
		RePos();
	}
	
	public void MakeDust ( ) {
		
		Instantiate(
			spawnParticles, 
			startPos, 
			Quaternion.identity);
	}
	
	public void RePos( ){
		
		transform.rotation = startRot;
		
		transform.position = startPos;

		// Clearing both velocities stops the object drifting or spinning from its old motion.
		transform.rigidbody.velocity = new Vector3(0,0,0);
		transform.rigidbody.angularVelocity = new Vector3(0,0,0);
		transform.rigidbody.drag = startDrag;
	}
}
