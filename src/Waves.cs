using UnityEngine;

public class Waves : MonoBehaviour {

    // implement this in Editmode as AtoB, just add it to the watery edges.
	
    public float wavespeed_front;
	public float wavespeed_back;
	public Renderer theRenderer;

	
	Vector2 offset_front;
	Vector2 offset_back;

	// Use this for initialization
	void Start () {
	
		if (theRenderer == null)
		    theRenderer = renderer;
	}
	
	// Update is called once per frame
	void Update () 
	{
		
		// create the offset, because shuffling values is more efficient when handled outside the shader
		offset_front += new Vector2(wavespeed_front, 0);
		
		offset_back += new Vector2(wavespeed_back, 0);
		
		
		// In edit mode, shared materials are changed so no material instances are created.
		// Material slots 1 and 2 must exist.
		if (Application.isPlaying == false)
		{
		   theRenderer.sharedMaterials[1].SetTextureOffset("_MainTex", offset_front);
		   theRenderer.sharedMaterials[2].SetTextureOffset("_MainTex", offset_back);
		}
		else
		{
		   theRenderer.materials[1].SetTextureOffset("_MainTex", offset_front);
		   theRenderer.materials[2].SetTextureOffset("_MainTex", offset_back);
		}

	}
}
