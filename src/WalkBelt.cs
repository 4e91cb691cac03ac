/*
 * Once started is set, moves each belt part along the belt's local X by speed on every physics
 * step through MovePosition. A part past length wraps back to 0, and with a negative speed a part
 * below 0 wraps back to length.
 */
using UnityEngine;

public class WalkBelt : MonoBehaviour {
	
	public float speed = 0.1f;
	
	[HideInInspector]
	public float length;
	
	[HideInInspector]
	public GameObject[] parts;
	
	public bool started;
		
	void FixedUpdate(){
		if(!started)
			return;
		
		for(int i =0; i<parts.Length;i++){
			parts[i].rigidbody.MovePosition(transform.position + transform.localRotation * (parts[i].transform.localPosition+Vector3.right*speed) );
			
			if(speed > 0){
				if(parts[i].transform.localPosition.x > length){
					parts[i].transform.localPosition = Vector3.zero;
				}
			}else if(speed < 0){
				if(parts[i].transform.localPosition.x < 0 ){
					parts[i].transform.localPosition = Vector3.zero+Vector3.right*length;
				}
			}
			
		}
	}
	
}
