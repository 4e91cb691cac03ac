/*
 * Toggles an emitter's emission on each OnActivate, defaulting to this object's own emitter.
 */
using UnityEngine;

public class OnActivateParticleController : MonoBehaviour 
{

	// Use this for initialization
	public ParticleEmitter TargetEmitter;
	void Start () 
	{
		if (TargetEmitter == null)
			TargetEmitter = particleEmitter;
	}
	
	void OnActivate()
	{
		TargetEmitter.emit = !TargetEmitter.emit;
	}
}
