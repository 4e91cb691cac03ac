/*
 * On mouse release, makes the LoadScreen object visible and loads the scene whose build index is
 * id.
 */
using UnityEngine;

public class LevelButtonSimple : MonoBehaviour {
	
	public Vector3 origPos;
	public string loadScene;
	public int id;
	
	// Use this for initialization
	void Start ()
	{
		
	}
	
	void OnMouseDown()
	{
	}
	
	void OnMouseUp()
	{
		GameObject.Find("LoadScreen").renderer.enabled = true;
		Application.LoadLevel(id);
	}
}
