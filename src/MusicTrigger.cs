/*
 * When the object named Max enters this trigger, copies the inspector's loop area and four part
 * flags onto the MusicLooper found under soundController.
 */
using UnityEngine;
public class MusicTrigger : MonoBehaviour 
{
	public int LoopArea;
	
	public bool basOn = true;
	public bool trommeOn = true;
	public bool mid1On = true;
	public bool melodiOn = true;
		
	private void OnTriggerEnter(Collider collider) 
	{
		if(collider.gameObject.name == "Max")
		{
			MusicLooper musicLooper = 
				(MusicLooper)GameObject.Find("soundController").GetComponentInChildren(typeof(MusicLooper));
			// Assigned, not incremented, so entering the same trigger again sets the same area.
			musicLooper.tempLoopArea = LoopArea;
			musicLooper.mid1Play = mid1On;
			musicLooper.melodiPlay = melodiOn;
			musicLooper.trommePlay = trommeOn;
			musicLooper.basPlay = basOn;
		}
	}
	public void OnDrawGizmos() 
	{
        Gizmos.DrawIcon(transform.position, "soundchanger.tif");
	}
}
