/*
 * Runs the end-of-level score screen, which counts up the time, pickups and secrets and then
 * offers the retry, next-level and menu buttons. Init caches labels, sounds and the Score
 * component, then hides the object until ShowScores reveals it. On the first shown frame Update
 * calls SetScores, which works out the level time, saves progress and queues popup method names.
 * After a short wait it starts a ScoreCount chain that reschedules itself and steps through
 * countUpStep 0 to 4. A press on next-level then shows each queued popup through SendMessage
 * before it leaves the level.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class EndLevelFeedback : MonoBehaviour
{

	/// <summary>
	/// Must run before ShowScores and before the count-up starts, because it fills in scoreObj, the
	/// ChangeText labels, the sound holders and (on the isJAP path) japTextureHolder. It also
	/// registers this instance as GameHandler.instance.elf and ends by hiding the object.
	/// </summary>
	public virtual void  Init()
	{
        // On the isJAP path the text title and stage2 label are replaced by textured quads made
        // from the holder's prefab; otherwise the title keeps its ChangeText and gets localized
        // text.
        if (SettingsHandler.instance != null && SettingsHandler.instance.isJAP)
        {
            japTextureHolder = MessageHandler.instance.japHolder;

            // The text renderer, the ChangeText and the children are removed so that only the
            // image added below stays visible.
            Destroy(title.GetComponent(typeof(MeshRenderer)));
            Destroy(title.GetComponent(typeof(ChangeText)));
            // Unity's Destroy is deferred to the end of the frame, so the child count does not
            // shrink while this loop runs and every child is reached.
            for (int i = 0; i < title.transform.GetChildCount(); i++)
            {
                Destroy(title.transform.GetChild(i).gameObject);
            }

            // Parenting under the title makes the scale and position below relative to it, so the
            // image follows the title's placement.
            GameObject titleImage = (GameObject)Object.Instantiate(MessageHandler.instance.japHolder.prefab, title.transform.position, Quaternion.AngleAxis(180, Vector3.up));
            titleImage.transform.parent = title.transform;
            titleImage.transform.localScale = new Vector3(6f, 1.5f, 1f);
            titleImage.transform.localPosition = new Vector3(0, -5, 0);
            MeshRenderer mr = (MeshRenderer)titleImage.GetComponentInChildren(typeof(MeshRenderer));
            mr.gameObject.transform.localRotation = Quaternion.AngleAxis(0f, Vector3.right);
            mr.gameObject.transform.localRotation = Quaternion.AngleAxis(180, Vector3.up);
            // Only the title gets its texture here; the stage2 image receives its texture later
            // from whichever popup method runs.
            mr.material.SetTexture("_MainTex", japTextureHolder.elf_title_Tex);

            Destroy(stage2text.GetComponent(typeof(MeshRenderer)));
            Destroy(stage2text.GetComponent(typeof(ChangeText)));
            for (int i = 0; i < stage2text.transform.GetChildCount(); i++)
            {
                Destroy(stage2text.transform.GetChild(i).gameObject);
            }

            GameObject stage2Image = (GameObject)Object.Instantiate(MessageHandler.instance.japHolder.prefab, stage2text.transform.position, Quaternion.AngleAxis(180, Vector3.up));
            stage2Image.transform.parent = stage2text.transform;
            stage2Image.transform.localScale = new Vector3(5f, 5f, 1f);
            stage2Image.transform.localPosition = new Vector3(0, -10, 0);
            mr = (MeshRenderer)stage2Image.GetComponentInChildren(typeof(MeshRenderer));
            mr.gameObject.transform.localRotation = Quaternion.AngleAxis(0f, Vector3.right);
            mr.gameObject.transform.localRotation = Quaternion.AngleAxis(180, Vector3.up);
        }
        else
        {
            // Text comes from Consts.levelComplete, indexed by the current language.
            title.text = Consts.levelComplete[SettingsHandler.GET_LANGUAGE()];
        }
		// Count ticks and the achievement chime each get their own child AudioSource, so they
		// never replace the clip on this object's own audio, which PlaySound and
		// EndLevelMusicDelay use.
		countSoundHolder = new GameObject("countSoundHolder");
		countSoundHolder.transform.parent = gameObject.transform;
		countSoundHolder.AddComponent("AudioSource");
		countSoundHolder.audio.clip = countSound;
		// playOnAwake is off so the sounds stay silent when ShowScores activates the hierarchy.
		countSoundHolder.audio.playOnAwake = false;
		
		achievementSoundHolder = new GameObject("achievementSoundHolder");
		achievementSoundHolder.transform.parent = gameObject.transform;
		achievementSoundHolder.AddComponent("AudioSource");
		achievementSoundHolder.audio.clip = achievementSound;
		achievementSoundHolder.audio.playOnAwake = false;
		
		// realtimeSinceStartup keeps running while the game is paused, so SetScores subtracts
		// GameHandler's timeNotInLevel from it.
		startTime = Time.realtimeSinceStartup;
		GameHandler.instance.elf = this;
		scoreObj = (Score)GameHandler.instance.cam.gameObject.GetComponent(typeof(Score));
		maxScore = (int)scoreObj.maxScore;
		maxSecret = (int)scoreObj.maxSecrets;
		feedbackBox = transform.FindChild("EndLevelFeedback");
		// GameObject.Find only returns active objects, so these labels must still be active here,
		// before the hide at the end of Init.
		pickupsScore = (ChangeText)GameObject.Find("PickupsScore").GetComponent(typeof(ChangeText));
		pickupsScore.text = "0/" + maxScore;
		secretsScore = (ChangeText)GameObject.Find("SecretsScore").GetComponent(typeof(ChangeText));
		secretsScore.text = "0/" + maxSecret;
		timeScore = (ChangeText)GameObject.Find("TimeScore").GetComponent(typeof(ChangeText));
		speedRunTimeChangeText = (ChangeText)GameObject.Find("SpeedRunTime").GetComponent(typeof(ChangeText));
		// Levels above 1 take their target from Consts.fastTimeOnLevels[loadedLevel - 2], so level
		// 3 reads index 1. Levels 0 and 1 keep the default of 120.
		if (Application.loadedLevel > 1)
		{
			speedRunTime = Consts.fastTimeOnLevels[Application.loadedLevel - 2];
		}
		speedRunTimeChangeText.text = Tools.ConvertSecsToTime(speedRunTime);
		Tools.DeActivateObjectAndChildren(gameObject);
	}

	/// <summary>
	/// Deactivates all three buttons, then activates the one that matches and stores it in
	/// activeBtn, which Update reads on a click. An argument that matches none leaves all three off
	/// and keeps the old activeBtn.
	/// </summary>
	public void  ActivateButton(EndscreenButton _btn)
	{
		tryAgainBtn.DeActivate();
		nxtLvlBtn.DeActivate();
		menuBtn.DeActivate();
		if (_btn == this.tryAgainBtn)
		{
			tryAgainBtn.Activate();
			activeBtn = tryAgainBtn;
		}
		if (_btn == this.menuBtn)
		{
			menuBtn.Activate();
			activeBtn = menuBtn;
		}
		if (_btn == this.nxtLvlBtn)
		{
			nxtLvlBtn.Activate();
			activeBtn = nxtLvlBtn;
		}
	}

	/// <summary>
	/// Works out the final whole-second time. For example, 95.4 s elapsed rounds to 95; subtracting
	/// a timeNotInLevel of 10.3 gives 84.7, and Ceil turns that into 85.
	/// </summary>
	public virtual void  SetScores()
	{
		totalTime = Mathf.Round(Time.realtimeSinceStartup - startTime);
		totalTime -= GameHandler.instance.timeNotInLevel;
		totalTime = Mathf.Ceil(totalTime);
		score = (int)scoreObj.score;
		maxScore = (int)scoreObj.maxScore;
		secrets_Score = (int)scoreObj.secrets;
		// Set before the cheat return so that Update calls this only once, even on the cheating
		// path.
		scoresSet = true;

        // When cheating, only the Cheater popup is queued. Nothing is saved and the medal block is
        // skipped, so showMedal stays false.
        if (SettingsHandler.Cheating())
        {
            popups.Add("Cheater");
            return;
        }

        if (SaveHandler.instance != null)
        {
			// Uses the same level index as SaveGame below. A new best needs a non-zero stored
			// bestTime that is beaten, plus a time under speedRunTime. For example, with a best of
			// 100 and a target of 90, a time of 85 counts and a time of 95 does not.
			LevelData data = SaveHandler.instance.GetLevelData(Application.loadedLevel - 1);
			if (data != null && data.bestTime != 0 && data.bestTime > totalTime && totalTime < speedRunTime)
            {
				newBestTime = true;
                popups.Add("NewBestTime");
                print("NewBestTime");
            }
        }

        // A time under the target hides the small medal and destroys the target label, and
        // showMedal lets step 0 of ScoreCount play the big medal tween.
        if (totalTime < speedRunTime)
		{
            smallMedal.renderer.enabled = false;
            Destroy(speedRunTimeChangeText.gameObject);
            showMedal = true;
	}

        
		if (SaveHandler.instance != null)
        {
            if (!SettingsHandler.Cheating())
            {
                int[] secrets = new int[scoreObj.secretsNameArr.Count];
                scoreObj.secretsNameArr.CopyTo(secrets);
                // Unlock state is checked once before saving and once after it. Each flag that
                // goes from false to true queues its popup, and the order of these ifs sets the
                // order in which the popups show.
                UnlockChecker uc1 = new UnlockChecker();
                uc1.Check(SaveHandler.instance);
                SaveHandler.instance.SaveGame(Application.loadedLevel - 1, (int)totalTime, score, secrets);

                UnlockChecker uc2 = new UnlockChecker();
                uc2.Check(SaveHandler.instance);

                if (!uc1.playgroundUnlocked && uc2.playgroundUnlocked)
                {
                    print("PlaygroundUnlocked");
                    popups.Add("PlaygroundUnlocked");
                }
                if (!uc1.fullMarkerUnlocked && uc2.fullMarkerUnlocked)
                {
                    print("FullMarkerUnlocked");
                    popups.Add("FullMarkerUnlocked");
                }
                if (!uc1.supermaxUnlocked && uc2.supermaxUnlocked)
                {
                    print("SuperMaxUnlocked");
                    popups.Add("SuperMaxUnlocked");
                }
                if (!uc1.speedModeUnlocked && uc2.speedModeUnlocked)
                {
                    print("SpeedModeUnlocked");
                    popups.Add("SpeedModeUnlocked");
                }
                // The pirate and robot unlocks both queue NewWorldUnlocked, so that name can be in
                // the queue twice.
                if (!uc1.pirateWorldUnlocked && uc2.pirateWorldUnlocked)
                {
                    print("NewWorldUnlocked");
                    popups.Add("NewWorldUnlocked");
                }
                if (!uc1.robotWorldUnlocked && uc2.robotWorldUnlocked)
                {
                    print("NewWorldUnlocked");
                    popups.Add("NewWorldUnlocked");
                }
            }
        }
	}

	/// <summary>
	/// Plays whatever clip this object's own AudioSource holds, when there is one.
	/// </summary>
	public void  PlaySound()
	{
		if (audio != null)
		{
			audio.Play();
		}
	}

	public virtual void  ShowOutro()
	{

		Application.LoadLevel("OutroPc_TGC");
	}
	
	/// <summary>
	/// Setting show lets Update start its work. The popup area (stage2) is hidden again after the
	/// whole hierarchy is activated, and the three buttons are labeled and then hidden until
	/// ShowButtons brings them back.
	/// </summary>
	public virtual void  ShowScores()
	{
		show = true;
		Tools.ActivateObjectAndChildren(gameObject);
		stage2.SetActiveRecursively(false);

        if (!SettingsHandler.instance.isJAP)
        {
            tryAgainBtn.changeText.text = Consts.retry[SettingsHandler.GET_LANGUAGE()];
            nxtLvlBtn.changeText.text = Consts.continueTxt[SettingsHandler.GET_LANGUAGE()];
            menuBtn.changeText.text = Consts.menu[SettingsHandler.GET_LANGUAGE()];
        }
        else
        {
            // These textures come from japTextureHolder, which only Init's isJAP path fills in.
            MeshRenderer mr = (MeshRenderer)tryAgainBtn.GetComponentInChildren(typeof(MeshRenderer));
            mr.material.SetTexture("_MainTex", japTextureHolder.elf_retry_Tex);
            mr = (MeshRenderer)nxtLvlBtn.GetComponentInChildren(typeof(MeshRenderer));
            mr.material.SetTexture("_MainTex", japTextureHolder.elf_continue_Tex);
            mr = (MeshRenderer)menuBtn.GetComponentInChildren(typeof(MeshRenderer));
            mr.material.SetTexture("_MainTex", japTextureHolder.elf_menu_Tex);
        }

        tryAgainBtn.gameObject.SetActiveRecursively(false);
        nxtLvlBtn.gameObject.SetActiveRecursively(false);
        menuBtn.gameObject.SetActiveRecursively(false);
	}

	public virtual void  Update()
	{
		// Nothing happens on scene index 1.
		if (Application.loadedLevel == 1)
        {
			return;
        }
		if (show)
		{
			// btnsActive is set by ShowButtons, so clicks are ignored until the count-up finishes
			// or a popup is shown.
			if (btnsActive)
			{
				if (Input.GetMouseButtonUp(0) || Input.GetButtonUp("Pause"))
                {
					if (activeBtn == menuBtn)
                    {
						Tools.DeActivateObjectAndChildren(gameObject);
						GameHandler.instance.CleanLevel();
					}
					if (activeBtn == nxtLvlBtn)
                    {
                        // Each next-level press while popups are queued shows one of them instead
                        // of leaving the level. The first press destroys stage1 (when it is set)
                        // and calls the method whose name is at the head of the queue, for example
                        // "NewBestTime" calls NewBestTime(). Once the queue is empty, the next
                        // press moves on to the next level.
                        if (popups.Count != 0)
                        {
                            if (stage1 != null)
                            {
                                Destroy(stage1);
                            }
                            gameObject.SendMessage((string)popups[0]);
                            popups.RemoveAt(0);

                            // ShowButtons keeps retry and menu hidden while any popup is still
                            // queued, so the player has to go through them with next-level.
                            ShowButtons();
                            return;
                        }

						Tools.DeActivateObjectAndChildren(gameObject);
						GameHandler.instance.NextLevel();
					}
					if (activeBtn == tryAgainBtn)
					{
						Tools.DeActivateObjectAndChildren(gameObject);
						GameHandler.instance.RetryLevel();
					}
				}
			}
			if (!scoresSet)
			{
				SetScores();
			}

            // Before counting starts, waits until elapsedCountTime reaches countUpStep + 1
            // seconds, which is 1 s at step 0. This fires only once, because CountToggleDelay sets
            // counting, and counting is only cleared while the screen is hidden.
            if (!counting)
            {
                elapsedCountTime += Time.deltaTime;

                if (elapsedCountTime >= countUpStep + 1)
                {
                    elapsedCountTime = 0;
                    CountToggleDelay();
                }
            }

		}
		else
		{
			counting = false;
		}
	}

	public void  EndLevelMusicDelay()
	{
		audio.clip = endLevelMusic;
		audio.loop = true;
		audio.Play();
	}

	/// <summary>
	/// Sets counting so that Update's start timer stops, then runs one ScoreCount tick. ScoreCount
	/// also schedules this method 1 s after a step changes.
	/// </summary>
	public void  CountToggleDelay()
	{
		if (!counting)
		{
			counting = true;
		}
		ScoreCount();
	}

    private void OnDisable()
    {
        StopAllCoroutines();
    }

	/// <summary>
	/// Runs 2 s after an achievement chime. It clears the pause, resets the counter and moves to
	/// the next step. CancelInvoke drops the pending ScoreCount tick that kept running during the
	/// pause, so only one chain goes on from the direct call.
	/// </summary>
	public void  CountAchievementDelay()
	{
		showAchievement = false;
		tmpScoreCount = 0;
		countUpStep++;
		CancelInvoke("ScoreCount");
		ScoreCount();
	}

	/// <summary>
	/// Runs one tick of the count-up for the current step and then reschedules itself. When a step
	/// advances and this method calls itself and returns, only the innermost call schedules the
	/// next tick, so the next step starts without the 1 s gap.
	/// </summary>
	public virtual void  ScoreCount()
	{
		int oldCountUpStep = countUpStep;
		if (countUpStep == 0)
		{
            if (tmpScoreCount < totalTime)
            {
                if (totalTime > 60)   // Om klart banan går fortare/snabbare per sek
                {
                    // For a time over 60 s, each tick adds totalTime / 60 (integer). For example,
                    // 185 s adds 3 per tick, reaches 186 after 62 ticks, and overshoots the total.
                    // The else branch then writes the exact total.
                    tmpScoreCount += ((int)totalTime / 60);
                    totalSeconds += ((int)totalTime / 60);
                }
                else
                {
                    tmpScoreCount++;
                    totalSeconds++;
                }
                
                // Pitch rises with the count; at 300 the pitch is 1.5.
                countSoundHolder.audio.pitch = 1 + tmpScoreCount / 600f;
                if (countSoundHolder.audio != null)
                {
                    countSoundHolder.audio.Play();
                }

                timeScore.text = Tools.ConvertSecsToTime((int)totalSeconds);
            }  
            else
            {
                timeScore.text = Tools.ConvertSecsToTime((int)totalTime);
                // With the medal earned, the chime plays, showAchievement holds the step, and
                // CountAchievementDelay moves to step 1 two seconds later. While that pause lasts,
                // later ticks only rewrite the final time.
                if (totalTime < speedRunTime)
                {
                    if (!showAchievement)
                    {
                        if (showMedal)
                        {
                            achievementSoundHolder.audio.Play();
                            showAchievement = true;
                            Tools.Invoke("CountAchievementDelay", 2f, gameObject);
                            medal.StartTween();
                        }
                        else
                        {
                            print("1");
                            tmpScoreCount = 0;
                            countUpStep++;
                            ScoreCount();
                            return;
                        }
                    }
                }
                else
                {
                    print("2");
                    tmpScoreCount = 0;
                    countUpStep++;
                    ScoreCount();
                    return;
                }
            }
		}
		else if (countUpStep == 1)
		{
			if (!showAchievement)
			{
                // With no pickups, this step is skipped and secrets are counted straight away.
                if (score == 0)
                {
					
                    countUpStep = 2;
                    ScoreCount();
                    return;
                }
				countSoundHolder.audio.pitch = 1 + tmpScoreCount / scoreObj.maxScore;
				if (countSoundHolder.audio != null)
				{
					countSoundHolder.audio.Play();
				}
				// Counts up by one per tick until the score is reached. A full score then pauses
				// for an achievement chime; otherwise the count moves to the secrets step.
				if (tmpScoreCount < score)
				{
					tmpScoreCount++;
					pickupsScore.text = tmpScoreCount + "/" + (int)scoreObj.maxScore;
				}
				else
				{
					if (tmpScoreCount == (int)scoreObj.maxScore)
					{
						if (!showAchievement)
						{
							achievementSoundHolder.audio.Play();
							showAchievement = true;
							Tools.Invoke("CountAchievementDelay", 2f, gameObject);
                            print("you got all the pickups");
						}
					}
					else
					{
						tmpScoreCount = 0;
						countUpStep++;
						ScoreCount();
						return;
					}
				}
			}
		}
		else if (countUpStep == 2)//SecretScore
		{
			if (!showAchievement)
			{
                // With no secrets, the buttons show at once. The return skips rescheduling, so the
                // count-up chain ends here.
                if (secrets_Score == 0)
				{
					countUpStep = 3;
					ShowButtons();
					return;
				}
				countSoundHolder.audio.pitch = 1 + tmpScoreCount / scoreObj.maxSecrets;
				if (countSoundHolder.audio != null)
				{
					countSoundHolder.audio.Play();
				}
				if (tmpScoreCount < secrets_Score)
				{
					tmpScoreCount++;
					secretsScore.text = tmpScoreCount + "/" + scoreObj.maxSecrets;
				}
				else
				{
					// Collecting every secret gets a chime; CountAchievementDelay then moves to
					// step 3, where the buttons appear. A partial count moves to step 3 directly.
					if (tmpScoreCount == scoreObj.maxSecrets)
					{
						if (!showAchievement)
						{
							achievementSoundHolder.audio.Play();
							showAchievement = true;
							Tools.Invoke("CountAchievementDelay", 2f, gameObject);
						}
					}
					else
					{
						tmpScoreCount = 0;
						countUpStep++;
						ShowButtons();
					}
				}
			}
		}
		if (countUpStep <= 2)
		{
			// A click or a Push/Pull release jumps the current step to its final value. On the
			// next tick the count-up takes that step's completion branch.
			if (Input.GetMouseButtonUp(0) || Input.GetButtonUp("Push/Pull"))
            {
                if (countUpStep == 0)
				{
					timeScore.text = Tools.ConvertSecsToTime((int)totalTime);
					tmpScoreCount = (int)totalTime;
				}
				else if (countUpStep == 1)
				{
					pickupsScore.text = score + "/" + maxScore;
					tmpScoreCount = score;
				}
				else if (countUpStep == 2)
				{
					secretsScore.text = secrets_Score + "/" + maxSecret;
					tmpScoreCount = secrets_Score;
				}
			}
		}
		else if (countUpStep == 3)
		{
			ShowButtons();
			countUpStep = 4;
		}
		// An unchanged step ticks again after countDelayValue; a changed step waits 1 s through
		// CountToggleDelay.
		if (oldCountUpStep == countUpStep)
		{
			Invoke("ScoreCount", countDelayValue);
		}
		else
		{
			Tools.Invoke("CountToggleDelay", 1f, gameObject);
		}
	}

    private IEnumerator CountDelay()
    {
        yield return new WaitForSeconds(countDelayValue);
    }
	/// <summary>
	/// The next-level button always appears. Retry and menu only appear once the popup queue is
	/// empty.
	/// </summary>
	void  ShowButtons()
	{
        nxtLvlBtn.gameObject.SetActiveRecursively(true);
			nxtLvlBtn.FadeIn();
			nxtLvlBtn.Activate();
        btnsActive = true;

        if (popups.Count != 0)
        {
            return;
        }

        tryAgainBtn.gameObject.SetActiveRecursively(true);
            tryAgainBtn.FadeIn();
        menuBtn.gameObject.SetActiveRecursively(true);
			menuBtn.FadeIn();
		
	}

    /// <summary>
    /// Called by name through SendMessage from Update when "Cheater" is at the head of popups. Like
    /// the other popup methods below, it reveals stage2 and shows either a localized message or an
    /// isJAP texture.
    /// </summary>
    public void Cheater()
    {
        stage2.SetActiveRecursively(true);
        stage2text.FadeIn();
        if (!SettingsHandler.instance.isJAP)
        {
            stage2text.changeText.text = Consts.achievementsNotSavedWhileCheating[SettingsHandler.GET_LANGUAGE()];
        }
        else
        {
            MeshRenderer mr = (MeshRenderer)stage2text.GetComponentInChildren(typeof(MeshRenderer));
            mr.material.SetTexture("_MainTex", japTextureHolder.elf_cheater_Tex);
        }
    }

    public void NewBestTime()
    {
        stage2.SetActiveRecursively(true);
        stage2text.FadeIn();
        if (!SettingsHandler.instance.isJAP)
        {
            stage2text.changeText.text = Consts.newBestTime[SettingsHandler.GET_LANGUAGE()];
        }
        else
        {
            MeshRenderer mr = (MeshRenderer)stage2text.GetComponentInChildren(typeof(MeshRenderer));
            mr.material.SetTexture("_MainTex", japTextureHolder.elf_newBestTime_Tex);
        }
    }

    public void NewWorldUnlocked()
    {
        stage2.SetActiveRecursively(true);
        stage2text.FadeIn();
        if (!SettingsHandler.instance.isJAP)
        {
            stage2text.changeText.text = Consts.newWorldUnlocked[SettingsHandler.GET_LANGUAGE()];
        }
        else
        {
            MeshRenderer mr = (MeshRenderer)stage2text.GetComponentInChildren(typeof(MeshRenderer));
            mr.material.SetTexture("_MainTex", japTextureHolder.elf_newWorldUnlocked_Tex);
        }
    }

    public void SuperMaxUnlocked()
    {
        stage2.SetActiveRecursively(true);
        stage2text.FadeIn();
        if (!SettingsHandler.instance.isJAP)
        {
            // Longer unlock messages are wrapped by Tools.MakeMultiline with a width of 45.
            stage2text.changeText.text = Tools.MakeMultiline(Consts.congratulationsSuperMaxUnlocked[SettingsHandler.GET_LANGUAGE()], 45);
        }
        else
        {
            MeshRenderer mr = (MeshRenderer)stage2text.GetComponentInChildren(typeof(MeshRenderer));
            mr.material.SetTexture("_MainTex", japTextureHolder.elf_superMaxUnlocked_Tex);
        }
    }

    public void FullMarkerUnlocked()
    {
        stage2.SetActiveRecursively(true);
        stage2text.FadeIn();
        if (!SettingsHandler.instance.isJAP)
        {
            stage2text.changeText.text = Tools.MakeMultiline(Consts.congratulationsFullMarkerUnlocked[SettingsHandler.GET_LANGUAGE()], 45);
        }
        else
        {
            MeshRenderer mr = (MeshRenderer)stage2text.GetComponentInChildren(typeof(MeshRenderer));
            mr.material.SetTexture("_MainTex", japTextureHolder.elf_fullMarkerUnlocked_Tex);
        }
    }

    public void SpeedModeUnlocked()
    {
        stage2.SetActiveRecursively(true);
        stage2text.FadeIn();
        if (!SettingsHandler.instance.isJAP)
        {
            stage2text.changeText.text = Tools.MakeMultiline(Consts.congratulationsSpeedModeUnlocked[SettingsHandler.GET_LANGUAGE()], 45);
        }
        else
        {
            MeshRenderer mr = (MeshRenderer)stage2text.GetComponentInChildren(typeof(MeshRenderer));
            mr.material.SetTexture("_MainTex", japTextureHolder.elf_speedModeUnlocked_Tex);
        }
    }

    public void PlaygroundUnlocked()
    {
        stage2.SetActiveRecursively(true);
        stage2text.FadeIn();
        if (!SettingsHandler.instance.isJAP)
        {
            stage2text.changeText.text = Tools.MakeMultiline(Consts.congratulationsPlaygroundUnlocked[SettingsHandler.GET_LANGUAGE()], 45);
        }
        else
        {
            MeshRenderer mr = (MeshRenderer)stage2text.GetComponentInChildren(typeof(MeshRenderer));
            mr.material.SetTexture("_MainTex", japTextureHolder.elf_playgroundUnlocked_Tex);
        }
    }

	public AudioClip countSound;
	public AudioClip endLevelMusic;
	/// <summary>
	/// Created in Init; it holds the AudioSource for the count tick.
	/// </summary>
	public GameObject countSoundHolder;
	public GameObject achievementSoundHolder;
	public AudioClip achievementSound;
    public float countSoundVol = 0.6f;
	public float musicWaitTime = 0f;

	public bool show;
	public int score;
	public int maxScore;
	public int secrets_Score;
	public int maxSecret;
	private float trick_score;
	public bool btnsActive;
	public Transform feedbackBox;
	
	public float startTime;
	/// <summary>
	/// Whole seconds spent in the level, set by SetScores.
	/// </summary>
	public float totalTime;
    /// <summary>
    /// Target time in seconds; Init replaces the default for levels above 1.
    /// </summary>
    public int speedRunTime = 120;
	public float totalMinutes;
	/// <summary>
	/// The running seconds shown during step 0.
	/// </summary>
	public float totalSeconds;
    public string totalSecondsString;
	public bool scoresSet;
	public bool isDemo;
	
	private float distanceDrawn;
	public bool counting;
	public ChangeText pickupsScore;
	public ChangeText secretsScore;
	public ChangeText timeScore;
	public ChangeText speedRunTimeChangeText;
	private ChangeText spinsScore;
	private ChangeText inkUsedScore;
	
	public Score scoreObj;
	public int showCount;
	/// <summary>
	/// Count-up stage: 0 time, 1 pickups, 2 secrets, 3 show buttons, 4 done.
	/// </summary>
	public int countUpStep;
	/// <summary>
	/// Value currently shown for the active step; it goes back to 0 when a step advances.
	/// </summary>
	public int tmpScoreCount;
	public GameObject camTarget;
    /// <summary>
    /// Invoke delay between count ticks, in seconds.
    /// </summary>
    private float countDelayValue = 0.01f;
	/// <summary>
	/// True during the 2 s achievement pause, which stops steps 1 and 2 from counting.
	/// </summary>
	public bool showAchievement;
    public GameObject balloons;
    public EndscreenButton tryAgainBtn;
    public EndscreenButton nxtLvlBtn;
    public EndscreenButton menuBtn;
    /// <summary>
    /// Set by ActivateButton and read by Update to choose the click action.
    /// </summary>
    public EndscreenButton activeBtn;

    public AlphaTween medal;
    public GameObject smallMedal;
    public bool showMedal;
    bool showBestTime;
    public bool newBestTime;

    public GameObject stage1;
    public GameObject stage2;
    public Label stage2text;

    public ChangeText title;

    public float elapsedCountTime = 0;

    /// <summary>
    /// FIFO queue of popup method names, filled by SetScores and used up one per next-level press.
    /// </summary>
    public System.Collections.ArrayList popups = new ArrayList();

    /// <summary>
    /// Only filled in by Init's isJAP path.
    /// </summary>
    JapTextureHolder japTextureHolder;

    private int curStage = 1;
}
