/*
 * Draws a rope as a LineRenderer line through the child segments that carry a CapsuleCollider,
 * refreshed in LateUpdate after physics has moved them. Setting deActivate makes every child
 * kinematic, and clearing it releases them. Update applies each change once, tracked by isActive.
 */
using UnityEngine;

[RequireComponent (typeof(LineRenderer))]
public class Rope : MonoBehaviour {
	
	public Material ropeMaterial;
	public Material ropeMaterial2;
	
	private LineRenderer lr;

	[HideInInspector]
	public bool deActivate;
	
	bool isActive = true;
	public bool detectCollisions = true;

	void Start () {
		deActivate = false;
		isActive = true;
		lr = (LineRenderer)gameObject.GetComponent(typeof(LineRenderer));
		
		lr.material = ropeMaterial;
		
		// The vertex count must equal the number of capsule children, or SetPosition would write
		// past the end.
		int children = 0;
		
		for(int i = 0; i < transform.childCount; i++)
		{
			if(transform.GetChild(i).gameObject.GetComponent(typeof(CapsuleCollider)) != null)
			{
				children ++;
			}
		}
		
		lr.SetVertexCount(children);
		
		if(!detectCollisions)
		{
			// Every child needs a Rigidbody here, not only the capsule ones.
			for(int i = 0; i < transform.childCount; i++)
			{
				Transform t = transform.GetChild(i);
				
				t.rigidbody.detectCollisions = false;
			}
		}
		
		UpdatePosition();
		
	}
	
	void Update(){
		if(deActivate && isActive) {
			for(int i = 0; i < transform.childCount; i++)
			{
				Transform t = transform.GetChild(i);
				t.rigidbody.isKinematic = true;
			}
			isActive = false;
		}
		else if(!isActive && !deActivate){
			for(int i = 0; i < transform.childCount; i++)
			{
				Transform t = transform.GetChild(i);
				t.rigidbody.isKinematic = false;
			}
			isActive = true;
		}	
	}
	
	void LateUpdate () {
		UpdatePosition();
	}
	
	
	void UpdatePosition() {
		
		Transform transform = this.transform;
		
		int index = 0;
		
		for (int i = 0; i < transform.childCount; i ++)
		{		
			Transform child = transform.GetChild( i );
			
			if(child.gameObject.GetComponent(typeof(CapsuleCollider)) != null)
			{
				
				if(i == 0) {
					
					// The first child is extended to its capsule tip: for height 2 the point sits
					// 1 unit along the child's local up from its center.
					lr.SetPosition(index, child.position + child.rotation * new Vector3(0, ((CapsuleCollider)(child).collider).height / 2, 0));
				}
				else if(i == transform.childCount-1)
				{
					// The last child is extended the other way, along its local down, so the line
					// reaches the rope's far end.
					lr.SetPosition(index, child.position - child.rotation * new Vector3(0, ((CapsuleCollider)(child).collider).height / 2, 0));
				
				}
				else {			
					lr.SetPosition(index, child.position);
				}
				
				// index counts only capsule children, so it matches the vertex count set in Start.
				index ++;
				
			}
		}
		
	}

}
