using UnityEngine;
using Xunit;

/// <summary>The host's part for the level tests: the first level loaded and started as the player
/// starts it (Pause ends the wait), buttons, keys, clicks and pen strokes, and the triggers Max touches.</summary>
static class InLevel
{
	/// <summary>Loads the level directly, as the editor plays it: no start-up, so no transition.</summary>
	public static GameHandler Start()
	{
		Scenes.Register();
		Application.LoadLevel(2);
		return Begin(0.3f);
	}

	/// <summary>Loads the level, adds what the test's level holds besides, and starts it as Start does.</summary>
	public static GameHandler StartWith(System.Action build)
	{
		Scenes.Register();
		Application.LoadLevel(2);
		build();
		return Begin(0.3f);
	}

	/// <summary>From the start-up scene through the load screen and the transition, as the menu
	/// loads a level; the caller registers the scenes. The player waits the given seconds on the
	/// white screen before pressing Pause.</summary>
	public static GameHandler StartFromStartUp(float wait)
	{
		Application.LoadLevel(0);
		Engine.Step();
		LoadHandler.instance.levelToLoad = 2;
		LoadHandler.GotoLoadScreen();
		Engine.Run(1.2f, 0.02f);
		return Begin(wait);
	}

	static GameHandler Begin(float wait)
	{
		Engine.Run(wait, 0.02f);
		Press("Pause");
		Engine.Run(0.2f, 0.02f);
		return GameHandler.instance;
	}

	public static void Press(string button)
	{
		Input.SetButton(button, true);
		Engine.Step();
		Input.SetButton(button, false);
		Engine.Step();
	}

	public static void Key(KeyCode key)
	{
		Input.SetKey(key, true);
		Engine.Step();
		Input.SetKey(key, false);
		Engine.Step();
	}

	/// <summary>The mouse moves over the object and clicks.</summary>
	public static void Click(Component c)
	{
		c.SendMessage("OnMouseOver");
		Input.SetMouseButton(0, true);
		Engine.Step();
		Input.SetMouseButton(0, false);
		Engine.Step();
	}

	/// <summary>Holds the mouse button from the screen point and moves right 20 pixels (about 6
	/// units of ink) a frame, then lets go; gives the newest stroke.</summary>
	public static Drawing Stroke(float x, float y, int moves)
	{
		return Stroke(x, y, 20, 0, moves);
	}

	public static Drawing Stroke(float x, float y, float dx, float dy, int moves)
	{
		Input.mousePosition = new Vector3(x, y, 0);
		Input.SetMouseButton(0, true);
		Engine.Step();
		for (int i = 1; i <= moves; i++)
		{
			Input.mousePosition = new Vector3(x + dx * i, y + dy * i, 0);
			Engine.Step();
		}
		Input.SetMouseButton(0, false);
		Engine.Step();
		return Drawing.lastDrawn;
	}

	/// <summary>Max enters the named trigger.</summary>
	public static void Touch(string name)
	{
		GameObject.Find(name).SendMessage("OnTriggerEnter", GameHandler.instance.max.collider);
	}

	/// <summary>The physics carries Max along the ground to x, up to 10 units a frame.</summary>
	public static void Walk(float x)
	{
		Transform max = GameHandler.instance.max.transform;
		while (Mathf.Abs(max.position.x - x) > 0.01f)
		{
			max.position = new Vector3(max.position.x + Mathf.Clamp(x - max.position.x, -10, 10), 5, 0);
			Engine.Step();
		}
	}
}

public class LevelTests : Host
{
	[Fact]
	public void TheLevelsObjectsAreJoinedAndPlayBeginsAfterThePlayerStartsTheFade()
	{
		Scenes.Register();
		Application.LoadLevel(2);
		Run(0.5f);
		GameHandler gh = GameHandler.instance;
		Assert.Same(Object.FindObjectOfType(typeof(Max)), gh.maxScript);
		Assert.Same(gh.maxScript.gameObject, gh.max);
		Assert.Same(gh.max.GetComponent(typeof(MaxSounds)), gh.maxSounds);
		Assert.Same(Object.FindObjectOfType(typeof(Pen)), gh.penScript);
		Assert.Same(gh.GetComponent(typeof(Score)), gh.score);
		Assert.Same(gh.transform.parent.GetComponent(typeof(CameraScroller)), gh.camScroller);
		Assert.Same(Object.FindObjectOfType(typeof(ActivityArea)), gh.activityArea);
		Assert.Same(Object.FindObjectOfType(typeof(CopyScreen)), gh.startFade);
		Assert.Same(GameObject.Find("EndZone"), gh.endZone);
		Assert.NotNull(gh.elf);
		Assert.NotNull(gh.audioListener);
		Assert.NotNull(gh.inGameMenuScript);
		Assert.NotNull(InputHandler.Instance);
		Assert.Same(Object.FindObjectOfType(typeof(MessageHandler)), MessageHandler.instance);
		Assert.Equal(2, gh.score.maxScore);
		Assert.Equal(1, gh.score.maxSecrets);

		// The white screen waits for the player: time stands, controls are locked, Max stays put.
		Input.SetAxis("Horizontal", 1);
		Run(0.2f);
		Assert.Equal(0, Time.timeScale);
		Assert.True(gh.lockControls);
		Assert.True(Hints.instance.showPauseHint);
		Assert.True(gh.startFade.renderer.enabled);
		Assert.NotEqual(MaxStates.SubStates.ON_GROUND_RUN, gh.maxScript.state.subState);

		InLevel.Press("Pause");
		Run(0.2f);
		Assert.Equal(1, Time.timeScale);
		Assert.False(gh.lockControls);
		Assert.False(gh.freezeMode);
		Assert.False(gh.startFade.renderer.enabled);
		Assert.False(Hints.instance.showPauseHint);
		Assert.True(gh.penScript.renderer.enabled);
		Assert.Equal(MaxStates.SubStates.ON_GROUND_RUN, gh.maxScript.state.subState);
		NoErrors();
	}

	[Fact]
	public void SuperMaxSpeedModeAndFullMarkerApplyWhenSet()
	{
		SettingsHandler.superMax = SettingsHandler.speedMode = SettingsHandler.fullMarker = true;
		GameHandler gh = InLevel.Start();
		Run(1);
		Assert.True(gh.maxScript.isSuperMax);
		Assert.Single(Object.FindObjectsOfType(typeof(Max)));
		Assert.Same(gh.max.GetComponent(typeof(MaxSounds)), gh.maxSounds);
		Assert.Same(gh.maxScript.superShirt, GameObject.Find("max head").renderer.sharedMaterials[0]);
		Assert.Equal(1.65f, Time.timeScale);
		Assert.Empty(Object.FindObjectsOfType(typeof(InkPowerUp)));
		Assert.Equal(0, gh.penScript.inkUsed, 2);
		Input.SetAxis("Horizontal", 1);
		Run(0.2f);
		Assert.Equal(MaxStates.SubStates.ON_GROUND_RUN, gh.maxScript.state.subState);
		NoErrors();
	}

	[Fact]
	public void AStrokeOfOneRepeatedPointReducesToItsEnds()
	{
		System.Collections.Generic.List<Vector3> same = new System.Collections.Generic.List<Vector3>(new Vector3[] { Vector3.up, Vector3.up, Vector3.up });
		Assert.Equal(new Vector3[] { Vector3.up, Vector3.up }, Utility.DouglasPeuckerReduction(same, 0.5).ToArray());
	}

	[Fact]
	public void ALevelLoadedWithoutTheLoadScreenStartsThroughTheTransition()
	{
		MenuContent mc = Menu.Open("0");
		LoadHandler.instance.levelToLoad = 2; // as StartLevel loads the final water fight
		Transition.instance.TransOut("LoadWithoutLoadScreen", mc.gameObject);
		Run(1.2f);
		Assert.Equal(2, Application.loadedLevel);
		InLevel.Press("Pause");
		Run(0.2f);
		Assert.True(GameHandler.instance.inGame);
		Assert.True(InputHandler.isLoaded);
		Assert.NotNull(MessageHandler.instance);
		NoErrors();
	}

	[Fact]
	public void PauseStopsTimeAndTheMenuResumesRetriesOrGoesToTheMenu()
	{
		Scenes.Register();
		GameHandler gh = InLevel.StartFromStartUp(0.3f);
		Assert.True(gh.inGame); // the load screen is gone and the transition has opened on the level
		Assert.Empty(Object.FindObjectsOfType(typeof(LoadScreen)));
		GameObject frozenMax = gh.max.transform.Find("FrozenMax").gameObject;
		InLevel.Press("Pause");
		Assert.Equal(0, Time.timeScale);
		Assert.True(frozenMax.renderer.enabled);
		InLevel.Press("Pause");
		Assert.Equal(1, Time.timeScale);
		Assert.False(frozenMax.renderer.enabled);

		IngameMenu menu = gh.inGameMenuScript;
		InLevel.Key(KeyCode.Escape);
		Run(1.5f);
		Assert.Equal(0, Time.timeScale);
		Assert.False(gh.inGame);
		Assert.Equal(Consts.paused[0], menu.title.changeText.text);
		Assert.Equal(Consts.resume[0], menu.resumeBtn.changeText.text);
		Assert.Equal(Consts.retry[0], menu.retryBtn.changeText.text);
		Assert.Equal(Consts.menu[0], menu.menuBtn.changeText.text);
		Assert.True(menu.menuBtn.gameObject.active);

		InLevel.Click(menu.resumeBtn);
		Assert.Equal(1, Time.timeScale);
		Assert.True(gh.inGame);
		Assert.False(menu.resumeBtn.gameObject.active);

		InLevel.Key(KeyCode.Escape);
		Run(1.5f);
		InLevel.Click(menu.retryBtn);
		Run(1.2f);
		Assert.Equal(2, Application.loadedLevel);
		Assert.NotSame(gh, GameHandler.instance);

		InLevel.Press("Pause");
		Run(0.2f);
		InLevel.Key(KeyCode.Escape);
		Run(1.5f);
		InLevel.Click(GameHandler.instance.inGameMenuScript.menuBtn);
		Run(1);
		Assert.Equal(1, Application.loadedLevel);
		Assert.Equal(1, Time.timeScale);
		NoErrors();
	}

	[Fact]
	public void TheCameraFollowsMaxInsideTheLevelBoundsAndTriggersChangeTargetZoomAndBounds()
	{
		GameHandler gh = InLevel.Start();
		CameraScroller scroller = gh.camScroller;
		Camera cam = gh.cam;
		// At the start the left bound (x -100) holds the view back from Max.
		Assert.Equal(-100, cam.ViewportToWorldPoint(new Vector3(0, 0, 200)).x, 1);
		Assert.True(scroller.transform.position.x > gh.max.transform.position.x + 20);
		InLevel.Walk(300);
		Run(2);
		Assert.Equal(300, scroller.transform.position.x, 0);

		InLevel.Walk(400);
		InLevel.Touch("CameraChange");
		Run(2);
		Assert.Equal("Lookout", scroller.target.name);
		Assert.Equal(450, scroller.transform.position.x, 0);
		Assert.Equal(-300, cam.transform.localPosition.z, 0);
		GameObject.Find("CameraChange").SendMessage("OnTriggerExit", gh.max.collider);
		Assert.Same(gh.max.transform, scroller.target);
		CameraTargetAttributes own = scroller.GetTargetAttributes();

		// A timed switch, back by itself or on to the other target (none: Max), ends on Max with his own attributes.
		CameraChangeTrigger lookout = (CameraChangeTrigger)GameObject.Find("CameraChange").GetComponent(typeof(CameraChangeTrigger));
		lookout.temporaryTargetSwitch = true;
		lookout.switchDuration = 50;
		foreach (bool toOther in new bool[] { false, true })
		{
			lookout.switchToOtherAfterTimer = toOther;
			InLevel.Touch("CameraChange");
			Run(0.5f);
			Assert.Equal("Lookout", scroller.target.name);
			Run(3);
			Assert.Same(gh.max.transform, scroller.target);
			Assert.Same(own, scroller.GetTargetAttributes());
		}
		InLevel.Touch("CameraChange");
		lookout.ReturnToPrevious(); // sent back before the time is up: to Max as well
		Assert.Same(gh.max.transform, scroller.target);

		InLevel.Walk(500);
		InLevel.Touch("CameraBounds");
		Rect bounds = new Rect(300, -40, 500, 250);
		Assert.Equal(bounds, scroller.levelBounds);
		Assert.Equal(bounds, LevelAttributes.GetInstance().GetCameraBounds());
		InLevel.Walk(310);
		Run(3);
		// Max is near the new left bound: the view is held at it (the zoom is still easing back).
		Assert.InRange(cam.ViewportToWorldPoint(new Vector3(0, 0, -cam.transform.position.z)).x, 299.9f, 305);
		NoErrors();
	}

	[Fact]
	public void AFollowerKeepsToItsTargetAtItsOffsetsAndStaysAtItsOwnDepth()
	{
		GameHandler gh = InLevel.Start();
		FollowTarget2D follower = Add<FollowTarget2D>("Follower", null);
		follower.target = gh.max.transform;
		follower.yOffset = 2;
		follower.zOffset = 5;
		InLevel.Walk(100);
		Run(1);
		Assert.Equal(new Vector3(100, 7, 0), follower.transform.position);
		NoErrors();
	}
}
