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
	
	/// <summary>
	/// The area is the collider's box, grown by bufferSize on every side.
	/// </summary>
	public void SetArea()
	{
		p = collider.bounds.center;
		width = collider.bounds.size.x;
		height = collider.bounds.size.y;
		hWidth = width / 2 + bufferSize;
		hHeight = height / 2 + bufferSize;
		bounds = new Bounds(p, new Vector3(hWidth * 2, hHeight * 2, collider.bounds.size.z));
	}
}
