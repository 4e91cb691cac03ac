/*
 * Disables sounds on drawings through GameHandler while Max is inside this trigger and re-enables
 * them on exit, reusing the no-crazy-physics editor icon.
 */
using UnityEngine;

public class NoSoundOnDrawingsTrigger : MonoBehaviour 
{

        void Awake()
	    {
           // Only the Windows standalone player keeps this trigger; everywhere else its object is
           // destroyed on Awake.
           if (Application.platform != RuntimePlatform.WindowsPlayer)
             Destroy(gameObject);          
	    }

	    void OnTriggerEnter(Collider col)
	    {
		    if (GameHandler.instance == null)
			    return;
	
		    if (col.gameObject == GameHandler.instance.max)
			    GameHandler.instance.DisableSoundsOnDrawings(true);
	    }
		
	    void OnTriggerExit(Collider col)
	    {
		    if (GameHandler.instance == null)
			    return;
	
		    if (col.gameObject == GameHandler.instance.max)
			    GameHandler.instance.DisableSoundsOnDrawings(false);
	    }

	    public void OnDrawGizmos()
	    {
		    Gizmos.DrawIcon(transform.position, "No Crazy Physics.tif");
			
	    }
}
