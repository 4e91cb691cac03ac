/*
 * Outlines, as editor gizmos, the box, sphere and capsule colliders on this object and its
 * children, and can overlay a blue grid sized from the object's scale. Both gizmo callbacks run
 * the same drawing, which does nothing unless drawAlways is on.
 */
using UnityEngine;

public class DrawCollidersInEditor : MonoBehaviour {
	
	public bool drawAlways = false;
	public Rect rectangle;
	public bool drawGrid;
	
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
			
			Gizmos.color = rectangleColour;
			
			Vector3 A;
			Vector3 B;
			Vector3 C;
			Vector3 D;
			
			foreach(BoxCollider childNode in gameObject.GetComponentsInChildren(typeof(BoxCollider))){
				// Each corner is the box's half size times its lossy scale, turned by its rotation
				// and added to its position. A and B are the left corners and C and D the right,
				// with A and C low and B and D high. Lines A-B, B-D, D-C and C-A trace the
				// outline.
				A = childNode.transform.position + childNode.transform.rotation*(new Vector3 ((-childNode.size.x*childNode.transform.lossyScale.x)/2.0f, (-childNode.size.y*childNode.transform.lossyScale.y)/2.0f));
				
				B = childNode.transform.position + childNode.transform.rotation*(new Vector3 ((-childNode.size.x*childNode.transform.lossyScale.x)/2.0f, (childNode.size.y*childNode.transform.lossyScale.y)/2.0f));	
				
				C = childNode.transform.position + childNode.transform.rotation*(new Vector3 ((childNode.size.x*childNode.transform.lossyScale.x)/2.0f, (-childNode.size.y*childNode.transform.lossyScale.y)/2.0f));
				
				D = childNode.transform.position + childNode.transform.rotation*(new Vector3 ((childNode.size.x*childNode.transform.lossyScale.x)/2.0f, (childNode.size.y*childNode.transform.lossyScale.y)/2.0f));
				
				Gizmos.DrawLine(A, B);
				Gizmos.DrawLine(B, D);
				Gizmos.DrawLine(D, C);
				Gizmos.DrawLine(C, A);
			}
			
			foreach(SphereCollider childNode in gameObject.GetComponentsInChildren(typeof(SphereCollider))){
				// Radius uses the parent's local x scale, or the own one on an object with no parent.
				Gizmos.DrawWireSphere(childNode.transform.position, childNode.radius * (childNode.transform.parent != null ? childNode.transform.parent : childNode.transform).localScale.x);
			}
			
			foreach(CapsuleCollider childNode in gameObject.GetComponentsInChildren(typeof(CapsuleCollider))){
				// Capsules are drawn as a sphere of their radius alone, so their height isn't
				// shown.
				Gizmos.DrawWireSphere(childNode.transform.position, childNode.radius * (childNode.transform.parent != null ? childNode.transform.parent : childNode.transform).localScale.x);
			}
			
			if(drawGrid==false){
				return;
			}
			else{
				Gizmos.color = gridColour;
				
				Vector3 E;
				Vector3 F;
			
				// Vertical lines are 20 units apart, starting 5 times the x scale left of the
				// centre. With local scale 10 on x, i runs 0 to 5 and the lines fall at x offsets
				// -50, -30, -10, 10, 30 and 50.
				for(int i = 0; i <= transform.localScale.x/2f; i++){
					E = new Vector3((20*i)+transform.position.x-transform.localScale.x*5f,transform.position.y-transform.localScale.y*-5f);
					F = new Vector3((20*i)+transform.position.x-transform.localScale.x*5f ,transform.position.y+transform.localScale.y*-5f);
					Gizmos.DrawLine(E, F);
				}
				
				// Horizontal lines use the same 20-unit step upward from 5 times the y scale below
				// the centre.
				for(int j = 0; j <= transform.localScale.y/2f; j++){
					E = new Vector3((transform.position.x)-transform.localScale.x*-5f,(20*j)+transform.position.y+transform.localScale.y*-5f);
					F = new Vector3((transform.position.x+transform.localScale.x*-5f),(20*j)+transform.position.y+transform.localScale.y*-5f);
					Gizmos.DrawLine(E, F);
				}
			}
		}
	}
	
	void OnDrawGizmosSelected(){
		DrawColliders();
	}
}
