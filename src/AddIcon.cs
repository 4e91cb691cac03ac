using UnityEngine;

/// <summary>
/// Draws the named icon at this object's position in the Scene view only; the image is looked up by
/// file name.
/// </summary>
public class AddIcon : MonoBehaviour {
	public string imageName;
	public void OnDrawGizmos(){
		Gizmos.DrawIcon(transform.position, imageName);
	}	
}
