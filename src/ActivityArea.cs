using UnityEngine;

public partial class ActivityArea : MonoBehaviour
{   private float width;
    private float height;
	private Vector3 p;
	private float hWidth;
	private float hHeight;
	public Bounds bounds;
	/// <summary>
	/// Extra margin kept around the activity area when it is set.
	/// </summary>
	private float bufferSize = 20.0f;
	
	// Update is called once per frame
	public void Update () 
	{
			SetArea();
	}
}
