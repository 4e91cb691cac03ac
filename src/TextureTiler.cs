using UnityEngine;




/// <summary>
/// Stretches the texture along x in proportion to localScale.x, one repeat per 10 units.
/// </summary>
public class TextureTiler : MonoBehaviour
{
	

	
	
	public Material mat;
	
	
	
	
	public void Start() 
	{
		
	}
	
	
	public void FixedUpdate() // won't draw if set to lateUpdate on editor
	{
		// The renderer's own copy of its material, made on the first step and reused after.
		Material newMat = renderer.material;
		Transform trans = (Transform)gameObject.GetComponent(typeof(Transform));
		// For example, localScale.x = 30 gives 3 repeats along x and 1 along y.
		newMat.SetTextureScale("_MainTex", new Vector2(trans.localScale.x /  10f, 1));
		
		renderer.sharedMaterial = newMat;
		
		
	}
	
	
	
}
