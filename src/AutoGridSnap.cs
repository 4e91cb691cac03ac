using UnityEngine;

/// <summary>
/// In the editor only, and not in play mode, this snaps the object's x position to a grid of 10.
/// </summary>
[ExecuteInEditMode]
public class AutoGridSnap : MonoBehaviour {
	int gridSize = 10;
	bool forceZeroOnZ = true;
	void Start () {
		
	}
	
	void Update () {
		
		if(Application.isEditor && !Application.isPlaying)
		{
			float OFFSET_X, OFFSET_Y;
			OFFSET_X = transform.position.x % gridSize;
			OFFSET_Y = transform.position.y % gridSize;
			
			Debug.Log("OFFSET X : " + OFFSET_X);
			
			if(OFFSET_X != 0)
			{
				// When the remainder is under half a cell the position is rounded down, otherwise
				// up to the next grid line.
				if(OFFSET_X < gridSize *.5)
				{
					transform.position = new Vector3(transform.position.x - OFFSET_X,transform.position.y,transform.position.z);
				}
				else
				{
					transform.position = new Vector3(transform.position.x + gridSize - OFFSET_X,transform.position.y,transform.position.z);
				}
			}
		}
	}
}
