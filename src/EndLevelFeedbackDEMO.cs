/*
 * Drives the end-of-level results panel. Init builds two child audio sources, reads the level's
 * pickup and secret maximums from the camera's Score component, fills the labels and hides the
 * panel. Once ShowScores sets show, Update calls SetScores once, which fixes the level time,
 * queues popup names and saves progress, then calls CountToggleDelay on a timer. ScoreCount is a
 * step machine over countUpStep: 0 counts the time, 1 the pickups, 2 the secrets, 3 shows the
 * buttons. countUpStep, tmpScoreCount and showAchievement carry the state between its
 * self-scheduled, re-entrant and delayed calls.
 */
using UnityEngine;

public class EndLevelFeedbackDEMO : EndLevelFeedback
{
    public override void Init()
    {
        // The localized string tables are indexed by the current language.
        title.text = Consts.levelComplete[SettingsHandler.GET_LANGUAGE()];

        // Each sound gets its own child object and AudioSource, so the count tick and the
        // achievement jingle can play at the same time. playOnAwake is off, so neither sounds
        // until Play is called.
        countSoundHolder = new GameObject("countSoundHolder");
        countSoundHolder.transform.parent = gameObject.transform;
        countSoundHolder.AddComponent("AudioSource");
        countSoundHolder.audio.clip = countSound;
        countSoundHolder.audio.playOnAwake = false;

        achievementSoundHolder = new GameObject("achievementSoundHolder");
        achievementSoundHolder.transform.parent = gameObject.transform;
        achievementSoundHolder.AddComponent("AudioSource");
        achievementSoundHolder.audio.clip = achievementSound;
        achievementSoundHolder.audio.playOnAwake = false;


        // Real time is not affected by Time.timeScale, so pausing does not stop this level clock.
        // SetScores measures the run from this moment.
        startTime = Time.realtimeSinceStartup;
        // Registers the panel so end-screen buttons can reach it through GameHandler.instance.elf
        // on mouse-over.
        GameHandler.instance.elf = this;
        scoreObj = (Score)GameHandler.instance.cam.gameObject.GetComponent(typeof(Score));
        maxScore = (int)scoreObj.maxScore;
        maxSecret = (int)scoreObj.maxSecrets;

        feedbackBox = transform.FindChild("EndLevelFeedbackDEMO");

        pickupsScore = (ChangeText)GameObject.Find("PickupsScore").GetComponent(typeof(ChangeText));
        pickupsScore.text = "0/" + maxScore;
        secretsScore = (ChangeText)GameObject.Find("SecretsScore").GetComponent(typeof(ChangeText));
        secretsScore.text = "0/" + maxSecret;
        timeScore = (ChangeText)GameObject.Find("TimeScore").GetComponent(typeof(ChangeText));
        speedRunTimeChangeText = (ChangeText)GameObject.Find("SpeedRunTime").GetComponent(typeof(ChangeText));
        // Level data is offset by one: the fast-time table and the save slots use loadedLevel - 1,
        // so scene 1 reads entry 0.
        speedRunTime = Consts.fastTimeOnLevels[Application.loadedLevel - 1];
        speedRunTimeChangeText.text = Tools.ConvertSecsToTime(speedRunTime);

        // The panel starts hidden; ShowScores reactivates it.
        Tools.DeActivateObjectAndChildren(gameObject);
        Debug.Log("speedRunTime  = " + speedRunTime);
    }


	public override void SetScores()
	{
        // Elapsed real seconds since Init are rounded, then the seconds spent outside the level
        // are taken off. For example, 95.4 s elapsed with 5 s out of the level gives 95 - 5 = 90.
        totalTime = Mathf.Round(Time.realtimeSinceStartup - startTime);
        totalTime = totalTime - GameHandler.instance.timeNotInLevel; // subtract seconds elapsed while in loading screen

        // Rounds up any fraction left by the subtraction: 90 - 4.3 = 85.7 becomes 86.
        totalTime = Mathf.Ceil(totalTime);

        score = (int)scoreObj.score;
        maxScore = (int)scoreObj.maxScore;
        secrets_Score = (int)scoreObj.secrets;


       
        // This flag is set before the cheating return, so Update never calls SetScores a second
        // time, even on that path.
        scoresSet = true;

        // A cheating run queues only the Cheater popup and returns early. It skips the medal
        // check, saving and unlock checks, so showMedal stays false and nothing is saved.
        if (SettingsHandler.Cheating())
        {
            popups.Add("Cheater");
            return;
        }
        else
        {
           
            if (SaveHandler.instance != null)
            {
                LevelData ld = SaveHandler.instance.GetLevelData(Application.loadedLevel - 1);
                // A new best needs an existing save with a non-zero best, a strictly faster run,
                // and a run under the level's fast-time target. With best 120 and target 100, a 90
                // s run qualifies but a 105 s run does not.
                if (ld != null && ld.bestTime != 0 && ld.bestTime > totalTime && totalTime < speedRunTime)
                {
                    newBestTime = true;
                    popups.Add("NewBestTime");
                    Debug.Log("NewBestTime");
                }
            }
        }

        // Beating the target hides the small medal and removes the target-time label. showMedal
        // then lets ScoreCount play the medal tween after the time count.
        if (totalTime < speedRunTime)
        {
            smallMedal.renderer.enabled = false;
            Destroy(speedRunTimeChangeText.gameObject);
            showMedal = true;
        }

        for (int m = 0; m < scoreObj.secretsNameArr.Count; m++)
        {
            Debug.Log(m + "secret names= " + scoreObj.secretsNameArr[m]);
        }


       
        if (SaveHandler.instance != null && !SettingsHandler.Cheating())
        {
            // Copies the found-secret entries into the int array that SaveGame takes.
            int[] secrets = new int[scoreObj.secretsNameArr.Count];
            scoreObj.secretsNameArr.CopyTo(secrets);

            // Unlock state is sampled before and after saving. Each flag that flips from false to
            // true queues one popup whose name matches one of the popup methods at the end of the
            // class.
            UnlockChecker uc = new UnlockChecker();
            uc.Check(SaveHandler.instance);

            SaveHandler.instance.SaveGame(Application.loadedLevel - 1, (int)totalTime, score, secrets);

            UnlockChecker newUC = new UnlockChecker();
            newUC.Check(SaveHandler.instance);

            if (!uc.playgroundUnlocked && newUC.playgroundUnlocked)
            {
                Debug.Log("PlaygroundUnlocked");
                popups.Add("PlaygroundUnlocked");
            }
            if (!uc.fullMarkerUnlocked && newUC.fullMarkerUnlocked)
            {
                Debug.Log("FullMarkerUnlocked");
                popups.Add("FullMarkerUnlocked");
            }
            if (!uc.supermaxUnlocked && newUC.supermaxUnlocked)
            {
                Debug.Log("SuperMaxUnlocked");
                popups.Add("SuperMaxUnlocked");
            }
            if (!uc.speedModeUnlocked && newUC.speedModeUnlocked)
            {
                Debug.Log("SpeedModeUnlocked");
                popups.Add("SpeedModeUnlocked");
            }
            if (!uc.pirateWorldUnlocked && newUC.pirateWorldUnlocked)
            {
                Debug.Log("NewWorldUnlocked");
                popups.Add("NewWorldUnlocked");
            }
            // Both world unlocks queue the same NewWorldUnlocked popup.
            if (!uc.robotWorldUnlocked && newUC.robotWorldUnlocked)
            {
                Debug.Log("NewWorldUnlocked");
                popups.Add("NewWorldUnlocked");
            }
            
           

        }

	
	}

    /// <summary>
    /// Shows the panel but keeps the popup area and both buttons hidden. ShowButtons reactivates
    /// the buttons later for their fade-in.
    /// </summary>
    public override void ShowScores()
    {
        show = true;
            Tools.ActivateObjectAndChildren(gameObject);
            stage2.SetActiveRecursively(false);
            tryAgainBtn.changeText.text = Consts.retry[SettingsHandler.GET_LANGUAGE()];
            nxtLvlBtn.changeText.text = Consts.continueTxt[SettingsHandler.GET_LANGUAGE()];

            // this is done for the fade in animation
            tryAgainBtn.gameObject.SetActiveRecursively(false);
            nxtLvlBtn.gameObject.SetActiveRecursively(false);

    }


	public override void Update()
	{

        if (show)
        {
            if (btnsActive)
            {
                // A click or Pause release acts on whichever button activeBtn currently holds;
                // nothing happens until the buttons are active.
                if (Input.GetMouseButtonUp(0) || Input.GetButtonUp("Pause"))
                {
                        if (activeBtn == nxtLvlBtn)
                        {
                            // From scene 3, Continue loads scene 4 directly. Every other scene
                            // hides the panel and goes through GameHandler.NextLevel.
                            if (Application.loadedLevel != 3)
                            {
                                Tools.DeActivateObjectAndChildren(gameObject);
                                GameHandler.instance.NextLevel();
                            }
                            else
                            {
                                Application.LoadLevel(4);
                            }
                        }

                        if (activeBtn == tryAgainBtn)
                        {
                            Tools.DeActivateObjectAndChildren(gameObject);
                            GameHandler.instance.RetryLevel();
                        }
                    

                }
            }

            // SetScores runs on the first frame the panel is shown.
            if (!scoresSet)
            {
                SetScores();
            }

            // While not counting, a timer waits countUpStep + 1 seconds before calling
            // CountToggleDelay. At step 2, for example, it waits 3 s.
            if (!counting)
            {
                elapsedCountTime = elapsedCountTime + Time.deltaTime;
                if (elapsedCountTime >= countUpStep + 1) // + amount of seconds between counts  
                {
                    elapsedCountTime = 0;
                    CountToggleDelay();
                }
            }

        }
        else
        {
            // Hiding the panel clears counting.
            counting = false;
        }

    }

    /// <summary>
    /// Runs 2 s after an achievement plays. It clears the hold, resets the counter and advances one
    /// step. Any pending ScoreCount is cancelled first, so only one count chain continues.
    /// </summary>
    public void CountAchievementDelay()
    {
        Debug.Log("CountAchievementDelay");
        showAchievement = false;
        tmpScoreCount = 0;
        countUpStep++;
        CancelInvoke("ScoreCount");
        ScoreCount();
    }

	public override void ScoreCount()
	{
        // The step at entry. If it is unchanged at the end, ScoreCount reschedules itself 0.01 s
        // later; if it changed, CountToggleDelay is queued after 1 s.
        int oldCountUpStep = countUpStep;

        if (countUpStep == 0)
        {
            if (tmpScoreCount < totalTime)
            {
                // Runs over a minute count in larger ticks. For a 150 s run, (int)150 / 60 = 2
                // seconds are added per tick, about 75 ticks; shorter runs add 1 per tick.
                if (totalTime > 60)
                {
                    tmpScoreCount = tmpScoreCount + (int)totalTime / 60;
                    totalSeconds = totalSeconds + (int)totalTime / 60;
                }
                else
                {
                    tmpScoreCount = tmpScoreCount + 1;
                    totalSeconds = totalSeconds + 1;
                }


                // Pitch rises with the count; at 300 s the pitch is 1.5.
                countSoundHolder.audio.pitch = 1 + ((tmpScoreCount) / 600f);

                if (countSoundHolder.audio != null)
                {
                    countSoundHolder.audio.Play();
                }

                timeScore.text = Tools.ConvertSecsToTime((int)totalSeconds);
            }
            else
            {
                Debug.Log("speedRunTime2 = " + speedRunTime);
                Debug.Log("totalTime = " + totalTime);
                Debug.Log("speedRunTime = " + speedRunTime);
                // The counter has reached the total, so the exact time is shown.
                timeScore.text = Tools.ConvertSecsToTime((int)totalTime);


                // When the run beat the target and the medal is due, the jingle plays and
                // showAchievement holds this step. CountAchievementDelay advances it 2 s later.
                // While held, this branch does nothing and ScoreCount keeps rescheduling itself.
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
                            Debug.Log("you are super fast");
                        }
                        else
                        {
                            // showMedal is false here when SetScores took the cheating path, so
                            // the step advances at once with no medal.
                            Debug.Log("1");
                            tmpScoreCount = 0;
                            countUpStep++;
                            ScoreCount();
                            return;
                        }
                    }

                }
                else
                {
                    Debug.Log("2");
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
                // With no pickups, counting skips straight to the secrets step.
                if (score == 0)
                {
                    countUpStep = 2;
                    ScoreCount();
                    return;
                }

                countSoundHolder.audio.pitch = 1 + (tmpScoreCount/(scoreObj.maxScore));

                if (countSoundHolder.audio != null)
                {
                    countSoundHolder.audio.Play();
                }


                // Counts one pickup per tick. Once the count reaches the score, a full haul holds
                // the step for the achievement, and anything less moves on to the secrets step.
                if (tmpScoreCount < score)
                {
                    tmpScoreCount = tmpScoreCount + 1;
                    pickupsScore.text = tmpScoreCount + "/" + (int)scoreObj.maxScore;
                }
                else if (tmpScoreCount == (int)scoreObj.maxScore)
                {
                    if (!showAchievement)
                    {

                        achievementSoundHolder.audio.Play();
                        showAchievement = true;
                        Tools.Invoke("CountAchievementDelay", 2f, gameObject);
                        Debug.Log("you got all the pickups");
                    }
                }
                else
                {
                    tmpScoreCount = 0;
                    countUpStep = countUpStep + 1;
                    ScoreCount();
                    return;
                }
                
            }
        }
        else if (countUpStep == 2)
        {
            if (!showAchievement)
            {
                Debug.Log("secrets_Score= " + secrets_Score + "   time:" + Time.realtimeSinceStartup);
                // With no secrets, counting ends at step 3 and the buttons show.
                if (secrets_Score == 0)
                {
                    countUpStep = 3;
                    ShowButtons();
                    return;
                }

                countSoundHolder.audio.pitch = 1 + (tmpScoreCount/scoreObj.maxSecrets);

                if (countSoundHolder.audio != null)
                {
                    countSoundHolder.audio.Play();
                }

                   

                // Uses the same pattern as the pickups step: one secret per tick, an achievement
                // hold when all secrets were found, otherwise step 3 and the buttons.
                if (tmpScoreCount < secrets_Score)
                {
                    tmpScoreCount = tmpScoreCount + 1;
                    secretsScore.text = tmpScoreCount + "/" + scoreObj.maxSecrets;
                }
                else if (tmpScoreCount == scoreObj.maxSecrets)
                {
                    if (!showAchievement)
                    {

                        achievementSoundHolder.audio.Play();
                        showAchievement = true;
                        Tools.Invoke("CountAchievementDelay", 2f, gameObject);
                        Debug.Log("you got all the secret pickups");
                    }
                }
                else
                {
                    tmpScoreCount = 0;
                    countUpStep = countUpStep + 1;
                   
                    ShowButtons();
                }
                
            }
        }

        if (countUpStep <= 2)
        {
            // A click or Push/Pull release during counting jumps the current step's counter to its
            // final value, and the next tick finishes that step.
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
            // Step 4 leaves ScoreCount with no branch to act on.
            ShowButtons();
            countUpStep = 4;
        }

        if (oldCountUpStep == countUpStep)
        {
            Invoke("ScoreCount", 0.01f);
        }
        else
        {
            Tools.Invoke("CountToggleDelay", 1f, gameObject);
        }

    }


    /// <summary>
    /// Continue always appears, fades in and takes the enlarged look.
    /// </summary>
    void ShowButtons()
    {
        nxtLvlBtn.gameObject.SetActiveRecursively(true);
        nxtLvlBtn.FadeIn();
        nxtLvlBtn.Activate();
        btnsActive = true;

        // Retry stays hidden whenever any popup was queued.
        if (popups.Count != 0)
        {
            return;
        }

        tryAgainBtn.gameObject.SetActiveRecursively(true);
        tryAgainBtn.FadeIn();

    }

    /// <summary>
    /// Each popup method shows stage2 and fades in a localized message. Its name matches the string
    /// queued in popups.
    /// </summary>
    public void Cheater()
    {
        stage2.SetActiveRecursively(true);
        stage2text.FadeIn();
        stage2text.changeText.text = Consts.achievementsNotSavedWhileCheating[SettingsHandler.GET_LANGUAGE()];
    }

    public void NewBestTime()
    {
        stage2.SetActiveRecursively(true);
        stage2text.FadeIn();
        stage2text.changeText.text = Consts.newBestTime[SettingsHandler.GET_LANGUAGE()];
    }
    public void NewWorldUnlocked()
    {
        stage2.SetActiveRecursively(true);
        stage2text.FadeIn();
        stage2text.changeText.text = Consts.newWorldUnlocked[SettingsHandler.GET_LANGUAGE()]; ;
    }
    public void SuperMaxUnlocked()
    {
        stage2.SetActiveRecursively(true);
        stage2text.FadeIn();
        // The longer congratulation texts are passed through MakeMultiline with 45.
        stage2text.changeText.text = Tools.MakeMultiline(Consts.congratulationsSuperMaxUnlocked[SettingsHandler.GET_LANGUAGE()], 45);
    }
    public void FullMarkerUnlocked()
    {
        stage2.SetActiveRecursively(true);
        stage2text.FadeIn();
        stage2text.changeText.text = Tools.MakeMultiline(Consts.congratulationsFullMarkerUnlocked[SettingsHandler.GET_LANGUAGE()], 45);
    }
    public void SpeedModeUnlocked()
    {
        stage2.SetActiveRecursively(true);
        stage2text.FadeIn();
        stage2text.changeText.text = Tools.MakeMultiline(Consts.congratulationsSpeedModeUnlocked[SettingsHandler.GET_LANGUAGE()], 45);
    }
    public void PlaygroundUnlocked()
    {
        stage2.SetActiveRecursively(true);
        stage2text.FadeIn();
        stage2text.changeText.text = Tools.MakeMultiline(Consts.congratulationsPlaygroundUnlocked[SettingsHandler.GET_LANGUAGE()], 45);
    }
}
