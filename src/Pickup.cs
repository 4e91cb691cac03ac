/*
 * A collectable that reports to the score channel when Max touches it, by trigger or by collision.
 * A normal pickup sends AddToScore and a secret one AddToSecrets; then it is marked taken, hidden
 * with its children, and a sound object plays its clip.
 */
using UnityEngine;

[RequireComponent (typeof(Collider))]
public class Pickup : MonoBehaviour 
{
	public bool isSecret;
	public bool taken;
	public AudioClip sound;
	public float amount = 1;
	public bool startSleeping = true;

	void Start() 
	{
		// Without a rigidbody the collider becomes a trigger; with one, the body may start asleep.
		if (rigidbody == null)
		{
			collider.isTrigger = true;	
		}
		else
		{
			if (startSleeping)
			    rigidbody.Sleep();
		}
	}
	
	void OnEnable()
	{
		// Keeps a taken pickup hidden if it is re-enabled.
		if (taken)
			Tools.DeActivateObjectAndChildren(gameObject);
	}
	
  	void OnTriggerEnter(Collider other) 
	{
		if (other.gameObject == GameHandler.instance.max)
		{
			if (!isSecret)
			    Message.Instance.Send("score", "AddToScore", this);
			else
			    Message.Instance.Send("score", "AddToSecrets", this);
			
			taken = true;
			Tools.DeActivateObjectAndChildren(gameObject);
			Tools.MakeSoundObject(transform.position, sound, 200);
			
			
		}
		
	} 
	
    void OnCollisionEnter(Collision other) 
	{
		if (other.gameObject == GameHandler.instance.max)
		{
			if (!isSecret)
			    Message.Instance.Send("score", "AddToScore", this);
			else
			    Message.Instance.Send("score", "AddToSecrets", this);
			
			taken = true;
			Tools.DeActivateObjectAndChildren(gameObject);
			Tools.MakeSoundObject(transform.position, sound, 200);

		}
		
		
	} 
}
