/*
 * Shows a full-screen overlay at level start and after each respawn, holds the game still behind
 * it, then fades it out over real time and hands control back. Start zeroes timeScale and
 * schedules StartFade. StartFade enables the overlay and locks controls. On the first run, Update
 * waits for the player to press Pause or the Wii A+B combo, then calls FadeOut whenever its
 * 0.05-second real-time check passes. FadeOut ends by sending a begin or resume message and
 * resetting GameHandler's freezeMode, lockControls and Time.timeScale.
 */
using UnityEngine;

public class CopyScreen : MonoBehaviour
{
	private Texture2D tex;
	/// <summary>
	/// Real seconds of fade elapsed so far; FadeOut compares it with steps.
	/// </summary>
	private float fadeNum;
	private bool started;
	/// <summary>
	/// Real-time stamp of the last fade step; both Update's 0.05-second check and FadeOut's
	/// increment measure from it.
	/// </summary>
	private float time;
    private Camera StartFadeCam;
    public bool initedByPlayer;
    private bool musicInitialized;
    private bool copy = true;
	[HideInInspector]
	public bool complete = true;
    /// <summary>
    /// Direction of the fade: true ends unfrozen at timeSpeed, false ends frozen with timeScale 0.
    /// </summary>
    public bool fromFreezeToGame = true;
    /// <summary>
    /// Fade length in real seconds; 0 makes the fade finish on its first FadeOut call.
    /// </summary>
    private float steps = 2;
    /// <summary>
    /// Marks the level-start fade, which waits for the player and ends with HandleBeginGame instead
    /// of HandleResumeGame.
    /// </summary>
    private bool firstTime = true;
    void Start()
    {

        Message.Instance.Listen("maxDeath", this);
        StartFadeCam = this.transform.parent.camera;
        // lvlStartFade stays true until FadeOut completes.
        GameHandler.instance.lvlStartFade = true;
        Tools.Invoke("StartFade", 0.1f, gameObject);
        Time.timeScale = 0;
       
    }
   
    void Update() {

        // Nothing runs until GameHandler reports inGame, which after a scene transition is set
        // only in TransDone.
        if (GameHandler.instance == null || !GameHandler.instance.inGame)
            return;

        // On the level-start fade the pause hint is shown and the method returns every frame until
        // the player starts; if Hints.instance is null this wait is skipped.
        if (firstTime && !initedByPlayer)
        {
            if (Hints.instance != null)
            {
                Hints.instance.showPauseHint = true;
                if (GameHandler.instance != null)
                {
                    WiiTester wt = GameHandler.instance.wiiTester;
                    if (wt != null && wt.a && wt.b)
                    {
                        initedByPlayer = true;
                        Hints.instance.showPauseHint = false;
                        time = Time.realtimeSinceStartup;
                        // Zeroing steps lets the fade finish on the first FadeOut call, so play
                        // starts at once.
                        steps = 0;
                    }
                    else if (Input.GetButtonDown("Pause") && Application.platform != RuntimePlatform.WiiPlayer)
                    {
                        initedByPlayer = true;
                        Hints.instance.showPauseHint = false;

                        time = Time.realtimeSinceStartup;
                        if (SettingsHandler.instance != null)
                        {
                            if (!SettingsHandler.instance.isJAP)
                            {


                                GameObject title = GameHandler.instance.levelTitle;
                                // The title is parented to the pen camera at a fixed local
                                // position, so it moves with that camera.
                                GameObject titleInstance = Instantiate(title, new Vector3(0, 1, 0), Quaternion.AngleAxis(0, Vector3.forward)) as GameObject;
                                titleInstance.transform.parent = GameHandler.instance.penCam.transform;
                                titleInstance.transform.localPosition = new Vector3(0, 37, 150);


                                ChangeText ch = (ChangeText)titleInstance.GetComponent(typeof(ChangeText));

                                // Example: with loadedLevel 3, a demo shows "3. " and name row 2,
                                // otherwise "2. " and row 1.
                                if (Application.loadedLevel != 0)
                                {
                                    if (GameHandler.instance.isDemo)
                                        ch.text = Application.loadedLevel + ". " + Consts.levelNames[Application.loadedLevel - 1, SettingsHandler.GET_LANGUAGE()];
                                    else
                                        ch.text = (Application.loadedLevel - 1) + ". " + Consts.levelNames[Application.loadedLevel - 2, SettingsHandler.GET_LANGUAGE()];
                                }
                                else
                                    ch.text = "LevelName";
                            }

                        }

                     
                        steps = 0;

                    }
                    else
                        return;
                }

            }
        }

        if (complete)
		return;

		if(!started){
			started = true;
			time = Time.realtimeSinceStartup;
		}
        if (GameHandler.instance == null)
            return;
		// FadeOut adds all real time since the last stamp, so frames that fail this check still
		// count toward the fade.
		if(time + 0.05f < Time.realtimeSinceStartup){
				
            StartFadeCam.enabled = false;
            // Freeze toggles freezeMode, so it is called only when the flag is on the wrong side
            // for this direction; timeScale is then forced back to 0 so the game stays still until
            // FadeOut ends.
            if (fromFreezeToGame)
            {
                if (GameHandler.instance.freezeMode)
                {
                    GameHandler.instance.Freeze();
                    Time.timeScale = 0;
                }
            }
            else
            {
                if (!GameHandler.instance.freezeMode)
                {
                    GameHandler.instance.Freeze();
                    Time.timeScale = 0;
                }

            
            }
            FadeOut();
		}
	}

    void StartFade()
    {
        complete = false;
        StartFadeCam.enabled = true;
        gameObject.renderer.enabled = true;
        time = Time.realtimeSinceStartup;
        GameHandler.instance.lockControls = true;
        fadeNum = 0;

        // When fading into play from an unfrozen state the game is frozen first so the fade's end
        // can release it; music is scheduled once, 1.8 seconds later.
        if (fromFreezeToGame && !GameHandler.instance.freezeMode)
        {

            if (!musicInitialized)
            {
                Tools.Invoke("StartMusic", 1.8f, gameObject);
                musicInitialized = true;
            }

            GameHandler.instance.Freeze();
           
        }
    }
    void StartMusic()
    {
        
        Message.Instance.Send("startFade", "HandleStartMusic");
    }
    public void DeathAnimationComplete()
    {
        // max is read again after MakeNewMax, so the Spawn message goes to whatever object max
        // refers to at that point.
        Destroy(GameHandler.instance.max);
        GameHandler.instance.maxScript.MakeNewMax();
         GameHandler.instance.camScroller.SnapCamera();
        ActivityArea area = (ActivityArea)GameHandler.instance.activityArea.GetComponent(typeof(ActivityArea));
        area.SetArea();

        Message.Instance.Send("startFade", "HandleBlackout");
        GameHandler.instance.fadeToBlack.sendMessageOnComplete = true;
        GameHandler.instance.fadeToBlack.messageTarget = GameHandler.instance.max;
        GameHandler.instance.fadeToBlack.message = "Spawn";
        GameHandler.instance.fadeToBlack.startAlpha = 1;
        GameHandler.instance.fadeToBlack.targetAlpha = 0;
        GameHandler.instance.fadeToBlack.duration = 30;
        GameHandler.instance.fadeToBlack.StartTween();
    }
    void SetTimeScaleToZero()
    {
        Time.timeScale = 0;
    }
    public void HandleMaxDeath()
    {
        // Freeze toggles freezeMode, so this stops the game only if it was running.
        Message.Instance.Send("startFade", "HandleEndGame");
        GameHandler.instance.Freeze();

    }
    public void HandleMaxSpawn()
    {
        // Restores the into-play direction and a 2-second fade, replacing the steps of 0 set when
        // the player started the level.
        fromFreezeToGame = true; steps = 2;
        Message.Instance.Send("startFade", "HandleResumeGameFade");
        StartFade();
    }

    void FadeOut()
    {
        gameObject.renderer.material.color = new Color(1, 1, 1, 1);
        // Alpha falls linearly from 1 to 0 over steps real seconds: with steps 2 and fadeNum 1,
        // alpha is 0.5.
        gameObject.renderer.material.color = Color.Lerp(Color.white, new Color(1, 1, 1, 0), fadeNum / steps);
        // Real time is used, so the fade advances while timeScale is 0.
        fadeNum += Time.realtimeSinceStartup - time;
        time = Time.realtimeSinceStartup;
        if (fadeNum >= steps)
        {
            
            if (fromFreezeToGame)
            {
                // Only the first completed fade sends HandleBeginGame and clears
                // beginGamePauseMode; later ones send HandleResumeGame.
                if (firstTime)
                {
                    Message.Instance.Send("startFade", "HandleBeginGame");

                    firstTime = false;
                    GameHandler.instance.beginGamePauseMode = false;
                    
                    
                }
                else
                    Message.Instance.Send("startFade", "HandleResumeGame");

              
                GameHandler.instance.freezeMode = false;
                GameHandler.instance.lockControls = false;

                Time.timeScale = GameHandler.instance.timeSpeed;
                
            }
            else
            {
                GameHandler.instance.freezeMode = true;
                Time.timeScale = 0;
            }
            // Hiding the renderer and setting complete stop Update from calling FadeOut until the
            // next StartFade.
            gameObject.renderer.enabled = false;
            GameHandler.instance.lvlStartFade = false;
            complete = true;
        }
    }
}
