/*
 * Turns off Max's allowCrazyPhysics while Max is inside this trigger and turns it back on when he
 * leaves. Does nothing if there is no GameHandler, and draws its icon in the editor.
 */
using UnityEngine;

public class NoCrazyPhysicsTrigger : MonoBehaviour {

      void OnTriggerEnter(Collider col)
       {
          if (GameHandler.instance == null)
    		return;
    
            if (col.gameObject == GameHandler.instance.max)
              GameHandler.instance.maxScript.allowCrazyPhysics = false;
       }
		
      void OnTriggerExit(Collider col)
       {
          if (GameHandler.instance == null)
    		return;
    
            if (col.gameObject == GameHandler.instance.max)
              GameHandler.instance.maxScript.allowCrazyPhysics = true;
       }

	public void OnDrawGizmos()
	{
		Gizmos.DrawIcon(transform.position, "No Crazy Physics.tif");
		
	}
}
