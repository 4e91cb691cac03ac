/*
 * Draws editor gizmos for a rectangle centred on the object and a circle around it. While
 * drawAlways is off, only a selected object shows its rectangle. While it is on, the rectangle and
 * circle are always drawn, and the rectangle is drawn again on selection.
 */
using UnityEngine;

public class DrawBorderInEditor : MonoBehaviour {
	public bool drawAlways = false;
	public float circleDiamiter;
	public Rect rectangle;
	
	public Color circleColour;
	public Color rectangleColour;
	
	void OnDrawGizmos(){
		if(drawAlways==false){
			return;
		}
		else{
			// Recentres rectangle on the object and stores it back in the field. A width of 10 at
			// x 3 gives x -2, so xMin is -2 and xMax is 8.
			rectangle.x = transform.position.x - rectangle.width*0.5f;
			rectangle.y = transform.position.y - rectangle.height*0.5f;
			
			Gizmos.color = rectangleColour;
			
			Vector3 A = new Vector3(rectangle.xMin, rectangle.yMax, 0);
			Vector3 B = new Vector3(rectangle.xMin, rectangle.yMin, 0);
			Vector3 C = new Vector3(rectangle.xMax, rectangle.yMax, 0);
			Vector3 D = new Vector3(rectangle.xMax, rectangle.yMin, 0);
			
			Gizmos.DrawLine(A, B);
			Gizmos.DrawLine(B, D);
			Gizmos.DrawLine(D, C);
			Gizmos.DrawLine(C, A);
			
			Gizmos.color = circleColour;
			
			// The radius is half of circleDiamiter.
			Gizmos.DrawWireSphere(transform.position, circleDiamiter*0.5f);
		}
	}
	
	void OnDrawGizmosSelected(){
		rectangle.x = transform.position.x - rectangle.width*0.5f;
		rectangle.y = transform.position.y - rectangle.height*0.5f;
		
		Gizmos.color = rectangleColour;
		
		Vector3 A = new Vector3(rectangle.xMin, rectangle.yMax, 0);
		Vector3 B = new Vector3(rectangle.xMin, rectangle.yMin, 0);
		Vector3 C = new Vector3(rectangle.xMax, rectangle.yMax, 0);
		Vector3 D = new Vector3(rectangle.xMax, rectangle.yMin, 0);
		
		Gizmos.DrawLine(A, B);
		Gizmos.DrawLine(B, D);
		Gizmos.DrawLine(D, C);
		Gizmos.DrawLine(C, A);
		}
}
