using UnityEngine;
using Xunit;

/// <summary>The host's part for the menu tests: the start-up scene, its start button, the load
/// screen and the menu; and the mouse on the menu's objects.</summary>
static class Menu
{
	/// <summary>Starts the game with the given stored language (null: first launch), presses start
	/// and waits until the main menu shows its buttons.</summary>
	public static MenuContent Open(string language)
	{
		if (language != null)
			PlayerPrefs.SetString("language", language);
		Scenes.Register();
		Application.LoadLevel(0);
		Engine.Step();
		((StartDemo)Object.FindObjectOfType(typeof(StartDemo))).PlayDemoWindowed();
		Engine.Run(1.2f, 0.02f);
		return (MenuContent)Object.FindObjectOfType(typeof(MenuContent));
	}

	/// <summary>The mouse moves over the object and clicks it; then the menu runs for wait seconds.</summary>
	public static void Click(Component c, float wait)
	{
		c.SendMessage("OnMouseOver", null, SendMessageOptions.DontRequireReceiver);
		c.SendMessage("OnMouseUp", null, SendMessageOptions.DontRequireReceiver);
		Engine.Run(wait, 0.02f);
	}

	/// <summary>Back to the menu through the load screen, as a level's menu button does.</summary>
	public static MenuContent Reload()
	{
		LoadHandler.instance.levelToLoad = 1;
		LoadHandler.GotoLoadScreen();
		Engine.Run(1.2f, 0.02f);
		return (MenuContent)Object.FindObjectOfType(typeof(MenuContent));
	}
}

public class StartUpTests : Host
{
	[Fact]
	public void StartUpObjectsLiveOnceAcrossLoadsAndTheLoadScreenBringsTheLevelToLoad()
	{
		PlayerPrefs.SetString("language", "2");
		Scenes.Register();
		Application.LoadLevel(0);
		Engine.Step();
		Transition wipe = Transition.instance;
		((StartDemo)Object.FindObjectOfType(typeof(StartDemo))).PlayDemoWindowed();
		Assert.Equal(LoadScreen.SCENE, Application.loadedLevelName);
		Engine.Step();
		Assert.Equal(1, Application.loadedLevel);
		Run(1.2f);
		MenuContent mc = Menu.Reload();
		Assert.Equal("MainMenu", Application.loadedLevelName);
		foreach (System.Type t in new System.Type[] { typeof(SettingsHandler), typeof(SaveHandler), typeof(LoadHandler), typeof(Transition), typeof(MenuContent) })
			Assert.Single(Object.FindObjectsOfType(t));
		Assert.Empty(Object.FindObjectsOfType(typeof(LoadScreen)));
		Assert.Same(wipe, Transition.instance);
		Assert.False(wipe.t.gameObject.active); // the wipe has opened on the menu
		Assert.Equal(2, SettingsHandler.GET_LANGUAGE());
		Assert.False(mc.langSelector.flags.active);
		Assert.Equal(Consts.startGame[2], mc.labelsBtns[0].changeText.text);
		NoErrors();
	}

	[Fact]
	public void FirstLaunchShowsTheFlagsAndThePickedLanguageIsStoredAndShown()
	{
		MenuContent mc = Menu.Open(null);
		Assert.Equal(-1, SettingsHandler.instance.LANGUAGE);
		Assert.True(mc.langSelector.flags.active);
		Assert.False(mc.guiCam.enabled);
		Menu.Click(mc.langSelector.glows[3], 0.1f); // Glow4: French
		Assert.Equal("1", PlayerPrefs.GetString("language"));
		Assert.True(mc.guiCam.enabled);
		Assert.Equal(Consts.startGame[1], mc.labelsBtns[0].changeText.text);
		Assert.Equal(Consts.profiles[1], mc.labelsBtns[2].changeText.text);
		Menu.Click(mc.languageButton.transform, 1); // the flags again
		Assert.True(mc.langSelector.showing);
		Menu.Click(mc.langSelector.glows[0], 0.1f); // English
		Assert.Equal("0", PlayerPrefs.GetString("language"));
		Assert.Equal(Consts.startGame[0], mc.labelsBtns[0].changeText.text);
		NoErrors();
	}

	[Fact]
	public void QuitAsksYesOrNoAndQuitsOnYes()
	{
		Menu.Open("0");
		QuitMenu quit = (QuitMenu)Object.FindObjectOfType(typeof(QuitMenu));
		Escape();
		Assert.Equal(0, Time.timeScale);
		Assert.Equal(Consts.yes[0], quit.quitBtn.changeText.text);
		Assert.Equal(Consts.no[0], quit.resumeBtn.changeText.text);
		InLevel.Click(quit.resumeBtn);
		Assert.Equal(1, Time.timeScale);
		Assert.False(Application.quitRequested);
		Escape();
		// Opened again, a click on no button does nothing; No, pointed at again, resumes.
		Input.SetMouseButton(0, true);
		Engine.Step();
		Input.SetMouseButton(0, false);
		Engine.Step();
		Assert.Equal(0, Time.timeScale);
		InLevel.Click(quit.resumeBtn);
		Assert.Equal(1, Time.timeScale);
		Escape();
		InLevel.Click(quit.quitBtn);
		Assert.True(Application.quitRequested);
		NoErrors();
	}

	[Fact]
	public void ShopButtonsOpenTheStoreAndTheDemoRestarts()
	{
		Menu.Open("0");
		((Component)Object.FindObjectOfType(typeof(OpenShop))).SendMessage("OnMouseUp");
		Assert.Contains("http://www.store.example/shop/", Application.openedURLs);

		SlideShowScript slides = DemoEnd();
		Run(0.6f);
		Assert.True(slides.transform.GetChild(1).renderer.material.color.a >= 1);
		Assert.Equal(0, slides.transform.GetChild(2).renderer.material.color.a);
		slides.BuyPP();
		Assert.Contains("window.open('http://www.game-store.example/shop/');", Application.evaluated);
		((Component)Object.FindObjectOfType(typeof(RestartDemo))).SendMessage("OnMouseUp");
		Run(0.4f);
		Assert.Equal(1, Application.loadedLevel);
		Assert.True(slides == null);

		DemoEnd().Restart();
		Assert.Equal(0, Application.loadedLevel);
		Engine.Step();
		Application.platform = RuntimePlatform.WindowsWebPlayer;
		StartDemo start = (StartDemo)Object.FindObjectOfType(typeof(StartDemo));
		start.BuyPP();
		Assert.Contains("window.open('http://www.store.example/shop/');", Application.evaluated);
		start.PlayDemoWindowed();
		Run(1.2f);
		Assert.Equal(1, Application.loadedLevel);
		NoErrors();
	}

	// The demo's closing screen: a slide show of three slides and its restart button.
	static SlideShowScript DemoEnd()
	{
		SlideShowScript slides = (SlideShowScript)Scenes.Make("SlideShow", null, typeof(SlideShowScript)).GetComponent(typeof(SlideShowScript));
		slides.timeForEachFrame = 1;
		slides.fadeDuration = 0.5f;
		for (int i = 0; i < 3; i++)
			Scenes.Make("Slide" + i, slides.transform, typeof(MeshRenderer), typeof(Slide));
		Scenes.Make("Restart", null, typeof(RestartDemo));
		return slides;
	}

	static void Escape()
	{
		Input.SetKey(KeyCode.Escape, true);
		Engine.Step();
		Input.SetKey(KeyCode.Escape, false);
		Run(1.2f);
	}
}
