/*
 * Flips the emitter on and off every intervalLength seconds, and uses a ParticleEmitter on this
 * object if none is assigned. Because erupt starts true, the first flip, after 3 s by default,
 * turns emission off.
 */
using UnityEngine;

public class TimedLava : MonoBehaviour {
	
	public float intervalLength = 3.0f;
	public ParticleEmitter emitter;
	public bool screenShake = false;
	public bool erupt = true;
	
	float lastTime;
	float timeDif;
	public bool shake = false;
	public int shakeAmt = 2;


	void Start () {
		lastTime = Time.time;

		if(emitter == null)
		{
			emitter = (ParticleEmitter)gameObject.GetComponent(typeof(ParticleEmitter));
		}
	}

	// Update is called once per frame
	void Update () {
		
		timeDif = Time.time - lastTime;
		if(timeDif > intervalLength) {
			erupt = !erupt;
			emitter.emit = erupt;
			lastTime = Time.time;
		}	


	}
}
