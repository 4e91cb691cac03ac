/*
 * Destroys its object as soon as its XY position leaves the bounds rectangle; when selected in the
 * editor, it draws that rectangle in sceneViewDisplayColor.
 */
using UnityEngine;

public class SelfRemover : MonoBehaviour {

	public Rect bounds;
	public Color sceneViewDisplayColor;
	
	void OnDrawGizmosSelected () {
		Gizmos.color = sceneViewDisplayColor;

		// The outline is drawn at z 0, whatever the object's depth.
		Vector3 upperLeft = new Vector3(bounds.xMin, bounds.yMax, 0f);
		Vector3 lowerLeft = new Vector3(bounds.xMin, bounds.yMin, 0f);
		Vector3 upperRight = new Vector3(bounds.xMax, bounds.yMax, 0f);
		Vector3 lowerRight = new Vector3(bounds.xMax, bounds.yMin, 0f);
		
		Gizmos.DrawLine (upperLeft, lowerLeft);
		Gizmos.DrawLine (lowerLeft, lowerRight);
		Gizmos.DrawLine (lowerRight, upperRight);
		Gizmos.DrawLine (upperRight, upperLeft);
	}
	
	// Update is called once per frame
	public void Update () {
		
		// The edges count as inside: with bounds x from 0 to 10, x of 10 stays and x of 10.1 is
		// destroyed.
		if(!(transform.position.x < bounds.xMin
			|| transform.position.y < bounds.yMin
			|| transform.position.x > bounds.xMax
			|| transform.position.y > bounds.yMax))
		{
			return;
		}
		
		GameObject.Destroy(gameObject);
	}
}
