/*
 * Receives checkpoint and finish-line messages; reaching the finish line only writes a log line.
 */
using UnityEngine;

/// <summary>
/// Checkpoint system.
/// </summary>
internal class CheckpointScript : MonoBehaviour 
{
	
	public void OnCheckpoint()
	{
		Max m = (Max)gameObject.GetComponent(typeof(Max));
	}
	
	public void OnFinishLine()
	{
		Debug.Log ("Congradulations! You have reached THE END OF THE LEVEL!!  ...well done, I guess.");
	}
}
