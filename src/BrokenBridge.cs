/*
 * Collapses a bridge when the GameHandler's max object enters this trigger. The trigger collider
 * and the hinge of the object named "bridge4" are removed, max is launched with a fixed velocity,
 * and non-kinematic child bodies are sent downward with zero friction. FixedUpdate calls
 * GameHandler.Freeze 35 physics steps later.
 */
using UnityEngine;

public class BrokenBridge : MonoBehaviour {

	public float rotMax = 5.0f;
	public float rotMin = 0.5f;
	bool freezeMode = false;
	int freezeCnt = 0;
		
	public void Start () {
		
	}
	
	public void FixedUpdate () {
		
		if(freezeMode == true)
		{		
			freezeCnt++;
		}
		
		// Equality rather than a threshold, so Freeze runs once even though the counter keeps
		// rising.
		if(freezeCnt == 35)
		{
			GameHandler.instance.Freeze();
		}
	}
	
	public void OnTriggerEnter (Collider other)
	{
		
		if(other.gameObject == GameHandler.instance.max)
		{
			Destroy(collider);
			
			GameObject nextBridgePice = GameObject.Find("bridge4");
			Destroy( nextBridgePice.hingeJoint);
			
			freezeMode = true;
			GameHandler.instance.max.rigidbody.velocity = new Vector3(-10,70, 0);
			GameHandler.instance.max.rigidbody.angularVelocity = new Vector3(0, 0, 0);
			
			Component[] colliders = gameObject.GetComponentsInChildren(typeof(Collider));
			
			foreach(Collider c in colliders)
			{
				if(!c.rigidbody.isKinematic)
				{
					c.rigidbody.velocity = new Vector3(0, -100, 0);
					c.material.dynamicFriction = 0;
					c.material.staticFriction = 0;
				}
			}
		}
	}
}
