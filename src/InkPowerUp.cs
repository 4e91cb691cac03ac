/*
 * InkPowerUp gives ink to the pen when GameHandler.instance.max touches it, plays its sound and
 * destroys itself; hasBeenTriggered stops a second award.
 */
using UnityEngine;

[RequireComponent(typeof(Collider))]
public class InkPowerUp : MonoBehaviour {
	 
	private Pen pen;
	
	public float amount = 1;
	public bool hasBeenTriggered = false;
	public bool startSleeping = true;
	
	public AudioClip sound;
	
	// Use this for initialization
	void Start () {
		// With no rigidbody the collider becomes a trigger, so pickup happens through
		// OnTriggerEnter instead of collisions.
		if(rigidbody == null){
			collider.isTrigger = true;
		}else if(startSleeping == true){
			rigidbody.Sleep();
		}
		pen = GameHandler.instance.penScript;
	}
	
	void OnTriggerEnter(Collider other) {
		if(pen != null && (other.gameObject == GameHandler.instance.max && !hasBeenTriggered)){
			// Destroy is deferred, so the lines that follow still run in this frame.
			Destroy(gameObject);
			pen.ReplenishInkFromPickup(amount, true);
			hasBeenTriggered = true;
			Tools.MakeSoundObject(transform.position, sound, 200);
      	}
	}
	
	void OnCollisionEnter(Collision other){
		if(other.gameObject == GameHandler.instance.max && !hasBeenTriggered){
			Destroy(gameObject);
			pen.ReplenishInkFromPickup(amount, true);
			hasBeenTriggered = true;
			Tools.MakeSoundObject(transform.position, sound, 200);
		}
	}
}
