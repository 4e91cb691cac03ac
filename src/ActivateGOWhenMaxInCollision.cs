/*
 * Shows a target object and its direct children when the GameHandler's max object hits this one,
 * and hides them after a delay once a contact ends; a new hit by max cancels the pending hide.
 */
using UnityEngine;

public class ActivateGOWhenMaxInCollision : MonoBehaviour {

	public GameObject GoToActivate;
	private GameObject curGo;
	public float delayDeActivateTime;

	// Use this for initialization
	public void Start () {
		GoToActivate.active=false;
		for (int i=0; i<GoToActivate.transform.GetChildCount();i++)
		{
			GoToActivate.transform.GetChild(i).gameObject.active=false;
		} 
	}
	
	public void OnCollisionEnter(Collision col)
	{ 
		if (col.gameObject == GameHandler.instance.max)
		{
			// Stops a hide scheduled by an earlier exit while max is back in contact.
			CancelInvoke("DeActivate");
			if (!GoToActivate.active)
			{
				GoToActivate.active=true;
				for (int i=0; i<GoToActivate.transform.GetChildCount();i++)
				{
					GoToActivate.transform.GetChild(i).gameObject.active=true;
				} 
			}
		}		
	} 
	
	public void OnCollisionExit(Collision col)
	{
		// Only the last exiting object is kept, so DeActivate checks that one.
		curGo = col.gameObject;
		Invoke("DeActivate", delayDeActivateTime);
	}
	
	public void DeActivate()
	{
		if (curGo == GameHandler.instance.max)
		{
			ObjectSpawner SP = (ObjectSpawner) GoToActivate.GetComponentInChildren(typeof(ObjectSpawner));
			SP.KillSpawnedObjects();
			GoToActivate.active=false;
			for (int i=0; i<GoToActivate.transform.GetChildCount();i++)
			{
				GoToActivate.transform.GetChild(i).gameObject.active=false;
			}	
		}
	}
	
	public void OnDrawGizmos()
	{
		Gizmos.DrawIcon (transform.position, "Plus Icon.tif");
	}
}
