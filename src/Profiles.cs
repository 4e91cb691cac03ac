/*
 * Runs the save-slot screen of the menu: HandleAction enters it through GotoProfiles or leaves it
 * through GoBack, and the delete buttons open a delete prompt. The shared isLocked flag blocks
 * clicks during transitions. PositionTween completion messages call back into TweenDone,
 * UnlockBack, ShowDeletePromt or ShowProfiles to clear that lock or swap panels. The delete flow
 * runs in order: DeleteThisSlot records curDeleteSlot and plays the prompt tweens, DeleteConfirmed
 * deletes that slot, and GoBack plays the prompt tweens again so they end in ShowProfiles.
 */
using UnityEngine;

public class Profiles : MonoBehaviour
{
	public Label title;
	public SaveSlotGlow[] saveSlotIcons;
	public SaveSlotDeleteBtn[] saveSlotDeleteBtns;
	public PositionTween[] posTweensToStart;//positiontweens to run, when we click on a sector
	public PositionTween[] posTweensToStop;//feathers etc.
	public PositionTween[] posTweensDeletePromt;
	[HideInInspector]
	public MenuContent menuContent; //central point for the gui
	
	public Label[] slotTexts;
	
	public bool isShowing;
	public bool isLocked;
	public bool isDeletePromtShowing;
	
	/// <summary>
	/// Title local position after Start, put back by ShowProfiles after the delete prompt has moved
	/// the title.
	/// </summary>
	Vector3 titleOrigPos;
	/// <summary>
	/// 1-based slot number picked in DeleteThisSlot and consumed by DeleteConfirmed.
	/// </summary>
	int curDeleteSlot;
	
	public JapTextureHolder japTextureHolder;
	
	public AudioClip goUp;
	public AudioClip goDown;
	
	void Start ()
	{	
		if(SettingsHandler.instance.isJAP)
		{
			Destroy(title.GetComponent(typeof(MeshRenderer)));
			Destroy(title.GetComponent(typeof(ChangeText)));
			GameObject button = null;
		
			// Destroy is deferred to the end of the frame, so the children stay in place and this
			// loop removes each original child once.
			for (int i = 0; i < title.transform.GetChildCount (); i++) {
					Destroy(title.transform.GetChild(i).gameObject);
			}

			button = (GameObject)Instantiate (japTextureHolder.GetJapeneseButtonPrefab (), title.transform.position, Quaternion.AngleAxis(180,Vector3.up));
			button.transform.parent = title.transform;
			button.transform.localScale = new Vector3 (4, 1, 1);
		
			MeshRenderer mr = (MeshRenderer)button.GetComponentInChildren (typeof(MeshRenderer));
			mr.gameObject.transform.localRotation = Quaternion.AngleAxis (0, Vector3.right);
			mr.gameObject.transform.localRotation = Quaternion.AngleAxis (180, Vector3.up);
			mr.material.SetTexture ("_MainTex", japTextureHolder.GetTextureFromText ("ChooseSaveSlot")); 
		}else{
			title.changeText.text = Consts.chooseSaveSlot[SettingsHandler.GET_LANGUAGE()];
		}		
		
		
		// Captured after the language setup, so the restored position is the title's normal
		// resting place.
		titleOrigPos = title.transform.localPosition;
		menuContent = (MenuContent)GameObject.Find ("GUI Camera").GetComponent(typeof(MenuContent));		
	}
	
	void HandleAction ()
	{
		// Plays before the lock check, so the sound is heard even when the click is ignored.
		audio.PlayOneShot(goUp);
		Debug.Log ("HandleAction= "+isLocked);
		if(isLocked)
		{
			return;
		}	
		if(!isShowing)
		{
			GotoProfiles();			
			menuContent.TurnOffGUI();
			menuContent.menuState = MenuContent.MenuStates.PROFILES;
			isShowing = true;
			if(SaveHandler.instance!=null)
			{
				if(SaveHandler.instance.activeSlot!=0)
				{
					// activeSlot is 1-based with 0 meaning none, so slot 2 maps to
					// saveSlotIcons[1]. This call comes before the lock below because Activate
					// ignores calls while Profiles is locked. Passing false re-highlights the slot
					// without scheduling GoBack.
					this.saveSlotIcons[SaveHandler.instance.activeSlot-1].Activate(false);
				}
				
			}
			isLocked = true;//wait until profiletween is done to unlock button
		}else{
			GoBack();								
		}	
	}
	
	public void TweenDone()
	{
		Debug.Log ("TweenDone unlocked");
		// PositionTween sends its message whenever messageTarget is non-null, so clearing the
		// target here stops later runs of element 4 from calling TweenDone again.
		posTweensToStart[4].duration = 50;
		posTweensToStart[4].sendMessageOnComplete = false;
		posTweensToStart[4].message = "";	
		posTweensToStart[4].messageTarget = null;
		
		
		isLocked = false; 
		
		if(SaveHandler.instance!=null)
		{
			if(SaveHandler.instance.activeSlot!=0)
			{
				// isLocked was cleared just above, which lets Activate accept this call and
				// re-highlight the current slot.
				this.saveSlotIcons[SaveHandler.instance.activeSlot-1].Activate(false);
				Tools.Invoke ("TurnOnGUI",1,menuContent.gameObject);
			}
			
		}
	}
	
	public void Unlock()
	{
		isLocked = false; 	
	}
	
	public void UnlockBack()
	{
		isLocked = false; 
		posTweensToStart[1].sendMessageOnComplete = false;
		posTweensToStart[1].message = "";
		posTweensToStart[1].messageTarget = null;		
	}

	/// <summary>
	/// The first branch closes the delete prompt. The second leaves the screen only when a slot is
	/// active, so with activeSlot 0 nothing happens.
	/// </summary>
	public void GoBack() //pressed go-back, return to main menu
	{						
		if(isDeletePromtShowing && !isLocked)//we want to go back to the selectsaveslots
		{			
			Debug.Log ("Goback()");
			// Starting this tween again mid-run would restart it from its current position, so a
			// second back press is ignored until it finishes.
			if(posTweensDeletePromt[1].isPlaying)
			{
				return;	
			}
			title.Hide();
			for (int i = 0; i < posTweensDeletePromt.Length; i++) {//set deletepromt tweens as playing
				if(i==1)
				{
					// When this prompt tween ends, its completion message brings the slot list
					// back.
					posTweensDeletePromt[1].message = "ShowProfiles";
				}
				if(!posTweensDeletePromt[i].isPlaying)
				{
					posTweensDeletePromt[i].StartTween();
				}
			}
			menuContent.TurnOffGUI();
			audio.PlayOneShot(goDown);
		}else{//default back to main menu
			if(isLocked)
			{
				return;	
			}
			if(SaveHandler.instance!=null)
			{
				if(SaveHandler.instance.activeSlot!=0)
				{
					isShowing = false;//if we want to be able to show the GUI again
					isLocked = true;//should reset when profile tween is done, so we cant click more menus while transitioning
					audio.PlayOneShot(goDown);
					menuContent.TurnOffGUI();
					menuContent.menuState = MenuContent.MenuStates.MAIN_MENU;
					
					for (int i = 0; i < posTweensToStart.Length; i++) 
					{
						posTweensToStart[i].enabled = true;
						if(i==1)
						{
							// Element 1 clears the lock through UnlockBack when it finishes;
							// UnlockBack then removes this hook again.
							posTweensToStart[1].sendMessageOnComplete = true;
							posTweensToStart[1].message = "UnlockBack";
							posTweensToStart[1].messageTarget = gameObject;
						}
						if(i==4)
						{
							// The exit run of element 4 uses 10 instead of the 50 set on entry, so
							// it finishes sooner.
							posTweensToStart[i].duration = 10;
						}
						posTweensToStart[i].StartTween();
					}
					// Clears the delete-prompt hook, so a later run of that tween does not call
					// ShowProfiles.
					posTweensDeletePromt[1].message = "";
				}
			}
		}
		
	}
	
	public void ShowProfiles()
	{
		Debug.Log ("ShowProfiles");
		SetLabels();
		// Undoes the position and text that ShowDeletePromt gave the title.
		title.transform.localPosition = titleOrigPos;
		title.changeText.text = Consts.chooseSaveSlot[SettingsHandler.GET_LANGUAGE()];
		title.FadeIn();
		isDeletePromtShowing = false;
		menuContent.ShowProfiles();
		if(SaveHandler.instance!=null)
		{
			if(SaveHandler.instance.activeSlot!=0)
			{
				menuContent.TurnOnGUI();
			}
		}
		Debug.Log ("SaveHandler.instance.activeSlot= "+SaveHandler.instance.activeSlot);
	}
	
	public void GotoProfiles()
	{
		Debug.Log ("GotoProfiles");		
		menuContent.SendMessage("TurnOffGUI", this, SendMessageOptions.DontRequireReceiver);//ensure no gui-boxes hang around when transitioning
		SetLabels();
		for (int i = 0; i < posTweensToStop.Length; i++) {
			posTweensToStop[i].enabled = false;//just disable the tweens, there is no guarantee they are in their positions.
		}		
		for (int i = 0; i < posTweensToStart.Length; i++) {
			posTweensToStart[i].enabled = true;
			if(i==4)
			{
				// Element 4 carries the TweenDone hook, which is the only path that clears the
				// lock set below.
				posTweensToStart[4].duration = 50;
				posTweensToStart[4].sendMessageOnComplete = true;
				posTweensToStart[4].message = "TweenDone";//when text is gone, we can click again
				posTweensToStart[4].messageTarget = gameObject;
			}
			posTweensToStart[i].StartTween();
		}
		isLocked = true;
	}
	
	public void DeActivateGlows(SaveSlotGlow slotIcon)//save slot has been activated, deactivate all others
	{
		for(int i=0;i<saveSlotIcons.Length;i++)
		{
			if(saveSlotIcons[i]!=slotIcon)
			{
				saveSlotIcons[i].DeActivate();	
			}else{
				if(SaveHandler.instance!=null)
				{
					// Stores the 1-based slot number, so the third icon sets activeSlot to 3.
					SaveHandler.instance.activeSlot = i+1;
					menuContent.TurnOnGUI();
				}				
			}
		}
	}
	
	public void SetLabels()
	{
		string[] slotInfo = null;
		if(SaveHandler.instance!=null)
		{
			slotInfo = SaveHandler.instance.GetSlotInfo();				
			// Assumes slotTexts and saveSlotDeleteBtns have at least as many entries as slotInfo.
			for (int i = 0; i < slotInfo.Length; i++) 
			{
				if(!SaveHandler.instance.IsSlotEmpty(i+1))
				{
					// Slot info is comma separated, with the percentage first and the play time in
					// whole seconds second. For example, "45,3700" gives 45 and the converted 3700
					// seconds.
					string[] parts = slotInfo[i].Split(",".ToCharArray());
					string playTime = Tools.ConvertSecsToHoursMinuts(int.Parse(parts[1]));
					
					if(SettingsHandler.instance.isJAP)
					{
						slotTexts[i].changeText.text = parts[0] + "% - "+playTime;
					}else{
						slotTexts[i].changeText.text = parts[0] + "% "+Consts.progress[SettingsHandler.GET_LANGUAGE()]+" - "+playTime;
					}					
					
				}else{
					
					if(SettingsHandler.instance.isJAP)
					{
						slotTexts[i].changeText.text = "-";
					}else{
						slotTexts[i].changeText.text = Consts.empty[SettingsHandler.GET_LANGUAGE()];
					}
					//hide the trash button of an empty slot
					saveSlotDeleteBtns[i].active = false;	
					
				}
			}
		}
	}
	
	public void DeleteThisSlot(SaveSlotDeleteBtn deleteBtn)
	{		
		if(isLocked || posTweensDeletePromt[1].isPlaying)
		{
			return;	
		}
		Debug.Log ("DeleteThisSlot");
		isLocked = true;
		title.Hide();
		// Clears the title text while the prompt tweens run. ShowDeletePromt then writes the
		// delete text.
		title.changeText.text = "";
		posTweensDeletePromt[1].message = "";
		for (int i = 0; i < posTweensDeletePromt.Length; i++) {//set deletepromt tweens as playing
			if(i==0)
			{				
				// When element 0 finishes, it calls ShowDeletePromt, which sets the remaining
				// prompt state.
				posTweensDeletePromt[0].message = "ShowDeletePromt";
			}
			if(!posTweensDeletePromt[i].isPlaying)
			{
				posTweensDeletePromt[i].StartTween();
			}
		}
		menuContent.TurnOffGUI();
		
		for(int i=0;i<saveSlotDeleteBtns.Length;i++)
		{
			if(deleteBtn==saveSlotDeleteBtns[i])
			{
				// Stays at its previous value if deleteBtn is not in the array.
				curDeleteSlot = i+1;	
			}
			
		}		
	}
	
	public void DeleteConfirmed()
	{
		if(isLocked)
		{
			return;
		}
		Debug.Log ("DELETE EXECUTE");
		if(SaveHandler.instance!=null)
		{
			SaveHandler.instance.DeleteSlot(curDeleteSlot);
		}
		// Refreshes the labels, so the deleted slot shows as empty before going back.
		SetLabels();
		// GoBack runs with isDeletePromtShowing still true, so it takes the prompt-closing branch.
		Tools.Invoke ("GoBack",1,gameObject);
	}
	
	public void ShowDeletePromt()
	{
		Debug.Log ("ShowDeletePromt unlocked");
		isLocked = true;
		// The next run of element 0 closes the prompt, so its completion now returns to the slot
		// list.
		posTweensDeletePromt[0].message = "ShowProfiles";
		Tools.Invoke ("Unlock",1,gameObject);
		menuContent.TurnOffGUI();
		isDeletePromtShowing = true;
		title.transform.localPosition = new Vector3(-42,-21);
		title.changeText.text = Consts.delete[SettingsHandler.GET_LANGUAGE()];
		title.FadeIn();
		menuContent.ShowDeletePromt();	
	}
}
