using UnityEngine;

public class PirateShip : MonoBehaviour {
	
	public float rotSpeed=0.001f;
	
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		// Rocking stops entirely while the game is frozen.
		if(!GameHandler.instance.freezeMode)
		{
			transform.RotateAroundLocal( new Vector3(0f,0f,1f), rotSpeed);
	
			// transform.rotation.z is the quaternion's z component, not degrees. Flipping sign at
			// ±0.02 keeps the ship rocking through a small angle either side of upright.
			if( !(transform.rotation.z<0.02f) || transform.rotation.z<=-0.02f)
			{
				Debug.Log("reverse");
				rotSpeed=-rotSpeed;			
			}
		}
	}
}
