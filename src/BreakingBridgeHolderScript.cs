/*
 * Removes the bottomBuffer object, if one is set, when ChildTurningNonKinematic is called.
 */
using UnityEngine;

public class BreakingBridgeHolderScript : MonoBehaviour 
{
	public GameObject bottomBuffer;
	
	public void ChildTurningNonKinematic()
	{
		if (bottomBuffer != null)
		{
			Destroy(bottomBuffer);
		}
	}
}
