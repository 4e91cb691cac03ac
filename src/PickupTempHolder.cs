using UnityEngine;

public class PickupTempHolder : MonoBehaviour 
{

	private int curScore;

	public void AddSpark()
	{
		particleEmitter.Emit(1);
	}
	
	public void RemoveSpark()
	{
		// The particles are set back one shorter, only while there is at least one.
		if (particleEmitter.particleCount > 0) {
		  Particle[] sparks = particleEmitter.particles;
		  System.Array.Resize(ref sparks, sparks.Length - 1);
		  particleEmitter.particles = sparks;
		}
	}
	
	public void RemoveAllSparks()
	{
		particleEmitter.ClearParticles();
	}

}
