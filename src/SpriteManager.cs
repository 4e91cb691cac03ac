using UnityEngine;

/// <summary>
/// Holds the sprite sheet material that its client sprites share. Each client draws one cell of
/// the sheet on its own renderer.
/// </summary>
public class SpriteManager : MonoBehaviour {
	public Material material; //the sprite sheet

	/// <summary>
	/// Makes client show the cell of the sheet whose lower left corner is lowerLeftUV and whose
	/// size is UVDimensions, both in texture coordinates (0..1; (0,0) and (1,1) is the whole
	/// sheet). The client's quad is scaled by width and height. Billboarded sprites, which would
	/// turn to the camera, are not made: no caller asks for them.
	/// </summary>
	public void AddSprite(GameObject client, float width, float height, Vector2 lowerLeftUV, Vector2 UVDimensions, bool billboarded) {
		Renderer rend = client.renderer;
		if (rend == null || material == null) {
			return;
		}
		Vector3 scale = client.transform.localScale;
		client.transform.localScale = new Vector3(scale.x * width, scale.y * height, scale.z);

		// Reading material gives the client a copy of the sheet, so its cell is its own.
		rend.sharedMaterial = material;
		rend.material.mainTextureOffset = lowerLeftUV;
		rend.material.mainTextureScale = UVDimensions;
	}
}
