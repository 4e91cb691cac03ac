/*
 * Turns the particle emitter on while Max is airborne and faster than velocityMin, scaling
 * emission with speed.
 */
using UnityEngine;

public class MaxSpeedTrail : MonoBehaviour {
	private Max max;
	public float velocityMin;
	
	void Start(){
		particleEmitter.emit = false;
	}
	
	void Update(){
		// Looked up lazily each frame until GameHandler and its maxScript exist.
		if(max == null && GameHandler.instance != null){
			max = GameHandler.instance.maxScript;
		}
		
		if(max == null){ return; }
		
		float maxVelocity = max.gameObject.rigidbody.velocity.magnitude;
		
		if((!max.onGround) && maxVelocity > velocityMin){
			particleEmitter.emit = true;
			// With velocityMin 10 and speed 60 this gives 50/5 + 20 = 30; the cap of 50 is reached
			// 150 above velocityMin.
			int tempEmission = (int)((maxVelocity - velocityMin)/5) + 20;
			// emission is how much
			if(tempEmission > 50){
				tempEmission = 50;
			}
			particleEmitter.minEmission = tempEmission;
			particleEmitter.maxEmission = tempEmission;
		}else{ 
			particleEmitter.emit = false;
		}
	}
}
