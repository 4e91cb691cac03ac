/*
 * Hides the system cursor outside the editor and, when show is set, draws a texture at the mouse
 * instead.
 */
using UnityEngine;

public class CustomCursor : MonoBehaviour {
	
	public Texture2D cursor_tex;
	public bool show;

	void Start () {
		if (Application.isEditor) {
			Screen.showCursor = true;
		} else {
			Screen.showCursor  = false;
		}
	}
	
	void OnCollisionEnter(Collision col) {
		Debug.Log("coltarget"+col.gameObject.name);
	}
	
	void OnGUI() {
		if (!show) return;
		Rect r;
		// GUI y runs down from the top while mouse y runs up, hence Screen.height minus it.
		r = new Rect( Input.mousePosition.x-12, Screen.height-Input.mousePosition.y-8, 50.0f, 50.0f );		
		GUI.Label( r, cursor_tex);
	}
}
