/*
 * Only draws an editor icon at its position; it has no behaviour at runtime.
 */
using UnityEngine;

public class DrawingBoundaryScript : MonoBehaviour
{
	
	public void OnDrawGizmos()
	{
		Gizmos.DrawIcon(transform.position, "KDI.tif");		
	}
}
