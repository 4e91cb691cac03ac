/*
 * Every frame, sets the main texture's scale and offset to show it normally or mirrored
 * horizontally. In edit mode it writes to the shared material, and in play mode to the renderer's
 * own material instance.
 */
using UnityEngine;

public class TextureManipulator : MonoBehaviour 
{
	public bool mirror;
	
	private Vector2 textSize;
	
	
    // Use this for initialization
    void Start()
    {
		
        
    }

    // Update is called once per frame
    void Update()
    {
		if(gameObject.renderer == null)
			return;
		
		
		Vector2 offset = new Vector2(0,0);
		Vector2 textSize = new Vector2(gameObject.renderer.sharedMaterial.mainTexture.width, gameObject.renderer.sharedMaterial.mainTexture.height);
		
		Vector2 tileing = new Vector2(1f, 1f);
		
		if(mirror)
		{
			// Scale -1 with offset 1 maps u to 1 - u, flipping horizontally while staying in the 0
			// to 1 range.
			tileing = new Vector2(-1f, 1f);
			offset = new Vector2(1f, 0f);
		}
		
		if(!Application.isPlaying)
		{
			gameObject.renderer.sharedMaterial.SetTextureOffset("_MainTex", offset);
			gameObject.renderer.sharedMaterial.SetTextureScale("_MainTex", new Vector2(tileing.x, tileing.y));
		}
		else
		{
			gameObject.renderer.material.SetTextureOffset("_MainTex", offset);
			gameObject.renderer.material.SetTextureScale("_MainTex", new Vector2(tileing.x, tileing.y));
		}
    }
}
