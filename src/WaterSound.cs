/*
 * Picks a soft or hard splash from how fast a body falls into the trigger, then plays it at the
 * body's position on the next Update.
 */
using UnityEngine;

public class WaterSound : MonoBehaviour {

	public AudioClip hardSplash;
	public AudioClip softSplash;
	
	bool waterHit;
	Vector3 colPos;
	AudioClip playClip;

	void Update(){

		if(waterHit){

			Tools.MakeSoundObject(this.gameObject,colPos,playClip, 200);

			waterHit = false;


		}

	}

	void OnTriggerEnter(Collider collider){


		// Negated so that downward motion is positive: falling at 30 gives the soft clip, 60 the
		// hard one, and 5 plays nothing.
		float yVel = (collider.attachedRigidbody.velocity.y)*-1;

		if(yVel > 10){
			
			if(yVel > 10 && yVel < 50){
				
				playClip = softSplash;
				
			}else{
				
				playClip = hardSplash;
				
			}
			
			colPos = collider.transform.position;

			waterHit = true;
			
			if(collider.gameObject.tag == "Drawings")
			{
			}
							
		}
	}
}
