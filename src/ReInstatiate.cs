/*
 * Keeps a fresh, active copy of target in the scene. Start deactivates target and uses it as the
 * template, optionally making the first copy at once. Update calls CheckForReInstatiate only once
 * each time this object's collider bounds start to overlap the activity area. A copy is replaced
 * when it is gone or has fewer children than it started with, or on every check when
 * onlyWhenTargetIsDestroyed is off.
 */
using UnityEngine;

public class ReInstatiate : MonoBehaviour {



	private GameObject instatiateGO;
	public GameObject target;
	private GameObject curObj;

	private int initChildCount;

	public bool onlyWhenTargetIsDestroyed;
	public bool instatiateOnAwake;
	private bool isTriggered;
	
	// Use this for initialization
	void Start () 
	{

		Message.Instance.Listen ("maxDeath", this);

		// The template is the scene object itself, deactivated, so each copy starts inactive and
		// has to be activated by hand.
		instatiateGO = target;
		Tools.DeActivateObjectAndChildren (target);
		
		if (instatiateOnAwake) {
						curObj = Instantiate (instatiateGO, target.transform.position, target.transform.rotation) as GameObject;
						Tools.ActivateObjectAndChildren (curObj);
		}
		
		if (onlyWhenTargetIsDestroyed)
		{
			// The baseline child count is taken from the first copy, so a later copy with fewer
			// children counts as damaged.
			initChildCount = curObj.transform.GetChildCount();
		}



	}

	public void HandleMaxSpawn ()
	{
		CheckForReInstatiate ();
	}

	public void Update ()
	{
		if (GameHandler.instance == null) {
						return;
				}
		
		if (Tools.BoundsIntersect (GameHandler.instance.activityArea.bounds, collider.bounds))
		{
			if (isTriggered)
			{
				return;
			}
			else
			{
				CheckForReInstatiate();
				// The latch stays set until the bounds stop overlapping, so staying inside the
				// area does not respawn the copy every frame.
				isTriggered = true;
			}

		}
		else {
			isTriggered = false;
		}
	}
	
	private void CheckForReInstatiate ()
	{
		// Example: with a baseline of 3 children, a copy now holding 2 is destroyed and replaced.
		if (curObj == null || curObj.transform.GetChildCount () < initChildCount || !onlyWhenTargetIsDestroyed)
		{
			if (curObj != null) {
				
				Destroy (curObj);

			}
			curObj = Instantiate (instatiateGO, target.transform.position, target.transform.rotation) as GameObject;
			Tools.ActivateObjectAndChildren (curObj);
		}
	}


}
