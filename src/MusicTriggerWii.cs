/*
 * When GameHandler's max object enters, hands both clips to the MusicLooperWii under
 * soundController and raises its tempLoopArea counter.
 */
using UnityEngine;

public class MusicTriggerWii : MonoBehaviour 
{
	public AudioClip changeToLoop;
	public AudioClip secondaryLoop;
	
	private void OnTriggerEnter(Collider collider) 
	{
		if(Metronom.getInstance() == null) return;
		
		if(collider.gameObject == GameHandler.instance.max)
		{
			MusicLooperWii musicLooper = (MusicLooperWii)GameObject.Find("soundController").GetComponentInChildren(
				typeof(MusicLooperWii));
			
			musicLooper.tempMusicLoop = changeToLoop;
			musicLooper.secondaryMusicLoop = secondaryLoop;
			
			// Each entry, even into this same trigger again, raises the counter by one.
			musicLooper.tempLoopArea++;
		}
	}
	public void OnDrawGizmos() 
	{
        Gizmos.DrawIcon(transform.position, "soundchanger.tif");
	}
}
