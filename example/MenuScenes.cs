using System;
using UnityEngine;

/// <summary>
/// The start-up scene, the main menu and the load screen. Nothing in the start-up scene moves on
/// by itself: its start button (StartDemo.PlayDemoWindowed) is pressed by the host. The menu's
/// moves are placeholder tweens that slide up and back (yoyo) and report to the script that
/// waits for them, as the menu's art did.
/// </summary>
public static partial class Scenes
{
	/// <summary>Settings and save slots, StartDemo (which makes the LoadHandler) and the screen
	/// wipe: a camera with the wipe panel (child 0) in front of it and the dummy loader.</summary>
	public static void StartUp()
	{
		Make("Settings", null, typeof(SettingsHandler), typeof(Loader), typeof(DontDestroyOnLoad));
		Make("StartDemo", null, typeof(StartDemo));
		GameObject cam = Make("Transition", null, typeof(Camera), typeof(Transition));
		Make("Wipe", cam.transform, typeof(MeshRenderer)).transform.localPosition = new Vector3(0, 0, 10);
		GameObject dummy = Make("DummyLoader", cam.transform, typeof(MeshRenderer));
		dummy.renderer.enabled = false;
		((Transition)cam.GetComponent(typeof(Transition))).dummyLoader = dummy;
	}

	public static void LoadScreenScene()
	{
		GameObject go = Make("LoadScreen", null, typeof(MeshRenderer), typeof(LoadScreen));
		Text("Loading", go.transform).hint = ChangeText.Hints.loading;
	}

	public static void MainMenu()
	{
		Make("Tools", null, typeof(Tools));
		GameObject menuCam = Make("Main Camera", null, typeof(Camera), typeof(HandleWideScreen));
		menuCam.tag = "MainCamera";
		// Before the GUI Camera, so that the selector has hidden its flags when MenuContent shows them.
		LanguageSelector langSelector = (LanguageSelector)Make("LanguageSelector", null, typeof(LanguageSelector)).GetComponent(typeof(LanguageSelector));
		langSelector.flags = Make("Flags", langSelector.transform, typeof(MeshRenderer));
		langSelector.fadeToBlack = Make("FadeToBlack", langSelector.transform, typeof(MeshRenderer));
		langSelector.glows = new FlagGlow[8];
		for (int i = 0; i < 8; i++)
			langSelector.glows[i] = (FlagGlow)Make("Glow" + (i + 1), langSelector.transform, typeof(MeshRenderer), typeof(FlagGlow)).GetComponent(typeof(FlagGlow));

		GameObject gui = Make("GUI Camera", null, typeof(Camera), typeof(MenuContent));
		MenuContent mc = (MenuContent)gui.GetComponent(typeof(MenuContent));
		mc.guiCam = gui.camera;
		mc.menuCam = menuCam.camera;
		mc.cheatSnd = new AudioClip("cheat", 1);
		mc.labelsBtns = new LabelButton[9];
		for (int i = 0; i < 9; i++)
			mc.labelsBtns[i] = MenuLabel("Label" + i, gui.transform);
		mc.title = MenuLabel("Title", gui.transform);
		mc.subTitle = MenuLabel("SubTitle", Make("SubTitleHolder", gui.transform).transform);
		mc.description = MenuLabel("Description", Make("DescriptionHolder", gui.transform).transform);
		mc.balloonTween = Mover("Balloon", null, null);
		mc.logo = Make("Logo", null, typeof(MeshRenderer));
		mc.profilesBtn = Make("ProfilesSign", null);
		mc.world1Btn = Make("World1", null);
		mc.world2Btn = Make("World2", null);
		mc.world3Btn = Make("World3", null);
		mc.japTextureHolder = (JapTextureHolder)Make("JapTextureHolder", null, typeof(JapTextureHolder)).GetComponent(typeof(JapTextureHolder));
		// The Japanese build's picture label that replaces a text.
		mc.japTextureHolder.prefab = Make("JapButton", null);
		Icon("Picture", mc.japTextureHolder.prefab.transform);
		Engine.MakePrefab(mc.japTextureHolder.prefab);
		mc.cursor = (CustomCursor)Make("Cursor", null, typeof(CustomCursor)).GetComponent(typeof(CustomCursor));

		langSelector.mc = mc;
		mc.langSelector = langSelector;
		mc.languageButton = Make("LanguageButton", null, typeof(MeshRenderer), typeof(LanguageButton));
		((LanguageButton)mc.languageButton.GetComponent(typeof(LanguageButton))).ls = langSelector;
		langSelector.langButton = mc.languageButton;

		PlayButton(mc, gui);
		ExtrasButton(mc, gui);
		ProfilesScreen(mc, gui);
		LevelInfoPanel(mc);
		WorldWheel(mc);
		QuitScreen();
		Make("ShopButton", null, typeof(OpenShop));
		BuildMenu build = (BuildMenu)Make("BuildMenu", null, typeof(BuildMenu)).GetComponent(typeof(BuildMenu));
		build.fxSounds = Make("FxSounds", null, typeof(AudioSource));
		build.fxSounds.audio.clip = new AudioClip("menuAmbience", 30);
	}

	// Start game: the world chooser comes in; the back button slides along ("backBtn", moved in 4:3).
	static void PlayButton(MenuContent mc, GameObject gui)
	{
		mc.playGameBtn = Make("PlayGame", null, typeof(AudioSource), typeof(PlaygameButton));
		PlaygameButton play = (PlaygameButton)mc.playGameBtn.GetComponent(typeof(PlaygameButton));
		PositionTween back = Mover("BackButton", null, mc.playGameBtn, "TweenDone");
		back.gameObject.AddComponent(typeof(BackButton));
		back.label = "backBtn";
		play.posTweensToStart = new PositionTween[] { Mover("WorldsIn", null, gui, "ShowContent"), back };
		play.posTweensToStop = new PositionTween[0];
		play.rotTweensToStart = new RotationTween[0];
		play.rotTweensToStop = new RotationTween[0];
	}

	// Extras: the modes and the totals of GameInfo, with the balloons beside the button.
	static void ExtrasButton(MenuContent mc, GameObject gui)
	{
		GameObject holder = Make("Extras", null);
		mc.extrasBtn = Make("ExtrasButton", holder.transform, typeof(AudioSource), typeof(OptionsButton));
		Mover("Balloon", Make("balloons", holder.transform).transform, null);
		OptionsButton options = (OptionsButton)mc.extrasBtn.GetComponent(typeof(OptionsButton));
		options.posTweensToStart = new PositionTween[] { Mover("ExtrasIn", null, gui, "ShowContent"), Mover("ExtrasSign", null, mc.extrasBtn, "TweenDone") };
		options.posTweensToStop = new PositionTween[0];
		options.rotTweensToStart = new RotationTween[0];
		options.rotTweensToStop = new RotationTween[0];
		GameInfo info = (GameInfo)Make("GameInfo", null, typeof(GameInfo)).GetComponent(typeof(GameInfo));
		options.gameInfo = info;
		info.text = TextLabel("Progress", info.transform);
		info.pickupIcon = Icon("PickupIcon", info.transform);
		info.pickupText = TextLabel("Pickups", info.transform);
		info.secretIcon = Icon("SecretIcon", info.transform);
		info.secretText = TextLabel("Secrets", info.transform);
		info.timeIcon = Icon("TimeIcon", info.transform);
		info.timeText = TextLabel("Time", info.transform);
		info.speedIcon = Icon("SpeedIcon", info.transform);
		info.speedText = TextLabel("SpeedRuns", info.transform);
	}

	// The save slots: icon (child 0 its glow), trash button (child 0 its glow) and text for each.
	static void ProfilesScreen(MenuContent mc, GameObject gui)
	{
		mc.profiles = Make("Profiles", null, typeof(AudioSource), typeof(Profiles));
		Profiles profiles = (Profiles)mc.profiles.GetComponent(typeof(Profiles));
		profiles.japTextureHolder = mc.japTextureHolder;
		profiles.title = TextLabel("ProfilesTitle", profiles.transform);
		profiles.saveSlotIcons = new SaveSlotGlow[3];
		profiles.saveSlotDeleteBtns = new SaveSlotDeleteBtn[3];
		profiles.slotTexts = new Label[3];
		for (int i = 0; i < 3; i++)
		{
			profiles.saveSlotIcons[i] = (SaveSlotGlow)Glowing("Slot" + (i + 1), profiles.transform, typeof(SaveSlotGlow));
			profiles.saveSlotIcons[i].profiles = profiles;
			profiles.saveSlotDeleteBtns[i] = (SaveSlotDeleteBtn)Glowing("Delete" + (i + 1), profiles.transform, typeof(SaveSlotDeleteBtn));
			profiles.saveSlotDeleteBtns[i].profiles = profiles;
			profiles.slotTexts[i] = TextLabel("SlotText" + (i + 1), profiles.transform);
		}
		// 0 brings the slot list's labels; Profiles wires 1 (back) and 4 (in) itself.
		profiles.posTweensToStart = new PositionTween[] { Mover("ProfilesIn", null, gui, "ShowContent"), Mover("Feather1", null, null), Mover("Feather2", null, null), Mover("Feather3", null, null), Mover("SlotsIn", null, null) };
		profiles.posTweensToStop = new PositionTween[0];
		profiles.posTweensDeletePromt = new PositionTween[] { Mover("PromptIn", null, mc.profiles, ""), Mover("PromptSign", null, mc.profiles, "") };
	}

	static void LevelInfoPanel(MenuContent mc)
	{
		LevelInfo info = (LevelInfo)Make("LevelInfo", null, typeof(LevelInfo)).GetComponent(typeof(LevelInfo));
		mc.levelInfo = info;
		info.pickupIcon = Icon("PickupIcon", info.transform);
		info.pickupText = TextLabel("Pickups", info.transform);
		info.secretIcon = Icon("SecretIcon", info.transform);
		info.secretText = TextLabel("Secrets", info.transform);
		info.timeIcon = Icon("TimeIcon", info.transform);
		info.timeText = TextLabel("Time", info.transform);
		info.speedIcon = Icon("SpeedIcon", info.transform);
	}

	// The wheel of worlds and its two arrows, which light the glow of the world they lead to.
	static void WorldWheel(MenuContent mc)
	{
		mc.worldChooser = (WorldChooser)Make("WorldChooser", null, typeof(WorldChooser)).GetComponent(typeof(WorldChooser));
		GameObject[] glows = new GameObject[] { Icon("WorldGlow1", mc.worldChooser.transform), Icon("WorldGlow2", mc.worldChooser.transform), Icon("WorldGlow3", mc.worldChooser.transform) };
		foreach (bool prev in new bool[] { false, true })
		{
			ChangeWorldButton arrow = (ChangeWorldButton)Make(prev ? "PrevWorld" : "NextWorld", null, typeof(AudioSource), typeof(ChangeWorldButton)).GetComponent(typeof(ChangeWorldButton));
			arrow.showPrev = prev;
			arrow.wc = mc.worldChooser;
			arrow.mc = mc;
			arrow.glowGoArr = glows;
		}
	}

	// Escape's quit question over a fade to black.
	static void QuitScreen()
	{
		QuitMenu quit = (QuitMenu)Make("QuitMenu", null, typeof(QuitMenu)).GetComponent(typeof(QuitMenu));
		quit.fadeToBlack = (AlphaTween)Make("QuitFade", null, typeof(MeshRenderer), typeof(AlphaTween)).GetComponent(typeof(AlphaTween));
		quit.title = TextLabel("QuitTitle", quit.transform);
		quit.resumeBtn = QuitButton("No", quit);
		quit.quitBtn = QuitButton("Yes", quit);
	}

	static QuitMenuButton QuitButton(string name, QuitMenu quit)
	{
		QuitMenuButton button = (QuitMenuButton)Text(name, quit.transform, typeof(AudioSource), typeof(ScaleTween), typeof(QuitMenuButton)).GetComponent(typeof(QuitMenuButton));
		button.menu = quit;
		return button;
	}

	static LabelButton MenuLabel(string name, Transform parent)
	{
		return (LabelButton)Text(name, parent, typeof(AudioSource), typeof(ScaleTween), typeof(LabelButton)).GetComponent(typeof(LabelButton));
	}

	static Label TextLabel(string name, Transform parent)
	{
		Label label = (Label)Text(name, parent, typeof(Label)).GetComponent(typeof(Label));
		label.changeText = (ChangeText)label.GetComponent(typeof(ChangeText));
		return label;
	}

	/// <summary>A text (renderer, TextMesh, ChangeText) with the given scripts and, when it has
	/// any, a shadow child that copies its text and alpha.</summary>
	static ChangeText Text(string name, Transform parent, params Type[] scripts)
	{
		Type[] types = new Type[scripts.Length + 3];
		types[0] = typeof(MeshRenderer);
		types[1] = typeof(TextMesh);
		types[2] = typeof(ChangeText);
		scripts.CopyTo(types, 3);
		GameObject go = Make(name, parent, types);
		((ChangeText)go.GetComponent(typeof(ChangeText))).text = ""; // as the editor keeps an empty text
		if (scripts.Length > 0)
			((CopyTextFromParent)Text("Shadow", go.transform).gameObject.AddComponent(typeof(CopyTextFromParent))).copyAlpha = true;
		return (ChangeText)go.GetComponent(typeof(ChangeText));
	}

	static GameObject Icon(string name, Transform parent)
	{
		return Make(name, parent, typeof(MeshRenderer));
	}

	// A clickable icon with a sound and its glow as child 0.
	static Component Glowing(string name, Transform parent, Type script)
	{
		GameObject go = Make(name, parent, typeof(MeshRenderer), typeof(AudioSource), script);
		Icon("Glow", go.transform);
		return go.GetComponent(script);
	}

	/// <summary>A placeholder moved by the menu: up by 10 and, the next time, back (yoyo); then
	/// message goes to target.</summary>
	static PositionTween Mover(string name, Transform parent, GameObject target, string message)
	{
		PositionTween tween = (PositionTween)Make(name, parent, typeof(PositionTween)).GetComponent(typeof(PositionTween));
		tween.playOnStart = false;
		tween.duration = 1;
		tween.targetPos = new Vector3(0, 10, 0);
		tween.targetPosInRelationToStartPos = true;
		tween.yoyo = true;
		tween.messageTarget = target;
		tween.message = message;
		return tween;
	}

	static PositionTween Mover(string name, Transform parent, GameObject target)
	{
		return Mover(name, parent, target, null);
	}
}
