/*
 * Draws the "Target Icon.tif" gizmo at this object's position.
 */
using UnityEngine;

public class StandaloneTarget : MonoBehaviour {
	public void OnDrawGizmos(){
		Gizmos.DrawIcon(transform.position, "Target Icon.tif");	
	}
}
