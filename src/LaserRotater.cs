using UnityEngine;

/// <summary>
/// Swings the z rotation back and forth between the start angle and start plus maxRotation.
/// </summary>
public class LaserRotater : MonoBehaviour {
	
	public float maxRotation;
	public float rotationSpeed;
	
	/// <summary>
	/// Starts at -1 so the first activation flips it to +1.
	/// </summary>
	private int rotationDir = -1;
	
	private Vector3 startRotation;
	private Vector3 currentAngle;
	
	private bool isRotating;

	// Use this for initialization
	void Start () {
		startRotation = transform.eulerAngles;
	}
	
	// Update is called once per frame
	void Update () {
		if(isRotating){
			currentAngle = transform.eulerAngles + (Vector3.forward * rotationSpeed * Time.deltaTime * rotationDir);
			
			// Keeps z in 0 to 360 so the comparison with the start angle stays valid.
			if(currentAngle.z > 360){
				currentAngle.z -= 360;
			}
			if(currentAngle.z < 0){
				currentAngle.z += 360;
			}
			
			transform.eulerAngles = currentAngle;
			
			// Stops past the upper limit, or once it turns back below the start angle, set back
			// onto the limit it passed.
			if(currentAngle.z - startRotation.z > maxRotation || currentAngle.z < startRotation.z){
				isRotating = false;
				currentAngle.z = rotationDir > 0 ? startRotation.z + maxRotation : startRotation.z;
				transform.eulerAngles = currentAngle;
			}
		}
	}
	
	public void OnActivate () {
		if(!isRotating){
			isRotating = true;
		}
		// Every activation reverses direction, even mid-swing.
		rotationDir *= -1;
	}
}
