/*
 * Plays a sound once, when a collider whose object name equals TriggerObject enters, then stays
 * silent until HandleMaxDeath clears the flag; Start registers this component for "maxDeath"
 * messages.
 */
using UnityEngine;

public class SoundTrigger : MonoBehaviour {

	public string TriggerObject;

	public AudioClip sound;

	bool hasPlayed;

	void Start(){

		Message.Instance.Listen ("maxDeath", this);
	}

	void OnTriggerEnter (Collider coll){

		if (coll.gameObject.name == TriggerObject) {

			if(!hasPlayed){

				Debug.Log("makesound");

				Tools.MakeSoundObject(this.gameObject,this.transform.position,sound, 250);
				
				hasPlayed = true;
				
			}
		}
	}

	public void HandleMaxDeath(){

		hasPlayed = false;

	}

	public void OnDrawGizmos(){

		Gizmos.DrawIcon (this.transform.position, "soundchanger.tif");
	
	}
}
