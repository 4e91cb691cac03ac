/*
 * Shows a button textured with one half of a two-frame sheet: the left half normally and the right
 * half while the mouse is over it. Releasing the mouse opens the language selector. Start also
 * moves the button left on wide screens.
 */
using UnityEngine;

public class LanguageButton : MonoBehaviour {
	
	public LanguageSelector ls;
	
	// Use this for initialization
	void Start ()
	{
		// sharedMaterial is changed, so every renderer using this material shows the same frame. A
		// scale of .5 by 1 covers half the sheet, and offset 0 selects the left half.
		renderer.sharedMaterial.SetTextureOffset("_MainTex",new Vector2(0,0));
		renderer.sharedMaterial.SetTextureScale("_MainTex",new Vector2(.5f,1));

		// A ratio from 1.59 up to 1.61 (e.g. 1920/1200 = 1.6) puts the button at x -2.7. Above
		// 1.62 it goes to -3.5. Any other ratio keeps x as placed.
		if((float)Screen.width/Screen.height>=1.59f && (float)Screen.width/Screen.height<1.61f)
		{
			transform.position = new Vector3(-2.7f, transform.position.y, transform.position.z);	
		}
		else if((float)Screen.width/Screen.height>1.62)
		{
			transform.position = new Vector3(-3.5f, transform.position.y, transform.position.z);	
		}
		
	}
	
	void OnMouseOver()
	{
		Debug.Log("OnMouseOver");
		// An offset of .5 shifts to the right half of the sheet.
		renderer.sharedMaterial.SetTextureOffset("_MainTex",new Vector2(0.5f,0));
		renderer.sharedMaterial.SetTextureScale("_MainTex",new Vector2(.5f,1));
	}
	
	void OnMouseExit()
	{
		Debug.Log("OnMouseExit");
		renderer.sharedMaterial.SetTextureOffset("_MainTex",new Vector2(0,0));
		renderer.sharedMaterial.SetTextureScale("_MainTex",new Vector2(.5f,1));
	}
	
	void OnMouseUp()
	{
		renderer.sharedMaterial.SetTextureOffset("_MainTex",new Vector2(0,0));
		renderer.sharedMaterial.SetTextureScale("_MainTex",new Vector2(.5f,1));
		ls.Show();
	}
	
}
