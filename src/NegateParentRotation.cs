using UnityEngine;

public class NegateParentRotation : MonoBehaviour {
	
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		// Rotating by minus the world z angle cancels it each frame. Adding 360 gives the same
		// turn, e.g. z 30 becomes 330.
		float amount = -transform.rotation.eulerAngles.z;
		if(amount < 0){ amount += 360; }
		transform.Rotate(Vector3.forward, amount);
	}
}
