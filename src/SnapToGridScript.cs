using UnityEngine;

[ExecuteInEditMode]
public class SnapToGridScript : MonoBehaviour 
{


    public void Update()
    {
		// The editor runs this when the object is moved in the scene view; play leaves it alone.
		if (Application.isPlaying)
			return;
		// Rounds each axis to the nearest multiple of 10, e.g. x = 14 becomes 10 and x = 16
		// becomes 20.
		Debug.Log("FLAM");
		
        float size_x = 10.0f;
        float size_y = 10.0f;
        float size_z = 10.0f;
        Vector3 newPos = transform.position;
        
        newPos.x = Mathf.Round(newPos.x / size_x) * size_x;
        newPos.y = Mathf.Round(newPos.y / size_y) * size_y;
        newPos.z = Mathf.Round(newPos.z / size_z) * size_z;
        transform.position = newPos;
    }
}
