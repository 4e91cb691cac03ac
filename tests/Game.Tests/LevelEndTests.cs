using UnityEngine;
using Xunit;

public class LevelEndTests : Host
{
	/// <summary>The build list with a second level after the first, so that continue has one to load.</summary>
	static void RegisterTwoLevels()
	{
		Engine.AddScene("StartUp", Scenes.StartUp);
		Engine.AddScene("MainMenu", Scenes.MainMenu);
		Engine.AddScene("Level1", Scenes.Level);
		Engine.AddScene("Level2", delegate { });
		Engine.AddScene(LoadScreen.SCENE, Scenes.LoadScreenScene);
	}

	/// <summary>Max takes a pickup and the secret, reaches the end zone and the screen counts up.</summary>
	static EndLevelFeedback FinishLevel()
	{
		InLevel.Touch("Pickup1");
		InLevel.Touch("Secret1");
		Engine.Run(1, 0.02f);
		InLevel.Touch("EndZone");
		Engine.Run(8, 0.02f);
		return GameHandler.instance.elf;
	}

	[Fact]
	public void TheEndShowsTheCountedScoresSavesThemAndPopsUpWhatTheyUnlockedBeforeContinuing()
	{
		RegisterTwoLevels();
		PlayerPrefs.SetString("slot1_level1", "0,100,0,"); // finished before in 100 s
		PlayerPrefs.SetString("slot1_level2", "149,300,0,"); // one pickup short of the playground
		InLevel.StartFromStartUp(0.3f);
		SaveHandler.instance.activeSlot = 1;
		EndLevelFeedback elf = FinishLevel();
		Assert.True(GameHandler.instance.max == null); // Max has jumped into the end zone
		int time = (int)elf.totalTime;
		Assert.InRange(time, 1, 5);
		Assert.Equal(Tools.ConvertSecsToTime(time), elf.timeScore.text);
		Assert.Equal("1/2", elf.pickupsScore.text);
		Assert.Equal("1/1", elf.secretsScore.text);
		Assert.True(elf.showMedal); // a speed run
		Assert.True(elf.newBestTime);
		Assert.Equal(new object[] { "NewBestTime", "PlaygroundUnlocked" }, elf.popups.ToArray());
		Assert.Equal("1," + time + ",1,1", PlayerPrefs.GetString("slot1_level1"));
		Assert.True(elf.nxtLvlBtn.gameObject.active);
		Assert.False(elf.tryAgainBtn.gameObject.active); // until the popups are seen

		InLevel.Click(elf.nxtLvlBtn);
		Assert.Equal(Consts.newBestTime[0], elf.stage2text.changeText.text);
		InLevel.Click(elf.nxtLvlBtn);
		Assert.Equal(Tools.MakeMultiline(Consts.congratulationsPlaygroundUnlocked[0], 45), elf.stage2text.changeText.text);
		Assert.True(elf.tryAgainBtn.gameObject.active);
		InLevel.Click(elf.nxtLvlBtn);
		Run(1.5f);
		Assert.Equal("Level2", Application.loadedLevelName);
		NoErrors();
	}

	[Fact]
	public void WhileCheatingNothingIsSavedTheWaitBeforeTheStartIsNotTimedAndRetryPlaysTheLevelAgain()
	{
		Scenes.Register();
		SettingsHandler.HandleCheatCodeEntered(); // the unlock-all code in the menu
		GameHandler gh = InLevel.StartFromStartUp(5);
		SaveHandler.instance.activeSlot = 1;
		EndLevelFeedback elf = FinishLevel();
		Assert.InRange(elf.totalTime, 1, 3);
		Assert.Equal(new object[] { "Cheater" }, elf.popups.ToArray());
		Assert.False(elf.showMedal);
		Assert.Equal("", PlayerPrefs.GetString("slot1_level1"));
		InLevel.Click(elf.nxtLvlBtn);
		Assert.Equal(Consts.achievementsNotSavedWhileCheating[0], elf.stage2text.changeText.text);
		InLevel.Click(elf.tryAgainBtn);
		Run(1.5f);
		Assert.Equal(2, Application.loadedLevel);
		Assert.NotSame(gh, GameHandler.instance);
		NoErrors();
	}
}
