/*
 * Spawns the particle prefab at the position this object had at Start, even if it has moved since.
 */
using UnityEngine;

public class CollapsingBridgeEfx : MonoBehaviour 
{
	
	public AudioClip sound;
	public GameObject particleSystem;
	private Vector3 particlePos;
	

	void Start () 
	{
		particlePos = transform.position;
	}
	
	public void spawnParticles()
	{
		Instantiate(particleSystem, particlePos, Quaternion.identity);
	}
	
}
