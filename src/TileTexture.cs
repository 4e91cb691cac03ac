/*
 * Sets texture tiling and offset on the renderer's materials. In play mode, Awake writes tileX and
 * tileY to one material or all of them; instead of tileY it can use a value derived from the
 * texture and object aspect ratios. In edit mode, Update recomputes tileX and tileY from the
 * object's or parent's scale when a preset flag is set. It writes them to every shared material
 * once each time showMe is ticked.
 */
using UnityEngine;



[ExecuteInEditMode()]
public class TileTexture : MonoBehaviour
{
	
	public bool all = true;
	public int targetMaterialIndex;
	
	public float tileX;
	public float tileY;
	
	public bool offset_on = true;
	public float offsetX;
	public float offsetY;
	
	public bool lockAspectRatioFromX;
	
	public bool useParentScale;
	
	public bool showMe;
	
	public bool divideBy4;
	public bool divideX4Y2;
	public bool divideBy7;
	public bool divideX4multiplyY2;
	
	public bool divideByX3Y6;
	
	public bool divideBy2;
	
	public bool Suburbia_Mg;
	public bool Suburbia_water;
	
	private Vector3 scale;
	
	private float aspectRatio;



	
	private void Awake() 
	{

		Texture2D texture = (Texture2D)renderer.sharedMaterial.GetTexture("_MainTex");
		// Texture aspect divided by object aspect: a 512 by 256 texture (2) on an object scaled 4
		// by 1 (4) gives 0.5, so tileX 2 yields Y tiling 1 and texels stay square.
		aspectRatio = (((float)texture.width/texture.height) / (transform.localScale.x/transform.localScale.y));


		// Only play mode writes here, through renderer.materials, so the renderer's instance
		// materials change, not the shared assets.
		if(Application.isPlaying)
		{
			if(!all)
			{
				if(!lockAspectRatioFromX)
					renderer.materials[targetMaterialIndex].SetTextureScale("_MainTex", new Vector2(tileX, tileY));
				else //apply aspect ratio correcton
					renderer.materials[targetMaterialIndex].SetTextureScale("_MainTex", new Vector2(tileX, tileX * aspectRatio));
					
				if(offset_on)
					renderer.materials[targetMaterialIndex].SetTextureOffset("_MainTex", new Vector2(offsetX, offsetY)); 
			}
			else
			{
				for(int i=0; i<renderer.materials.Length; i++)
				{
					if(!lockAspectRatioFromX)
						renderer.materials[i].SetTextureScale("_MainTex", new Vector2(tileX, tileY));
					else //apply aspect ratio correcton
						renderer.materials[i].SetTextureScale("_MainTex", new Vector2(tileX, tileX * aspectRatio));
						
					if(offset_on)
						renderer.materials[i].SetTextureOffset("_MainTex", new Vector2(offsetX, offsetY)); 
				}
			}
		}
	}
	


	private void Update() 
	{
		
		// useParentScale needs a parent transform.
		if(useParentScale)
			scale = transform.parent.localScale;
		else
			scale = transform.localScale;
		
		
		//if images don't need texture scaling, show in editor by using this script
		if (!Application.isPlaying && divideBy4)
		{
			tileX = scale.x/4f;
			tileY = scale.y/4f;
		}
		
		if (!Application.isPlaying && divideX4Y2)
		{
			tileX = scale.x/4f;
			tileY = scale.y/2f;
		}
		
		if (!Application.isPlaying && divideBy7)
		{
			tileX = scale.x/7f;
			tileY = scale.y/7f;
		}
		
		if (!Application.isPlaying && divideX4multiplyY2)
		{
			tileX = scale.x/4f;
			tileY = scale.y*2;
		}
		
		if (!Application.isPlaying && divideByX3Y6)
		{
			tileX = scale.x/3f;
			tileY = scale.y/6f;
		}
		
		if (!Application.isPlaying && divideBy2)
		{
			tileX = scale.x/2f;
			tileY = scale.y/2f;
		}
		
		if (!Application.isPlaying && Suburbia_Mg)
		{
			tileX = scale.x/30f;
			tileY = scale.y/30f;
		}
		
		if (!Application.isPlaying && Suburbia_water)
		{
			tileX = scale.x/8f;
			tileY = scale.y/8f;
		}
		
		
		// showMe is cleared at once, so each tick writes the shared materials once; the change
		// affects every object using those materials.
		if(!Application.isPlaying && showMe)
		{
			showMe = false;
			Texture2D texture = (Texture2D)renderer.sharedMaterial.GetTexture("_MainTex");
			// Uses the chosen scale, which may be the parent's, unlike Awake, which always uses
			// this object's own scale.
			aspectRatio = (((float)texture.width/texture.height) / (scale.x/scale.y));
			// Edit mode writes all shared materials regardless of all and targetMaterialIndex.
			for(int i=0; i<renderer.sharedMaterials.Length; i++)
			{
				if(!lockAspectRatioFromX)
					renderer.sharedMaterials[i].SetTextureScale("_MainTex", new Vector2(tileX, tileY));
				else //apply aspect ratio correcton
					renderer.sharedMaterials[i].SetTextureScale("_MainTex", new Vector2(tileX, tileX * aspectRatio));
				
				if(offset_on)
					renderer.sharedMaterials[i].SetTextureOffset("_MainTex", new Vector2(offsetX, offsetY)); 
				
			}
		}
	}
}
