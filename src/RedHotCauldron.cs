/*
 * Colours the cauldron redHotColour when its parent drops below coldPos, and restores the colour
 * read in Start when the parent rises above it. hothothot limits each change to one per crossing.
 */
using UnityEngine;

public class RedHotCauldron : MonoBehaviour {

	public float coldPos;
	public Color redHotColour = new Color(1.0f,0.0f,0.0f,1.0f);

	Color coldColour;
	public bool hothothot = false;
	
	// Use this for initialization
	void Start () {
		coldColour = renderer.sharedMaterial.color;
	}
	
	// Update is called once per frame
	void Update () {
	
		if(transform.parent.position.y > coldPos && hothothot) {
			renderer.material.color = coldColour;
			hothothot = false;
		}
		else if(transform.parent.position.y < coldPos && !hothothot)
		{
			renderer.material.color = redHotColour;
			hothothot = true;
		}
	}
}
