/*
 * Puts an object back where it started some time after it dies. Awake records its pose and
 * rigidbody drag. OnDeath starts a coroutine that waits resetTime seconds and then calls
 * ResetObject. ResetObject restores the pose and drag and clears motion on non-kinematic bodies.
 */
using UnityEngine;
using System.Collections;


public class DeathRespawnScript : MonoBehaviour 
{

	private Vector3 origPos;
	private Quaternion origRot;

	private float origDrag;
	private float origAngDrag;

	/// <summary>
	/// Decides whether origPos and origRot hold world or parent-relative values. It must keep the
	/// same value from Awake through ResetObject, because both read the same fields.
	/// </summary>
	public bool useLocalPosition;

	public GameObject spawnParticles;
	public float resetTime = 0.5f;

	private void Awake()
	{
		if (!useLocalPosition) {
			origPos = transform.position;
			origRot = transform.rotation;
		}
		else
		{
			origPos = transform.localPosition;
			origRot = transform.localRotation;
		}

		if (rigidbody != null)
		{
			origDrag = rigidbody.drag;
			origAngDrag = rigidbody.angularDrag;

		}
	}
	
	public void OnDeath()
	{
		// reset object after resetTime
		StartCoroutine (WaitAndReset (resetTime));		
	}

	/// <summary>
	/// Several deaths within resetTime each start their own coroutine, so the object is reset once
	/// per death.
	/// </summary>
	IEnumerator WaitAndReset(float waitTime)
	{
		yield return new WaitForSeconds (waitTime);
		ResetObject ();

	}

	public void ResetObject()
	{
		if (!useLocalPosition) {
			transform.position = origPos;
			transform.rotation = origRot;
		}
		else
		{
			transform.localPosition = origPos;
			transform.localRotation = origRot;
		}

		if (rigidbody != null)
		{
			rigidbody.drag = origDrag;
			rigidbody.angularDrag = origAngDrag;

			// Velocities are cleared only on bodies that the physics engine moves.
			if (!rigidbody.isKinematic)
			{
				rigidbody.velocity = Vector3.zero;
				rigidbody.angularVelocity = Vector3.zero;
			}
		}

		if (spawnParticles != null) {
			// The particles appear at the restored position, not where the object died.
			Instantiate (spawnParticles, gameObject.transform.position, gameObject.transform.rotation);
		}

	}
	
	
	public void OnDrawGizmos()
	{
		Gizmos.DrawIcon(transform.position, "Reset On Death Icon.tif");
		
	}
}
