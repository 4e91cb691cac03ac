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
		// Emit is only called while there is at least one particle.
		if (particleEmitter.particleCount > 0)
		  particleEmitter.Emit(-1);
	}
	
	public void RemoveAllSparks()
	{
		particleEmitter.Emit(-particleEmitter.particleCount);
	}

}
