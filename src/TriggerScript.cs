/*
 * Relays trigger entry and exit to thingToActivate as messages. With useOnActivate it sends
 * OnActivate; otherwise entry sends OnBtnDown and exit sends OnBtnUp, or the reverse with
 * swapOnOff.
 */
using UnityEngine;

public class TriggerScript : MonoBehaviour {

	public GameObject thingToActivate;
	public GameObject whatShouldTriggerMe;
	public bool swapOnOff = false;	
	public bool useOnActivate = false;
	public bool triggerAgainOnExit = false;
	public bool oneTime = false;
	bool used;
	public bool resetOnMaxDeath = false;
    
	public AudioClip sound;

	// Use this for initialization
	void Start () 
	{
		
		
	}

	void OnTriggerEnter(Collider other)
	{
		// The trigger source is whatShouldTriggerMe if set, otherwise Max.
		if (whatShouldTriggerMe != null && other.gameObject != whatShouldTriggerMe)
			return;

		if (whatShouldTriggerMe == null && other.gameObject != GameHandler.instance.max)
			return;
		
		// oneTime blocks only later entries; exit handling never checks used.
		if (oneTime && used)
			return;
		
		// An inactive target is skipped, and the entry is not counted as used.
		if (thingToActivate.active == false)
			return;
		
		if (useOnActivate)
		{
			// RequireReceiver makes Unity log an error if no handler exists.
			thingToActivate.SendMessage("OnActivate", SendMessageOptions.RequireReceiver);
		}
		
		else
		{
		  if (sound != null)
		  {
			  Tools.MakeSoundObject(gameObject, transform.position, sound, 150); 
		  }
		
		  if (swapOnOff)
	          thingToActivate.SendMessage("OnBtnUp", SendMessageOptions.RequireReceiver);
		  else
		      thingToActivate.SendMessage("OnBtnDown", SendMessageOptions.RequireReceiver);
		}
		
		used = true;
		
	}
	
	void OnTriggerExit(Collider other)
	{
		if (triggerAgainOnExit == false)
			return;

		
		// Exits are relayed only for whatShouldTriggerMe; when it is unset, no exit passes.
		if (other.gameObject != whatShouldTriggerMe)
			return;
		
		if (thingToActivate.active == false)
			return;
		
		if (useOnActivate)
			thingToActivate.SendMessage("OnActivate", SendMessageOptions.DontRequireReceiver);
		else
		{
			if (swapOnOff)
	            thingToActivate.SendMessage("OnBtnDown", SendMessageOptions.RequireReceiver);
		    else
		        thingToActivate.SendMessage("OnBtnUp", SendMessageOptions.RequireReceiver);
		}
		
		used = true;
	}
	

}
