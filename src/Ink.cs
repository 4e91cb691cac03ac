/*
 * Ink shows the pen's remaining ink as a bar scaled along its local z axis. It redraws only when
 * pen.RemainingInk changes, and it hides the bar and its end circle while fewer than 5 units of
 * capacity are left.
 */
using UnityEngine;

[RequireComponent(typeof(MeshFilter))]
public class Ink : MonoBehaviour {
	
	public Pen pen;
	
	private Vector3 startScale;
	private Vector3 startPosition;
	private float inkSize;
	
	private MeshFilter mf;
	private GameObject endCircle;
	
	/// <summary>
	/// Starts at -1 so the first Update normally redraws the bar.
	/// </summary>
	private float oldInkAmnt = -1f;
	
	
	
	// Use this for initialization
	void Start () {
		startPosition = transform.localPosition;
		startScale = transform.localScale;
		mf = (MeshFilter) GetComponent(typeof(MeshFilter));
		// Length of the mesh bounds' max corner, used as the distance the bar shifts when it is
		// fully empty.
		inkSize = mf.mesh.bounds.max.magnitude;
		// The first child is used as the end cap, so the prefab must have one.
		endCircle = transform.GetChild(0).gameObject;
		
		endCircle.renderer.enabled = false;
		renderer.enabled = false;
	}
	
	// Update is called once per frame
	void Update () {
		if(oldInkAmnt != pen.RemainingInk && !pen.hidePen)
		{
			float inkPercentage = Mathf.Clamp(pen.RemainingInk, 0, 1);

			if (pen.inkCapacity - pen.inkUsed < 5)
			{
				renderer.enabled = false;
				endCircle.renderer.enabled = false;
			}
			else
			{
				endCircle.renderer.enabled=true;
				renderer.enabled = true;
			}
			
			
			// With startScale.z 2 and inkPercentage 0.25, the z scale becomes 0.5 and the bar
			// shifts by 0.75 times inkSize.
			float newScaleZ = startScale.z*inkPercentage;
			float newPositionZ = startPosition.z + inkSize*(1.0f-inkPercentage);
			transform.localScale = new Vector3(startScale.x, startScale.y, newScaleZ);
			transform.localPosition = new Vector3(startPosition.x, startPosition.y, newPositionZ);

			oldInkAmnt = pen.RemainingInk;
		}
	}
	public void ShowInk()
	{
		if (pen.inkCapacity - pen.inkUsed < 5)
		{
			renderer.enabled = false;
			endCircle.renderer.enabled = false;
		}
		else
		{
			endCircle.renderer.enabled=true;
			renderer.enabled = true;
		}
	}
	public void HideInk()
	{
		endCircle.renderer.enabled = false;
		renderer.enabled = false;
	}
}
