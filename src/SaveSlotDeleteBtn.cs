/*
 * Shows a glow child while the pointer is over a slot's delete button. On release, it asks
 * Profiles to open the delete prompt for this button, unless Profiles is locked.
 */
using UnityEngine;

public class SaveSlotDeleteBtn : MonoBehaviour
{
	GameObject glow;
	
	public Profiles profiles;
	public AudioClip mouseOver;
	public AudioClip mouseClick;
	bool hovering;
	
	void Awake()
	{
		glow = transform.GetChild(0).gameObject;
		glow.active = false;
	}
	
	void Update () 
	{	
	}
	
	
	void OnMouseOver()
	{
		// The flag limits the hover sound to the first frame over the button.
		if(!hovering)
		{
		audio.PlayOneShot(mouseOver);
		}
		glow.active = true;
		hovering = true;
	}	
	void OnMouseExit()
	{
		glow.active = false;	
		hovering = false;
	}
	void OnMouseUp()
	{		
		if(profiles.isLocked)
		{
			return;	
		}
		audio.PlayOneShot(mouseClick);
		Activate();
	}
	
	public void Activate()
	{
		
		if(!profiles.isLocked)
		{
			profiles.DeleteThisSlot(this); 
		}
	}
}
