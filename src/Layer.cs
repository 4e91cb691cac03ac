using UnityEngine;

/// <summary>
/// Sets the renderQueue of each shared material in turn, so it affects every object that uses the
/// same material.
/// </summary>
[ExecuteInEditMode()]
public class Layer : MonoBehaviour {

	/// <summary>
	/// Entry i is used for material i; materials past the end of the array reuse the last entry.
	/// </summary>
	public int[] layers = new int[] {50};
	
	private int lastLayer;
	
	public void Awake () {
		
		// An empty layers array leaves lastLayer at 0 for every material.
		for (int i = 0; i<renderer.sharedMaterials.Length; i++)
		{
			if(layers.Length>i) //if the layer is in the array
			{
				if(renderer.sharedMaterials[i] != null)
					renderer.sharedMaterials[i].renderQueue = layers[i];
				lastLayer = layers[i];
			}
			else //set it the layer of the last one in the layers array
			{
				if(renderer.sharedMaterials[i] != null)
					renderer.sharedMaterials[i].renderQueue = lastLayer;
			}
		}
	}
	
	
	/// <summary>
	/// In edit mode, Start repeats the assignment that Awake makes, with the same fallback to the
	/// last entry.
	/// </summary>
	public void Start () {
		
		for (int i = 0; i<renderer.sharedMaterials.Length; i++)
		{
			if(layers.Length>i) //if the layer is in the array
			{
				if (!Application.isPlaying)
				{
					if(renderer.sharedMaterials[i] != null)
						renderer.sharedMaterials[i].renderQueue = layers[i];
					else if(renderer.sharedMaterials[i] != null)
						renderer.sharedMaterials[i].renderQueue = layers[i];
				}
				lastLayer = layers[i];
				
			}
			else //set it the layer of the last one in the layers array
			{
				if (!Application.isPlaying)
				{
					if(renderer.sharedMaterials[i] != null)
						renderer.sharedMaterials[i].renderQueue = lastLayer;
					else if(renderer.sharedMaterials[i] != null)
						renderer.sharedMaterials[i].renderQueue = lastLayer;
				}
			}
		}
	}
	

}
