/*
 * A secret collectable: when Max touches it by trigger or by collision, it sends AddToSecrets to
 * the score channel and destroys itself. Without a rigidbody its collider becomes a trigger.
 */
using UnityEngine;

[RequireComponent (typeof(Collider))]
public class PickupSecret : MonoBehaviour 
{
	public bool startSleeping = true;

	void Start() 
	{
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
	
  	void OnTriggerEnter(Collider other) 
	{
		if (other.gameObject == GameHandler.instance.max)
		{
			Message.Instance.Send("score", "AddToSecrets", this);
			Destroy(gameObject);
		}
		
	} 
	
    void OnCollisionEnter(Collision other) 
	{
		if (other.gameObject == GameHandler.instance.max)
		{
			Message.Instance.Send("score", "AddToSecrets", this);
			Destroy(gameObject);
		}
		
		
	} 
}
