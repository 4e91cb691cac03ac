using UnityEngine;

/// <summary>
/// Reward spawns only on contact with GameHandler.instance.max, and only before Goal has been
/// received.
/// </summary>
public class MonsterFootball : MonoBehaviour {
	
	public GameObject rewardObject;
	
	public AudioClip sound;
	
	public AudioClip shootSound;
	
	public Vector3 ballVelocity = Vector3.zero;
	
	public float rewardDelay = 0.5f;
	
	public bool change = true;
	
	private bool hasBeenShot = false;
	
	// Use this for initialization
	void Start () {
		// The reward starts hidden and is shown and placed where the ball is on Reward.
		Tools.DeActivateObjectAndChildren(rewardObject);
	}
	
	
	public void Shoot(){
	
	// Shoot launches only once; later calls do nothing.
	if(hasBeenShot)
		return;
		
	hasBeenShot = true;

	Tools.MakeSoundObject(gameObject,transform.position,shootSound,150);

	gameObject.rigidbody.velocity = ballVelocity;	
	}
	
	
	void OnCollisionEnter(Collision col){
		if(!change)
			return;
		
		if(col.collider.gameObject == GameHandler.instance.max){
			if(rewardObject != null){		
				Tools.Invoke("Reward",rewardDelay,gameObject);
			}
		}
	}
	
	void Reward(){
		if(!change)
			return;
		
		// On the Tools object: the ball is destroyed below, and a sound waiting on it would go with it.
		Tools.MakeSoundObject(transform.position,sound,150);
		
		Tools.ActivateObjectAndChildren(rewardObject);
		rewardObject.transform.position = transform.position;
		// The reward takes over the ball's current velocity so motion carries on smoothly as it is
		// swapped.
		rewardObject.rigidbody.velocity = rigidbody.velocity;
		
		Destroy (gameObject);
	}
	
	void Goal(){
		change = false;
	}
}
