/*
 * Runs a 3D menu through one pool of label buttons that every screen reuses. ShowLabels sets
 * menuState and how many labels are live. SetLabel gives each live label a text, a message name, a
 * target and a parameter. ExecLabel sends that message for the hovered label when Push/Pull is
 * pressed or a label is pressed. Update, ActivateLabel and GoBack all branch on menuState.
 * StartLevel picks a build index, stores it in LoadHandler and starts a transition whose named
 * callback loads it. In Japanese mode Awake swaps the label texts for texture prefabs, so later
 * code skips text whenever isJAP is set.
 */
using UnityEngine;

/// <summary>
/// Wraps a level value so it can travel as the Object parameter of a label and of SendMessage.
/// ShowWorld stores the build index in it, which is the level number plus one.
/// </summary>
public class MessageParam : Object
{
	public int level;
		
	public MessageParam( int level )
	{
		this.level = level;
	}
}

public partial class MenuContent : MonoBehaviour {
	
	public enum MenuStates{
		WORLD_CHOOSER,
		MAIN_MENU, 
		EXTRAS,
		WORLD1,
		WORLD2,
		WORLD3,
		PROFILES,
		DELETE_PROMT,
	};
	
	public Camera guiCam;
	public Camera menuCam;
	Vector3 origCamPos;
	/// <summary>
	/// Number of live labels at the front of labelsBtns. ActivateLabel and DeActivateLabels loop
	/// only over these.
	/// </summary>
	int numLabels = 3;
	public LabelButton[] labelsBtns;
	public LabelButton title;	
	public LabelButton subTitle;	
	public LabelButton description;	
	/// <summary>
	/// Index of the hovered live label, or -1 when none is hovered. ExecLabel and the three toggles
	/// act on it.
	/// </summary>
	int activeBtn = 0;
	
	public PositionTween balloonTween;
	public GameObject extrasBtn;
	public GameObject playGameBtn;
	public GameObject profilesBtn;
	public GameObject profiles;
	public GameObject world1Btn;
	public GameObject world2Btn;
	public GameObject world3Btn;
	public GameObject logo;
	public bool is4x3;
	public bool is16x10;
	public bool is16x9;
	public LevelInfo levelInfo;
	
	[HideInInspector]
	public Vector3 labelSize;
	
	public GameObject loadScreen;
	
	int levelToLoad;
	
	public CustomCursor cursor;
	
	public MenuStates menuState;
	
	bool loadLevelOnNextUpdate;
	
	[HideInInspector]
	public int highestCompletedLevel;
	
	public WorldChooser worldChooser;
	public bool loadingLevel;
	
	public GameObject languageButton;
	
	public LanguageSelector langSelector;
	
	public JapTextureHolder japTextureHolder;

	public AudioClip cheatSnd;
		
	// Use this for initialization
	public void Awake()
	{
		origCamPos = menuCam.transform.position;
		// The GUI camera stays off until ShowMainMenu calls TurnOnGUI. Update ignores input while
		// it is off.
		guiCam.enabled = false;
		
		Debug.Log ("ascpectRatio= " + (float)Screen.width/Screen.height);
		
		// Below 1.4 (4:3 is 1.33) sets is4x3. From 1.59 to 1.61 sets is16x10. From 1.65 up (16:9
		// is 1.78) sets is16x9. Ratios in the gaps set none of them.
		if((float)Screen.width/Screen.height<1.4f)
		{
			is4x3 = true;
		}
		if((float)Screen.width/Screen.height>=1.59f && (float)Screen.width/Screen.height<1.61f)
		{
			is16x10 = true;
		}
		if((float)Screen.width/Screen.height>=1.65f)
		{
			is16x9 = true;
		}
		
		if(is4x3)
		{
			// resize logo
			logo.transform.localScale *= .8f;
			
			// Put buttons closer to the center
			extrasBtn.transform.position = extrasBtn.transform.position + new Vector3(12f, 0, 0);
			profilesBtn.transform.position = profilesBtn.transform.position + new Vector3(-12f, 0, 0);
		}
		
		if(Transition.instance != null)
		{
			Transition.instance.TransIn();
		}
		
		// In Japanese mode each label loses its text mesh, its ChangeText and its children, and
		// gets a textured prefab child turned 180 degrees about Y. Description and subtitle are
		// destroyed outright, which is why later code checks description for null.
		if(SettingsHandler.instance.isJAP == true)
		{
			for(int i =0; i<labelsBtns.Length; i++)
			{
				// Remove all texts and mesh renderers
				Destroy(labelsBtns[i].GetComponent(typeof(MeshRenderer)));
				Destroy(labelsBtns[i].GetComponent(typeof(ChangeText)));
				// Destroy takes effect at the end of the frame, so the child count does not shrink
				// while this loop runs.
				for(int j=0; j<labelsBtns[i].transform.GetChildCount(); j++)
				{
					Destroy((labelsBtns[i].transform.GetChild(j)).gameObject);
				}
				
				// Instatntiate new prefab with script
				GameObject japBtn = (GameObject)Instantiate(japTextureHolder.GetJapeneseButtonPrefab(), labelsBtns[i].transform.position, Quaternion.AngleAxis(180, Vector3.up));
				japBtn.transform.parent = labelsBtns[i].transform;
			}

			// Description
			Destroy(description.transform.parent.gameObject);
			
			// SubTitle
			Destroy(subTitle.transform.parent.gameObject);
			
			// Title
			Destroy(title.GetComponent(typeof(MeshRenderer)));
			Destroy(title.GetComponent(typeof(ChangeText)));
			for(int j=0; j<title.transform.GetChildCount(); j++)
			{
				Destroy((title.transform.GetChild(j)).gameObject);
			}
			GameObject japTitleBtn = (GameObject)Instantiate(japTextureHolder.GetJapeneseButtonPrefab(), title.transform.position, Quaternion.AngleAxis(180, Vector3.up));
			japTitleBtn.transform.parent = title.transform;

			// Setting parent keeps the world scale by changing the local scale, so it is reset to
			// 1 here to take on the title's scale.
			japTitleBtn.transform.localScale = new Vector3(1,1,1);

		}
	}
	
	// Use this for initialization
	public void Start () 
	{
		// A value of -1 asks for the platform's default frame rate.
		Application.targetFrameRate = -1;
		// Swaps labels 0-2 with 6-8 and hides the new 6-8. Each call swaps again, so the order
		// flips with every call.
		ReArrangeButtons();
		Tools.Invoke("ShowMainMenu", 1, this.gameObject);
		
		if(SaveHandler.instance!=null)
		{
			highestCompletedLevel = SaveHandler.instance.GetHighstCompletedLevel();
		}
		else
		{
			// Without a SaveHandler every level counts as completed.
			highestCompletedLevel = 15;
		}
		
		if(SettingsHandler.instance!=null)
		{
			// LANGUAGE -1 makes Start open the language selector first.
			if(SettingsHandler.instance.LANGUAGE==-1)
			{
				langSelector.Show();
			}
		}
	}
	
	public void TurnOffGUI()
	{
		guiCam.enabled = false;
		// The balloon tween is re-enabled only by the main-menu branch of ShowContent.
		balloonTween.enabled = false;
	}
	
	public void TurnOnGUI()
	{
		guiCam.enabled = true;
	}
	
	/// <summary>
	/// Rebuilds the labels for the current menuState. WORLD1 to WORLD3 and DELETE_PROMT have no
	/// branch, so nothing is rebuilt for them.
	/// </summary>
	public void ShowContent()
	{
		if(menuState == MenuStates.MAIN_MENU)
		{
			ReArrangeButtons();
			ShowMainMenu();
			balloonTween.enabled = true;
		}
		else if(menuState == MenuStates.EXTRAS)
		{
			ReArrangeButtons();
			ShowExtras();
		}
		else if(menuState == MenuStates.WORLD_CHOOSER)
		{
			ReArrangeButtons();
			ShowWorldChooser();
		}
		else if(menuState == MenuStates.PROFILES)	// Profiles
		{
			ReArrangeButtons();
			ShowProfiles();
		}
		
	}
	
	void ReArrangeButtons()
	{
		LabelButton temp = null;
		temp = labelsBtns[0];
		labelsBtns[0] = labelsBtns[6];
		labelsBtns[6] = temp;
		
		temp = labelsBtns[1];
		labelsBtns[1] = labelsBtns[7];
		labelsBtns[7] = temp;
		
		temp = labelsBtns[2];
		labelsBtns[2] = labelsBtns[8];
		labelsBtns[8] = temp;
		
		temp = null;
		
		// Hide extra buttons
		labelsBtns[6].Hide();
		labelsBtns[7].Hide();
		labelsBtns[8].Hide();
	}
	
	public void ShowWorldChooser()
	{
		worldChooser.Init();
		
		if(SaveHandler.instance!=null)
		{
			highestCompletedLevel = SaveHandler.instance.GetHighstCompletedLevel();
		}
		else
		{
			highestCompletedLevel = 15;
		}

		// The unlock code overrides the saved progress and opens all 15 levels.
		if(SettingsHandler.IsCheatCodeEntered())
		{
			highestCompletedLevel = 15;
		}
		
		// worldChooser.curActive 0, 1 or 2 picks the world. Any other value shows no labels.
		if ( worldChooser.curActive == 0 )
			ShowWorld1();
		if ( worldChooser.curActive == 1 )
			ShowWorld2();
		if ( worldChooser.curActive == 2 )
			ShowWorld3();
		
	}
	
	/// <summary>
	/// Flips the static setting and rewrites the hovered label, which is the one that sent this
	/// message. In Japanese mode the label shows an on or off texture. Otherwise it reads like the
	/// setting name plus on or off in the current language.
	/// </summary>
	public void ToogleFullMarker()
	{
		Debug.Log("ToogleFullMarker");
		SettingsHandler.fullMarker = !SettingsHandler.fullMarker;
			
		if(SettingsHandler.instance.isJAP)
		{
			
			MeshRenderer rend = (MeshRenderer)labelsBtns[activeBtn].GetComponentInChildren(typeof(MeshRenderer));
			if(SettingsHandler.fullMarker==true)
				rend.material.SetTexture("_MainTex", japTextureHolder.GetTextureFromText("Fullmarker_on"));
			else
				rend.material.SetTexture("_MainTex", japTextureHolder.GetTextureFromText("Fullmarker_off"));
		}
		else
		{
			string onoff = Consts.off[SettingsHandler.GET_LANGUAGE()];
			if(SettingsHandler.fullMarker==true)
			{
				onoff = Consts.on[SettingsHandler.GET_LANGUAGE()];
			}
			labelsBtns[activeBtn].changeText.text = Consts.fullMarker[SettingsHandler.GET_LANGUAGE()] + " ";
			labelsBtns[activeBtn].changeText.text += onoff;
		}
	}
	
	public void ToogleSuperMax()
	{
		Debug.Log("ToogleSuperMax");
		SettingsHandler.superMax = !SettingsHandler.superMax;
			
		if(SettingsHandler.instance.isJAP)
		{
			MeshRenderer rend = (MeshRenderer)labelsBtns[activeBtn].GetComponentInChildren(typeof(MeshRenderer));
			if(SettingsHandler.superMax==true)
				rend.material.SetTexture("_MainTex", japTextureHolder.GetTextureFromText("Supermax_on"));
			else
				rend.material.SetTexture("_MainTex", japTextureHolder.GetTextureFromText("Supermax_off"));
		}
		else
		{
			string onoff = Consts.off[SettingsHandler.GET_LANGUAGE()];
			if(SettingsHandler.superMax==true)
			{
				onoff = Consts.on[SettingsHandler.GET_LANGUAGE()];
			}
			labelsBtns[activeBtn].changeText.text = Consts.superMax[SettingsHandler.GET_LANGUAGE()] + " ";
			labelsBtns[activeBtn].changeText.text += onoff;
		}
			
	}
	
	public void ToggleSpeedMode()
	{
		Debug.Log("ToogleSpeedMode");
		SettingsHandler.speedMode = !SettingsHandler.speedMode;
			
		if(SettingsHandler.instance.isJAP)
		{
			MeshRenderer rend = (MeshRenderer)labelsBtns[activeBtn].GetComponentInChildren(typeof(MeshRenderer));
			if(SettingsHandler.speedMode==true)
				rend.material.SetTexture("_MainTex", japTextureHolder.GetTextureFromText("Speedmode_on"));
			else
				rend.material.SetTexture("_MainTex", japTextureHolder.GetTextureFromText("Speedmode_off"));
		}
		else
		{
			string onoff = Consts.off[SettingsHandler.GET_LANGUAGE()];
			if(SettingsHandler.speedMode==true)
			{
				onoff = Consts.on[SettingsHandler.GET_LANGUAGE()];
			}
			labelsBtns[activeBtn].changeText.text = Consts.speedMode[SettingsHandler.GET_LANGUAGE()] + " ";
			labelsBtns[activeBtn].changeText.text += onoff;
		}
			
	}

	void CheckCheatCode()
	{
		// Runs only on the main menu, once per frame from Update. A match plays cheatSnd at a
		// fixed point and records the code in SettingsHandler.
		CheatCodeChecker.UpdateCheatCodePC();
		
		if(CheatCodeChecker.CheckCode(CheatCodeChecker.unlockAllCheatCode)==true)
		{
			GameObject go = new GameObject("cheatSnd");
			go.transform.position = Vector3.zero;
			AudioSource.PlayClipAtPoint(cheatSnd, new Vector3(5f, 380, -200));
			SettingsHandler.HandleCheatCodeEntered();
		}
	}
	
	// Update is called once per frame
	public void Update () 
	{
		// Input is ignored while loading, while the GUI camera is off or while the game is paused.
		// In any of these cases the language button is hidden.
		if(loadingLevel==true || guiCam.enabled==false || Time.timeScale==0)
		{
			if(SettingsHandler.instance.isJAP==false)
			{
				languageButton.active = false;
			}
			
			return;
		}
		
		// The language button and selector are live only on the main menu, and only outside
		// Japanese mode, where Awake replaced the texts.
		if(menuState == MenuStates.MAIN_MENU)
		{
			CheckCheatCode();
			
			if(SettingsHandler.instance.isJAP==false)
			{
				languageButton.active = true;
				langSelector.active = true;
			}
		}
		else
		{
			if(SettingsHandler.instance.isJAP==false)
			{
				languageButton.active = false;
				langSelector.active = false;
			}
			
		}
		
		// Push/Pull runs the hovered label. Backspace, on release, goes back one screen.
		if(Input.GetButtonDown("Push/Pull")) 
		{
			ExecLabel();
		}
		else if(Input.GetKeyUp(KeyCode.Backspace))
		{
			GoBack();
		}
	}
	
	void ExecLabel()
	{
		// Check if active
		if(activeBtn==-1)
		{
			return;	
		}
		
		if(labelsBtns[activeBtn].messageTarget!=null)
		{
			// DontRequireReceiver means a target without the named method causes no error.
			labelsBtns[activeBtn].messageTarget.SendMessage(labelsBtns[activeBtn].message, labelsBtns[activeBtn].messageParams, SendMessageOptions.DontRequireReceiver); 
		}
	}
	
	public void GoBack()
	{
		// Each state turns the GUI off and hands back-navigation to the object that owns its
		// screen. MAIN_MENU and DELETE_PROMT do nothing here.
		if(menuState == MenuStates.WORLD1 || menuState == MenuStates.WORLD2 || menuState == MenuStates.WORLD3)
		{
			guiCam.enabled = false;
			playGameBtn.SendMessage("GoBack");
			guiCam.enabled = false;
			if(description!=null)
			{
				description.Hide();
				subTitle.Hide();
			}
			title.Hide();
		}
		else if(menuState == MenuStates.WORLD_CHOOSER)
		{		
			guiCam.enabled = false;
			world1Btn.SendMessage("Reset");
			world2Btn.SendMessage("Reset");
			world3Btn.SendMessage("Reset");
		}
		if(menuState == MenuStates.EXTRAS)
		{
			guiCam.enabled = false;
			extrasBtn.SendMessage("GoBack");
		}
		if(menuState == MenuStates.PROFILES)
		{
			guiCam.enabled = false;
			profiles.SendMessage("GoBack");
		}
	}
	
	/// <summary>
	/// Only the first numLabels labels are compared, so a hidden label never becomes active. If
	/// label is not among them, every live label is deactivated but activeBtn keeps its old value.
	/// </summary>
	public void ActivateLabel(Object label)
	{
		if(loadingLevel==true)
		{
			return;
		}
		
		LabelButton newLabel = (LabelButton)label;
		
		for( int i =0; i<numLabels; i++)
		{
			if( newLabel == labelsBtns[i] )
			{
				labelsBtns[i].Activate();
				activeBtn = i;
			}
			else
			{
				labelsBtns[i].DeActivate();
			}
		}

		// Level info
		if( ( menuState == MenuStates.WORLD1 || 
			menuState == MenuStates.WORLD2 || 
			menuState == MenuStates.WORLD3 ) && 
			newLabel.message=="StartLevel" && 
			newLabel.locked==false )
		{
			// The parameter holds the build index, so subtracting 1 gives the level number. For
			// example, the level 6 label carries 7, which calls FadeIn(6). Locked labels and
			// labels other than level labels hide the info instead.
			MessageParam levelNo = (MessageParam)newLabel.messageParams;
			levelInfo.FadeIn( levelNo.level-1 );
		}
		else
		{
			levelInfo.Hide();
		}
		
	}
	
	public void DeActivateLabels()
	{
		// With numLabels 0 (the profiles screen) the loop never runs, so activeBtn keeps the -1
		// that ShowLabels set.
		for( int i =0; i<numLabels; i++)
		{
			labelsBtns[i].DeActivate();
			activeBtn = -1;
		}
	}
	
	public void LabelPressed(Object label)
	{
		ExecLabel();
	}
	
	/// <summary>
	/// levelNum carries the build index, which is the level number plus one. Level 1 (index 2) on a
	/// save with nothing completed loads the intro at levelCount-2 directly. Index levelCount-4 is
	/// also loaded without the load screen. Any other index is loaded as given, through the load
	/// screen.
	/// </summary>
	public void StartLevel(Object levelNum)
	{
		MessageParam level = (MessageParam)levelNum;
		
		bool loadDirect = false;
		bool finalWaterFight = false;
		
		TurnOffGUI();
		if(level.level-1==1 && highestCompletedLevel==0)
		{
			levelToLoad=Application.levelCount-2;
			loadDirect = true;
		}
		else if(level.level==Application.levelCount-4)
		{
			levelToLoad=Application.levelCount-4;
			finalWaterFight = true;
		}
		else
		{
			levelToLoad=level.level;
		}
		
		// LoadHandler holds the index across the transition. introLoadedFromExtras is cleared
		// because this load starts from the level list, unlike ShowStory.
		LoadHandler.instance.levelToLoad = levelToLoad;
		LoadHandler.instance.introLoadedFromExtras = false;
		
		// When TransOut finishes, it calls the named method on this object: ExecLoad goes through
		// the load screen, and LoadWithoutLoadScreen does not.
		if(loadDirect==false && finalWaterFight == false)
			Transition.instance.TransOut("ExecLoad", this.gameObject );
		else
			Transition.instance.TransOut("LoadWithoutLoadScreen", this.gameObject );		
	}
	
	public void ExecLoad()
	{
		LoadHandler.GotoLoadScreen();
	}
	
	public void LoadWithoutLoadScreen()
	{
		// The transition camera is switched off before the new scene loads.
		Transition.instance.camera.enabled = false;
		Application.LoadLevel(LoadHandler.instance.levelToLoad);
	}
	
	void ShowCredits()
	{
		Application.LoadLevel("credits");
	}
	
	public void ShowMainMenu()
	{
		int lang = SettingsHandler.GET_LANGUAGE();
		ShowLabels(MenuStates.MAIN_MENU, 3);
		// The three main-menu labels send HandleAction to the buttons that own the play, extras
		// and profiles screens.
		SetLabel(0, Consts.startGame[lang], "HandleAction", playGameBtn, null, false);
		SetLabel(1, Consts.extras[lang], "HandleAction", extrasBtn, null, false);
		SetLabel(2, Consts.profiles[lang], "HandleAction", profiles, null, false);
		if(description!=null)
		{
			description.Hide();
			subTitle.Hide();
		}
		title.Hide();
		TurnOnGUI();
	}
	
	/// <summary>
	/// The three mode toggles, then the story and the credits; a mode stays locked until
	/// UnlockChecker opens it (never without a SaveHandler, unless the unlock code was entered).
	/// </summary>
	public void ShowExtras()
	{
		int lang = SettingsHandler.GET_LANGUAGE();
		UnlockChecker unlocks = new UnlockChecker();
		unlocks.Check(SaveHandler.instance);
		ShowLabels(MenuStates.EXTRAS, 5);
		
		string text = Consts.locked_collect_400_pickups[lang];
		if(unlocks.fullMarkerUnlocked)
		{
			text = Consts.fullMarker[lang] + " " + (SettingsHandler.fullMarker ? Consts.on[lang] : Consts.off[lang]);
		}
		SetLabel(0, text, "ToogleFullMarker", gameObject, null, !unlocks.fullMarkerUnlocked);
		
		// The locked text shows the required secret count in place of <NUMBER>.
		text = Consts.locked_get_NUMBER_secrets[lang].Replace("<NUMBER>", "" + UnlockChecker.unlockSupermaxSecrets);
		if(unlocks.supermaxUnlocked)
		{
			text = Consts.superMax[lang] + " " + (SettingsHandler.superMax ? Consts.on[lang] : Consts.off[lang]);
		}
		SetLabel(1, text, "ToogleSuperMax", gameObject, null, !unlocks.supermaxUnlocked);
		
		text = Consts.locked_beat_five_speedruns[lang];
		if(unlocks.speedModeUnlocked)
		{
			text = Consts.speedMode[lang] + " " + (SettingsHandler.speedMode ? Consts.on[lang] : Consts.off[lang]);
		}
		SetLabel(2, text, "ToggleSpeedMode", gameObject, null, !unlocks.speedModeUnlocked);
		SetLabel(3, Consts.story[lang], "ShowStory", gameObject, null, false);
		SetLabel(4, Consts.credits[lang], "ShowCredits", gameObject, null, false);
		TurnOnGUI();
	}
	
	/// <summary>
	/// Plays the intro as StartLevel does, without the load screen; from the extras it ends in the
	/// main menu.
	/// </summary>
	public void ShowStory()
	{
		TurnOffGUI();
		LoadHandler.instance.introLoadedFromExtras = true;
		// This is the same index StartLevel loads for a first game.
		LoadHandler.instance.levelToLoad = Application.levelCount-2;
		Transition.instance.TransOut("LoadWithoutLoadScreen", this.gameObject );
	}
	
	/// <summary>
	/// The save slots are picked on their icons, so no label is live. The GUI stays as it is:
	/// Profiles turns it on once a slot is active.
	/// </summary>
	public void ShowProfiles()
	{
		ShowLabels(MenuStates.PROFILES, 0);
	}
	
	/// <summary>
	/// Yes sends DeleteConfirmed to profiles, and No sends it GoBack.
	/// </summary>
	public void ShowDeletePromt()
	{
		int lang = SettingsHandler.GET_LANGUAGE();
		ShowLabels(MenuStates.DELETE_PROMT, 2);
		SetLabel(0, Consts.yes[lang], "DeleteConfirmed", profiles, null, false);
		SetLabel(1, Consts.no[lang], "GoBack", profiles, null, false);
		TurnOnGUI();
	}
	
	public void ShowWorld1()
	{
		// Worlds are numbered 0 to 2 here, matching worldChooser.curActive.
		ShowWorld(0, MenuStates.WORLD1);
	}
	
	public void ShowWorld2()
	{
		ShowWorld(1, MenuStates.WORLD2);
	}
	
	public void ShowWorld3()
	{
		ShowWorld(2, MenuStates.WORLD3);
	}
	
	/// <summary>
	/// World 0, 1 or 2 with its five levels; a level past the one after highestCompletedLevel is
	/// locked.
	/// </summary>
	void ShowWorld(int world, MenuStates state)
	{
		int lang = SettingsHandler.GET_LANGUAGE();
		ShowLabels(state, 5);
		for(int i=0; i<5; i++)
		{
			// For example, world 1 with i 2 gives level 8. With highestCompletedLevel 7, level 8
			// is open and level 9 is locked.
			int level = world*5 + i + 1;
			bool isLocked = level > highestCompletedLevel + 1;
			string text = level + ". " + Consts.levelNames[level-1, lang];
			if(isLocked)
			{
				text = level + ". " + Consts.locked[lang];
			}
			// StartLevel takes the build index, which is one above the level number.
			SetLabel(i, text, "StartLevel", gameObject, new MessageParam(level+1), isLocked);
		}
		
		if(SettingsHandler.instance.isJAP==false)
		{
			// In Japanese mode the title is a texture, so only its fade runs.
			title.changeText.text = Consts.worldTitle[world, lang];
		}
		title.FadeIn();
		// Japanese mode has destroyed description and subtitle (see Awake).
		if(description!=null)
		{
			subTitle.changeText.text = Consts.worldSubTitle[world, lang];
			// The description is wrapped to the label's charsPerLine.
			description.changeText.text = Tools.MakeMultiline(Consts.worldDescriptions[world, lang], description.changeText.charsPerLine);
			subTitle.FadeIn();
			description.FadeIn();
		}
		TurnOnGUI();
	}
	
	/// <summary>
	/// Makes the first count labels the live ones and hides the rest. None is active until one is
	/// hovered, so Push/Pull cannot run a label of the previous menu.
	/// </summary>
	void ShowLabels(MenuStates state, int count)
	{
		menuState = state;
		numLabels = count;
		activeBtn = -1;
		// Labels from count upward are hidden. The live ones are faded in by SetLabel.
		for(int i=count; i<labelsBtns.Length; i++)
		{
			labelsBtns[i].Hide();
		}
	}
	
	/// <summary>
	/// Fills live label i and fades it in. Japanese labels are textures, so they get no text.
	/// </summary>
	void SetLabel(int i, string text, string msg, GameObject target, Object param, bool isLocked)
	{
		LabelButton label = labelsBtns[i];
		if(SettingsHandler.instance.isJAP==false)
		{
			label.changeText.text = text;
		}
		// The message fields are set in every language, so Japanese texture labels still act when
		// pressed.
		label.message = msg;
		label.messageTarget = target;
		label.messageParams = param;
		label.locked = isLocked;
		label.FadeIn();
	}
}
