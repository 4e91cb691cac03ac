/*
 * Starts the game from level 0 through the registered scenes, then loads the outro, intros and
 * credits. Run advances the time, and InLevel presses inputs or keys. The tests check which level
 * is loaded afterwards, which sounds AudioSource.played recorded, and whether codes shown by the
 * outro pass MusicCodeGenerator.CheckCode. Level index 1 is where every skip or ending is expected
 * to land.
 */
using System;
using UnityEngine;
using Xunit;

public class CinematicTests : Host
{
	// The game as started: the start-up scene makes LoadHandler and the transition.
	static void StartGame()
	{
		Scenes.Register();
		Application.LoadLevel(0);
		// This runs the start-up level briefly before each test loads its own level.
		Run(0.1f);
	}

	static string ShownCode(OutroHandler outro)
	{
		string[] words = outro.movieUnlockText.text.Split(new char[] { ' ', '\n' }, StringSplitOptions.RemoveEmptyEntries);
		// If "code:" is missing, IndexOf gives -1 and the first word is returned, which should
		// then fail CheckCode.
		return words[Array.IndexOf(words, "code:") + 1];
	}

	[Fact]
	public void OutroShowsCreditsThenACodeThenTheMenuAndTheIntroLeadsToTheFirstLevel()
	{
		StartGame();
		Application.LoadLevel("OutroPc_TGC");
		OutroHandler outro = (OutroHandler)UnityEngine.Object.FindObjectOfType(typeof(OutroHandler));
		Run(9);
		Assert.False(outro.creditsStarted);
		Run(2);
		// The credits begin between 9 s and 11 s after the outro loads, together with the laugh
		// sound.
		Assert.True(outro.creditsStarted && outro.credits.active);
		Assert.Contains(AudioSource.played, s => s.clip.name == "monsterLaugh");
		InLevel.Press("Push/Pull");
		// Pressing during the credits shows a code at once.
		Assert.True(MusicCodeGenerator.CheckCode(ShownCode(outro)));
		Run(4.1f);
		InLevel.Press("Push/Pull");
		Run(1);
		// A second press after 4.1 s leaves for level 1.
		Assert.Equal(1, Application.loadedLevel);

		Application.LoadLevel(Application.levelCount - 2);
		// Index levelCount - 2 is the level named Intro; after 31 s it has moved on to level 2.
		Assert.Equal("Intro", Application.loadedLevelName);
		Run(31);
		Assert.Equal(2, Application.loadedLevel);
		NoErrors();
	}

	[Fact]
	public void MusicCodeGeneratorAcceptsItsCodesAndRefusesChangedOnes()
	{
		for (int n = 0; n < 50; n++)
		{
			string code = MusicCodeGenerator.CreateCode();
			// A code is still accepted in lower case with spaces around it.
			Assert.True(MusicCodeGenerator.CheckCode(" " + code.ToLower() + " "));
			for (int i = 0; i < code.Length; i++)
			{
				// The substitute is B wherever the character is A and A otherwise, so it always
				// differs.
				char other = code[i] == 'A' ? 'B' : 'A';
				Assert.False(MusicCodeGenerator.CheckCode(code.Substring(0, i) + other + code.Substring(i + 1)));
				// Two neighbouring characters are swapped for i from 0 to 5, so each code must be
				// at least seven characters long.
				if (i < 6 && code[i] != code[i + 1])
					Assert.False(MusicCodeGenerator.CheckCode(code.Substring(0, i) + code[i + 1] + code[i] + code.Substring(i + 2)));
			}
			Assert.False(MusicCodeGenerator.CheckCode(code.Substring(1)));
			Assert.False(MusicCodeGenerator.CheckCode(code.Substring(0, 7) + "0"));
		}
		Assert.False(MusicCodeGenerator.CheckCode(null));
	}

	// The movie intro is skipped with Pause, AnimationTimer's with Push/Pull; opened from the extras,
	// either goes back to the menu through the load screen.
	[Theory]
	[InlineData("Intro", "Pause")]
	[InlineData("AnimatedIntro", "Push/Pull")]
	public void IntroSkippedFromTheExtrasGoesBackToTheMenu(string intro, string skip)
	{
		StartGame();
		LoadHandler.instance.introLoadedFromExtras = true;
		Engine.AddScene("AnimatedIntro", Scenes.AnimatedIntro);
		Application.LoadLevel(intro);
		Run(2);
		InLevel.Press(skip);
		Assert.Equal("LoadScreen", Application.loadedLevelName);
		Run(0.1f);
		Assert.Equal(1, Application.loadedLevel);
		NoErrors();
	}

	[Fact]
	public void AnimatedIntroWaitsItsDelayCuesItsSoundsAndLeavesOnceTheMusicHasFaded()
	{
		StartGame();
		Engine.AddScene("AnimatedIntro", Scenes.AnimatedIntro);
		// Clearing the list leaves only this intro's sounds for the order check below.
		AudioSource.played.Clear();
		Application.LoadLevel("AnimatedIntro");
		AnimationTimer timer = (AnimationTimer)UnityEngine.Object.FindObjectOfType(typeof(AnimationTimer));
		Run(4.9f);
		// At 4.9 s the animation has not yet started.
		Assert.InRange(timer.animation["Take 001"].time, 0, 0.05f);
		Run(10);
		// Ten seconds later it is 9.5 s to 10 s in, so it plays at about real time.
		Assert.InRange(timer.animation["Take 001"].time, 9.5f, 10);
		Assert.Contains(AudioSource.played, s => s.clip == timer.letterDrop);
		Run(20);
		Assert.Equal(new string[] { "letterDrop", "maxIdea", "maxDrawing1", "monsterAlive", "maxDrawing2" },
			AudioSource.played.ConvertAll(s => s.clip.name).ToArray());
		Assert.Equal("AnimatedIntro", Application.loadedLevelName);
		Run(2.5f);
		// The intro moves to level 2 only after the sounds have finished and a further 2.5 s has
		// passed.
		Assert.Equal(2, Application.loadedLevel);
		NoErrors();
	}

	[Fact]
	public void OutroCreditsScrolledToTheEndShowTheCodeWhichStaysForFourSeconds()
	{
		StartGame();
		Application.LoadLevel("OutroPc_TGC");
		OutroHandler outro = (OutroHandler)UnityEngine.Object.FindObjectOfType(typeof(OutroHandler));
		Run(175);
		// At 175 s no code is shown yet; by 177 s it is.
		Assert.Equal("", outro.movieUnlockText.text);
		Run(2);
		Assert.True(MusicCodeGenerator.CheckCode(ShownCode(outro)));
		InLevel.Press("Push/Pull");
		Run(1);
		// A press just after the code appears does not leave, because the code stays up for about
		// four seconds.
		Assert.Equal("OutroPc_TGC", Application.loadedLevelName);
		Run(3);
		InLevel.Press("Push/Pull");
		Run(1);
		Assert.Equal(1, Application.loadedLevel);
		NoErrors();
	}

	[Theory]
	[InlineData(false)]
	[InlineData(true)]
	public void CreditsFromTheMenuGoBackToItAtTheEndOrOnEscape(bool escape)
	{
		StartGame();
		Application.LoadLevel("credits");
		Run(120);
		Assert.Equal("credits", Application.loadedLevelName);
		if (escape)
			InLevel.Key(KeyCode.Escape);
		else
			Run(3);
		// The return to level 1 has happened within 1 s, either after Escape or after 3 s more of
		// credits.
		Run(1);
		Assert.Equal(1, Application.loadedLevel);
		NoErrors();
	}
}
