/*
 * Swaps a renderer between its first material in play and its last material while the game is
 * frozen, after registering for the "freeze" message. Start captures the material list, then cuts
 * the renderer down to one slot so only the chosen material draws. OnFreeze and OnDefrost pick the
 * slot, or hide the renderer according to hideOnPause and hideOnPlay.
 */
using UnityEngine;

public class PauseMaterialSwap : MonoBehaviour {

	public bool hideOnPause;
	public bool hideOnPlay;
	
	float transitionSpeed = 0.25f;
	float transitionDelay = 0;
	
	float defrostCounter = 2;
	float freezeCounter = 0;
	
	public bool shadersSwappedFreeze;
	public bool shadersSwappedDefrost;
	
	float startTime;
	float dTime;
	
	
	public int wiiTextureWidth;
	public int wiiTextureHeight;
	public int pcTextureWidth;
	public int pcTextureHeight;

	
	Color origColor;
	Color origColor2;
	
	private bool isFrozen;
	
	private int lastFrozenIndex;
		
	public bool useSharedmaterials;
	public Material[] mats;
	public bool takeMaterials;
	
	// Use this for initialization
	void Start () {

		// Skips setup in edit mode, so the materials stay as they are in the editor.
		if(!Application.isPlaying){ return; }	
		
		Message.Instance.Listen("freeze", this);
		
		if(useSharedmaterials)
		{
			mats = renderer.sharedMaterials;
		}
		else{
			mats = renderer.materials;
		} 
		
		if(mats == null){
			mats = renderer.sharedMaterials;
		}
		
		// After this the renderer shows a single material; the others live only in mats.
		renderer.sharedMaterials = new Material[1];
			
		if(hideOnPlay)
		{
			renderer.enabled = false;
		}
		
		renderer.material = mats[0];
		
		// Only the alternate materials are made opaque; mats[0] keeps its own alpha.
		for(int i = 1; i < mats.Length; i ++)
		{
			Color c = mats[i].color;
			c.a = 1;
			mats[i].color = c;
		}
		
		// Applies the frozen look at once if the game is already frozen when this object starts.
		if(GameHandler.instance.freezeMode)
		{
			OnFreeze();
		}
	}
	
	public void OnEnable()
	{
		if(hideOnPlay)
		{
			renderer.enabled = false;
		}
	}
	
	public void OnFreeze()
	{
	
		if(hideOnPause){
			renderer.enabled = false;
		}
		else{
			renderer.enabled = true;
			
			// Without this check a missing last material would leave the renderer with nothing
			// assigned.
			if(mats != null && mats.Length > 0 && mats[mats.Length -1] != null)
			{
				renderer.material = mats[mats.Length - 1];
			}
		}

	}
	
	public void OnDefrost()
	{
		
		if(hideOnPlay)
		{
			renderer.enabled = false;
		}
		else{
			renderer.enabled = true;
			
			if(mats != null && mats.Length > 0)
			{
				renderer.material = mats[0];
			}
		}
	}
}
