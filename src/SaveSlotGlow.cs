/*
 * Highlights a save slot on hover and, on click, makes it the active slot through Profiles. It
 * then locks Profiles, turns off the GUI and asks Tools.Invoke to unlock and, when goBack is true,
 * to go back.
 */
using UnityEngine;

public class SaveSlotGlow : MonoBehaviour 
{
	GameObject glow;
	public bool isActive;
	
	public Profiles profiles; //ref to profiles object
	
	public AudioClip mouseOver;
	public AudioClip mouseClick;
	bool hovering;
	
	void Start () 
	{
		glow = transform.GetChild(0).gameObject;
		glow.active = false;
	}
	
	void OnMouseOver()
	{		
		if(!hovering)
		{
			audio.PlayOneShot(mouseOver);
		}
		hovering = true;
		// Hover glow appears only while the slot list is shown and unlocked.
		if(!isActive && !profiles.isLocked && profiles.isShowing)
		{
			glow.active = true;	
		}	
	}
	
	void OnMouseExit()
	{		
		hovering = false;
		// An active slot keeps its glow after the pointer leaves.
		if(!isActive)
		{
			glow.active = false;
		}
	}
	
	void OnMouseUp()
	{
		audio.PlayOneShot(mouseClick);
		Activate(true);		
	}
	
	public void Activate(bool goBack) //one of the save slots are clicked
	{
		
		// Ignored when already active, when the list is hidden or locked, or while the delete
		// prompt is open.
		if(!this.isActive && profiles.isShowing && !profiles.isLocked && !profiles.isDeletePromtShowing)
		{
			isActive = true;
			glow.active = true;		
			glow.renderer.material.color = new Color(0,6f,0,1);
			profiles.DeActivateGlows(this);
			profiles.isLocked = true;
			profiles.menuContent.TurnOffGUI();		
			
			Tools.Invoke ("Unlock",1, profiles.gameObject);			
			if(goBack)
			{				
				Tools.Invoke ("GoBack",1, profiles.gameObject);				
			}
		}
	}
	
	public void DeActivate()
	{
		
		isActive = false;
		glow.renderer.material.color = new Color(1,1,1);
		glow.active = false;	
	}
}
