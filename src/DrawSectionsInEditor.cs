/*
 * Draws, as an editor gizmo, one axis-aligned rectangle around the non-trigger box colliders on
 * this object and its children. Each box's four corners are built from its scaled, rotated half
 * size and folded into running x and y minimum and maximum values. Those values then give the
 * rectangle's four edges.
 */
using UnityEngine;

public class DrawSectionsInEditor : MonoBehaviour {
	
	/// <summary>
	/// Nothing is drawn while this stays false.
	/// </summary>
	public bool drawAlways = false;
	public Rect rectangle;
	
	public Color rectangleColour;
	private Color gridColour = new Color (0.0f, 0.0f, 1.0f, 0.1f);
	
	void OnDrawGizmos(){
		DrawColliders ();
	}
	
	void DrawColliders(){
		if(drawAlways==false){
			return;
		}
		else{
			rectangle.x = transform.position.x - rectangle.width*0.5f;
			rectangle.y = transform.position.y - rectangle.height*0.5f;
			
			float xMinVal = 0;
			float xMaxVal = 0;
			
			float yMinVal = 0;
			float yMaxVal = 0;
			
			Gizmos.color = rectangleColour;
			
			Vector3 A;
			Vector3 B;
			Vector3 C;
			Vector3 D;
			
			foreach(BoxCollider childNode in gameObject.GetComponentsInChildren(typeof(BoxCollider))){
				// Trigger boxes are skipped, so only solid boxes shape the rectangle.
				if(childNode.isTrigger == false){
					A = childNode.transform.position + childNode.transform.rotation*(new Vector3 ((-childNode.size.x*childNode.transform.lossyScale.x)/2.0f, (-childNode.size.y*childNode.transform.lossyScale.y)/2.0f));
				
					B = childNode.transform.position + childNode.transform.rotation*(new Vector3 ((-childNode.size.x*childNode.transform.lossyScale.x)/2.0f, (childNode.size.y*childNode.transform.lossyScale.y)/2.0f));	
				
					C = childNode.transform.position + childNode.transform.rotation*(new Vector3 ((childNode.size.x*childNode.transform.lossyScale.x)/2.0f, (-childNode.size.y*childNode.transform.lossyScale.y)/2.0f));
				
					D = childNode.transform.position + childNode.transform.rotation*(new Vector3 ((childNode.size.x*childNode.transform.lossyScale.x)/2.0f, (childNode.size.y*childNode.transform.lossyScale.y)/2.0f));
					
					// While all four bounds are still zero, they are seeded with corner A as the
					// minimum and corner D as the maximum.
					if(xMinVal==0 && xMaxVal==0 && yMinVal==0 && yMaxVal==0){
						xMinVal = A.x;
						yMinVal = A.y;	
							
						xMaxVal = D.x;
						yMaxVal = D.y;
					}
				
					// Unrotated 2 by 2 boxes at (5, 3) and (10, 3) give corners from (4, 2) to (6,
					// 4) and from (9, 2) to (11, 4). The bounds end at x 4 to 11 and y 2 to 4.
					if(xMinVal > A.x){
						xMinVal = A.x;
					}
					if(xMinVal > B.x){
						xMinVal = B.x;
					}
					if(xMinVal > C.x){
						xMinVal = C.x;
					}
					if(xMinVal > D.x){
						xMinVal = D.x;
					}
				
					if(xMaxVal < C.x){
						xMaxVal = C.x;
					}
					if(xMaxVal < D.x){
						xMaxVal = D.x;
					}
					if(xMaxVal < A.x){
						xMaxVal = A.x;
					}
					if(xMaxVal < B.x){
						xMaxVal = B.x;
					}
				
					// The y minimum checks only the corners built with negative half-height (C and
					// A), and the maximum only those with positive half-height (D and B).
					if(yMinVal > C.y){
						yMinVal = C.y;
					}
					if(yMinVal > A.y){
						yMinVal = A.y;
					}
				
					if(yMaxVal < D.y){
						yMaxVal = D.y;
					}
					if(yMaxVal < B.y){
						yMaxVal = B.y;
					}
				}
			}
			
			// With no solid box the bounds stay zero, and all four edges collapse onto the origin.
			Vector3 E = new Vector3(xMinVal, yMinVal);	
			Vector3 F = new Vector3(xMinVal, yMaxVal);
			Gizmos.DrawLine(E, F);
			
			Vector3 G = new Vector3(xMinVal, yMaxVal);
			Vector3 H = new Vector3(xMaxVal, yMaxVal);
			Gizmos.DrawLine(G, H);
			
			Vector3 I = new Vector3(xMaxVal, yMaxVal);
			Vector3 J = new Vector3(xMaxVal, yMinVal);
			Gizmos.DrawLine(I, J);
			
			Vector3 K = new Vector3(xMaxVal, yMinVal);
			Vector3 L = new Vector3(xMinVal, yMinVal);
			Gizmos.DrawLine(K, L);
		}
		
	}
	
	void OnDrawGizmosSelected(){
		DrawColliders();
	}
}
