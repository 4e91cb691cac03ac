/*
 * Returns its own object to where it started. Start records the starting position and spawns.
 * OnDeath spawns again, which stops the motion of the direct children's rigidbodies and resets the
 * position and local rotation.
 */
using UnityEngine;

/// <summary>
/// Controls the spawning of objects, such as max.
/// </summary>
public class RespawnScript : MonoBehaviour 
{
	
	public Vector3 spawnPoint;
	
	//which target to toggle/misc info?
	public Transform target;

	public void Start()
	{
		target = gameObject.transform;
		spawnPoint = target.position;
		Spawn ();
	}
	
	public void OnDeath() 
	{
		Debug.Log ("Flam Received!");
		Spawn ();
	}
	
	public void Spawn()
	{
		
		// Only direct children are checked; neither the root's own rigidbody nor grandchildren are
		// touched.
		for (int i = 0; i < target.childCount; i++)
		{
			Rigidbody body = target.GetChild(i).rigidbody;
			if (body != null)
			{
				if ( (body.velocity != Vector3.zero) || body.angularVelocity != Vector3.zero)
				{
					body.velocity = Vector3.zero;
					body.angularVelocity = Vector3.zero;						
				}
			}
		}
		
		
		target.position = spawnPoint;
		// A zero-degree AngleAxis is the identity rotation, so the object ends up level with its
		// parent.
		target.localRotation = Quaternion.AngleAxis(0f, Vector3.forward);
	}
	
}
