/*
 * Completes the level when Max enters this trigger, through GameHandler's maxScript, and draws a
 * flag icon at its position in the editor.
 */
using UnityEngine;

public class EndTrigger : MonoBehaviour {

    public bool level15;
    

	// Use this for initialization
	void Start () 
    {
	    
	}
	
	
	public void OnTriggerEnter(Collider luckyBastard) {
   
		if (luckyBastard.gameObject == GameHandler.instance.max)
			GameHandler.instance.maxScript.LevelComplete();
    }
	
	public void OnDrawGizmos()
	{
		Gizmos.DrawIcon(transform.position, "Checkered Flag Icon.tif");
		
	}
}
