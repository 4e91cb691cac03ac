/*
 * Starts with particles off. While the object is active and not yet emitting, Update hands
 * emitParticles to Tools.Invoke with waitTime. emitParticles turns emission on and plays the sound
 * at most once.
 */
using UnityEngine;

public class EndLevelParticles : MonoBehaviour {

	public bool playSound;
	public float waitTime = 3;
	private bool soundPlayed;
	// Use this for initialization
	void Start () {
		particleEmitter.emit = false;
	}
	
	// Update is called once per frame
	void Update () {
	
		if (gameObject.active && particleEmitter.emit == false)
		    Tools.Invoke("emitParticles", waitTime, gameObject);	
	}
	public void emitParticles()
	{
		particleEmitter.emit = true;
		if (playSound && !audio.isPlaying && !soundPlayed)
		{
			audio.Play();
			soundPlayed = true;
		}
		
	}
}
