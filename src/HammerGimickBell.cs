/*
 * Reveals a reward when a pushed counter object comes close. Start hides the reward, and each
 * physics step measures pushCounter's distance. The first time it is under 5 units, the reward is
 * shown and given spawnVelocity, and the sound plays.
 */
using UnityEngine;

public class HammerGimickBell : MonoBehaviour {

	public GameObject pushCounter;
	public GameObject rewardPickup;
	
	public bool spawned;
	
	public Vector3 spawnVelocity = Vector3.zero;
	
	
	float distance;
	// Use this for initialization
	void Start () {
		
		Tools.DeActivateObjectAndChildren(rewardPickup);
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	void FixedUpdate()
	{
		
		distance = Vector3.Distance(pushCounter.transform.position, transform.position);
		
		
		if (distance < 5 && spawned == false)
		{
			Debug.Log("NAME: " +  transform.name);
			spawned = true;
			Tools.ActivateObjectAndChildren(rewardPickup);
			rewardPickup.rigidbody.velocity = spawnVelocity;
			audio.Play();
		}
		
		
	}
}
