/*
 * Calls OnReset on the assigned goo door when Max enters.
 */
using UnityEngine;

public class ResetTriggerScript_VIP_LVL15 : MonoBehaviour {

	public LerpBoDoorScript gooToReset;
	
	void OnTriggerEnter (Collider other) 
	{
		
		if (other.gameObject == GameHandler.instance.max)
		  gooToReset.OnReset();
		
	}
}
