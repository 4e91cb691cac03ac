/*
 * Central level controller that other scripts reach through the static instance. Awake finds Max,
 * the pen, the fade screen and the activity area, initialises Message and Score, and applies the
 * super-Max and speed settings. Start builds the menu and input handler and starts the scene
 * transition whose end sets inGame. Update checks cheat codes and toggles Freeze on pause input.
 * FixedUpdate steps Max and the registered activity handlers. The load methods start a transition
 * whose callback clears the static instances before the next scene loads.
 */
using UnityEngine;
using System.Collections;

public class GameHandler : MonoBehaviour
{
    public GameObject inputHandlerPrefab;

    /// <summary>
    /// Flipped by Freeze; CopyScreen also writes it directly when a fade ends.
    /// </summary>
    public bool freezeMode;
    /// <summary>
    /// timeScale used while unfrozen; speed mode sets it to 1.65.
    /// </summary>
    public float timeSpeed;


    public GameObject max;
    public Max maxScript;
    public MaxSounds maxSounds;
    public ActivityArea activityArea;
    public GameObject pen;
    public GameObject penEnd;
    public Pen penScript;

    public Score score;
    public Camera cam;
    public Camera penCam;
    public CameraScroller camScroller;

    /// <summary>
    /// Latch so that holding the Wii A+B combo freezes once, not every frame.
    /// </summary>
    private bool freezeComboActivated;
    public WiiTester wiiTester;

    /// <summary>
    /// Stays false until the scene transition finishes, or is set at once when there is no
    /// Transition; Update, the handler loop in FixedUpdate and CopyScreen all wait on it.
    /// </summary>
    public bool inGame;
    public bool levelDone;
    public EndLevelFeedback elf;
    public CopyScreen startFade;
    public AlphaTween fadeToBlack;
    public int startTime;
    public GameObject maxCamera;
    public Vector3 spawnPoint;
    public GameObject endZone;

    public static GameHandler instance;

    public GameObject maxPrefab;

    public Message message;
    public GameObject superMaxPrefab;


    public bool inkPickupMade;
    public bool pickupMade;
    public bool checkPointMade;

    public bool evilGobo;

    /// <summary>
    /// While true, Update skips cheat codes and pause input; CopyScreen sets it for the length of
    /// each fade.
    /// </summary>
    public bool lockControls;
    public GameObject ingameMenu;                   // EscMenu-n
    public IngameMenu inGameMenuScript;
    /// <summary>
    /// Real seconds spent outside play, counted while not inGame or in beginGamePauseMode.
    /// </summary>
    public float timeNotInLevel;
    public MonsterStealingInkScript monsterStealingInk;
    public bool lvlStartFade;
    public ArrayList activtityHandlers = new ArrayList();
    public AudioListener audioListener;
    /// <summary>
    /// -1 marks that no frame has been timed yet.
    /// </summary>
    private float lastRealTimeSinceStart = -1;
    public bool beginGamePauseMode = false;
    public bool disableSoundsOnDrawings;
    public bool disableSoundsOnDrawingsBasedOnTrigger;

    public GameObject levelTitle;
    public bool isDemo;



    public void Awake()
    {
        // Setting instance first makes GameHandler.instance usable by any code these calls reach.
        instance = this;
        cam = (Camera)gameObject.GetComponent(typeof(Camera));
        // timeScale is read from timeSpeed before ChangeToSpeedMode can raise it to 1.65, so the
        // faster speed takes effect where timeSpeed is next read, such as in Freeze or at the end
        // of CopyScreen's fade.
        Time.timeScale = timeSpeed;
        startTime = (int)Time.realtimeSinceStartup;
        freezeMode = false;

        SetStatics();
        InitObjects();

        if (SettingsHandler.superMax)
            ChangeToSuperMax();
        if (SettingsHandler.speedMode)
            ChangeToSpeedMode();
        
        // Runs after ChangeToSuperMax, so it initialises the replacement's MaxSounds.
        maxSounds.Init();
        
    }

    public void Start()
    {
       
        // -1 leaves the frame rate at the platform default.
        Application.targetFrameRate = -1;
        penEnd = penScript.penEnd;
       if(penEnd == null)
            Debug.Log("ERROR could not find :::Pen END");
        if(elf != null)                                                         // LevelFeedback VINDUE
            Tools.Invoke("Init", 0.5f, elf.gameObject);
       
        penScript.Init();


        
        GameObject ingamemenu = (GameObject)Instantiate(ingameMenu);
        inGameMenuScript = (IngameMenu)ingamemenu.GetComponent(typeof(IngameMenu));



        #region transallala
        if (Transition.instance != null)
        {
            // The chain of TransOut, StartTransIn, TransIn and TransDone ends with inGame set; the
            // loading screen's material is copied to the dummy loader so the image stays up after
            // the real loading screen is deactivated.
            Transition.instance.TransOut("StartTransIn", gameObject);
            LoadScreen loadScreen = (LoadScreen)GameObject.FindObjectOfType(typeof(LoadScreen));
            if (loadScreen != null)
            {
                GameObject load = loadScreen.gameObject;

                Transition.instance.dummyLoader.renderer.material = load.renderer.material;
                Transition.instance.dummyLoader.renderer.enabled = true;
                load.active = false;
            }
        }
        else
            inGame = true;
        #endregion
        if(Application.platform == RuntimePlatform.WiiPlayer)
        wiiTester = (WiiTester)GameObject.FindObjectOfType(typeof(WiiTester));

        levelDone = false;




        // Physics.gravity is global, so this affects every rigidbody that uses gravity.
        Physics.gravity = new Vector3(0,-150,0);


        if (SettingsHandler.fullMarker)
            ChangeToFullMarker();

        // MAKE INPUT.HANDLER
        if (!InputHandler.isLoaded)
        {
            // An InputHandler is created only if none is loaded; without a prefab, a bare object
            // gets the component.
            if (inputHandlerPrefab == null)
            {
                GameObject input = (GameObject)Instantiate(new GameObject());
                input.AddComponent(typeof(InputHandler));
            }
            else
            {
                GameObject input = (GameObject)Instantiate(inputHandlerPrefab);
                input.name = "Input Handler";
            }
        }


        CustomCursor c = (CustomCursor)instance.cam.GetComponent(typeof(CustomCursor));
        c.show = false;

        MessageHandler.instance = (MessageHandler)FindObjectOfType(typeof(MessageHandler));
        
    }



    void ChangeToSuperMax()
    {
        SettingsHandler.superMax = true;
        Debug.Log("set super max");
        maxScript.destroyOnStart = true;
        maxPrefab = superMaxPrefab;

        if (maxCamera != null)
        {
            // The camera is detached first, so destroying the old Max does not destroy it as a
            // child.
            maxCamera.transform.parent = null;
        }

        // Destroy takes effect at the end of the frame, so the old object's position and rotation
        // can still be read below.
        Destroy(max);
        max =
          (GameObject)Instantiate(superMaxPrefab, max.transform.position, max.transform.rotation);

        maxScript = (Max)max.GetComponent(typeof(Max));
        maxScript.isSuperMax = true;

        maxSounds = (MaxSounds)max.GetComponent(typeof(MaxSounds));
    }

    void ChangeToSpeedMode()
    {
        SettingsHandler.speedMode = true;
            timeSpeed = 1.65f;
    }
    void ChangeToFullMarker()
    {
        SettingsHandler.fullMarker = true;

        // Removes every ink pickup in the scene, then fills the pen to capacity.
        foreach (InkPowerUp i in GameObject.FindSceneObjectsOfType(typeof(InkPowerUp)))
        {
            Destroy(i.gameObject);
        }

        penScript.ReplenishInk(penScript.inkCapacity, true);

    }

    public void StartTransIn()
    {
        Transition.instance.TransIn("TransDone", gameObject);
        Transition.instance.dummyLoader.renderer.enabled = false;
    }
    public void TransDone()
    {
        // Runs as the TransIn callback; after a transition, inGame is set only here.
        Transition.instance.dummyLoader.transform.parent.camera.enabled = false;

        inGame = true;

        GameObject g = (GameObject)GameObject.FindObjectOfType(typeof(LoadScreen));
        Destroy(g);
    }

    
    public void UpdateActivityHandlersNow()
    {
        for(int i=0;i<GameHandler.instance.activtityHandlers.Count;i++)
        {
            ActivityHandler ah =  (ActivityHandler)GameHandler.instance.activtityHandlers[i];
            if(ah != null)
            ah.UpdateForced();
        }
    
    }

    /// <summary>
    /// Update runs this again whenever max, pen or monsterStealingInk is null; lookups by type take
    /// whichever instance Unity finds first.
    /// </summary>
    public void SetStatics()
    {
        maxScript = (Max)GameObject.FindObjectOfType(typeof(Max));
        max = maxScript.gameObject;
        if(max == null)
            Debug.Log("ERROR could not find :::max");
        
        if(max != null)
        {
            // Max's starting position becomes the spawn point.
            spawnPoint = max.transform.position;
            maxSounds = (MaxSounds)max.GetComponent(typeof(MaxSounds));    
        }   

        if (GameObject.FindObjectOfType(typeof(EndTrigger)))
        {
            
            EndTrigger et = (EndTrigger)GameObject.FindObjectOfType(typeof(EndTrigger));
            endZone = et.gameObject;    

        }
        

       
        penScript = (Pen)GameObject.FindObjectOfType(typeof(Pen));
        pen = penScript.gameObject;

        if(pen == null)
            Debug.Log("ERROR could not find :::Pen");

        elf = (EndLevelFeedback)GameObject.FindObjectOfType(typeof(EndLevelFeedback));
        startFade = (CopyScreen)GameObject.FindObjectOfType(typeof(CopyScreen));
        if(startFade == null)
            Debug.Log("ERROR could not find :::startFade");

        activityArea = (ActivityArea)GameObject.FindObjectOfType(typeof(ActivityArea));
        if(activityArea == null)
            Debug.Log("ERROR could not find :::activityArea");  
      
        score = (Score)gameObject.GetComponent(typeof(Score));
        // camScroller comes from this object's parent, and the audio listener from among
        // camScroller's children.
        camScroller = (CameraScroller)transform.parent.GetComponent(typeof(CameraScroller));
        audioListener = (AudioListener)camScroller.GetComponentInChildren(typeof(AudioListener));
        
    }

    public void FixedUpdate()
    {
        // Max is stepped every fixed update, even before inGame; activity handlers only once
        // inGame, skipping null entries.
        if (instance != null)
        {
            if (instance.maxScript != null)
                instance.maxScript.UpdateNow();
        
        }

        if (!inGame)
            return;
        for(int i=0;i<instance.activtityHandlers.Count;i++)
        {
            ActivityHandler ah =  (ActivityHandler)instance.activtityHandlers[i];
            if(ah != null)
                ah.UpdateNow();
        }
        
    }

    public void InitObjects()
    {
        message.Init();
        score.Init();
        
        
    }

    public void DisableSoundsOnDrawings(bool _onOff)
    {
        disableSoundsOnDrawingsBasedOnTrigger = _onOff;
    }

    public void Update()
    {
        if (lastRealTimeSinceStart == -1)
            lastRealTimeSinceStart = Time.realtimeSinceStartup;

        // The -1 sentinel makes the first deltaTime 0; the value is real time, so it keeps
        // counting while timeScale is 0.
        float deltaTime = Time.realtimeSinceStartup - lastRealTimeSinceStart;
        lastRealTimeSinceStart = Time.realtimeSinceStartup;
        
       
        
        if (!inGame || beginGamePauseMode)
        {
            timeNotInLevel += deltaTime;
            return;
        }
        if (instance == null)
            return;
        
        // With seven drawings, sounds are muted whatever the trigger flag says; with six or fewer,
        // only the trigger flag decides.
        if (Drawing.drawings.Count > 6 || disableSoundsOnDrawingsBasedOnTrigger)       // Hvis der er for mange linjer
            disableSoundsOnDrawings = true;
        else
            disableSoundsOnDrawings = false;

        // If any of these references is lost, the scene lookup and the Message and Score setup run
        // again.
        if ((max == null || pen == null || monsterStealingInk == null))
        {
            SetStatics();
            InitObjects();
            
        }

        if (lockControls)
            return;


        CheatCodeChecker.UpdateCheatCodePC();

        if (CheatCodeChecker.CheckCode(CheatCodeChecker.nextCheckpointCheatCode))
        {
            score.GotoNextCheckPoint();
        }

        if (CheatCodeChecker.CheckCode(CheatCodeChecker.fullInkCheatCode))
        {
            penScript.ReplenishInk(penScript.inkCapacity, false);
        }


        if (wiiTester != null)
        {
            // Freeze fires once when A and B are both held, and releasing either re-arms it; the
            // Pause button is checked only when there is no Wii tester.
            if (wiiTester.a == true && wiiTester.b == true && !freezeComboActivated)
            {
                
                freezeComboActivated = true;
                Freeze();
            }
            else if (wiiTester.a == false || wiiTester.b == false)
            {
                
                freezeComboActivated = false;

            }


        }
        else if (Input.GetButtonDown("Pause") || InputHandler.Instance.GetPauseButton())
        {
            
            Freeze();
        }
        
    }
    public  void Freeze()
    {
        
        // A toggle: calling it twice restores the earlier state, so callers that need one
        // direction check freezeMode first.
        freezeMode = !freezeMode;

        if (freezeMode)
        {
         Time.timeScale = 0;
            Message.Instance.Send("freeze", "OnFreeze");

        }
        else
        {
            
            Time.timeScale = timeSpeed;

            Message.Instance.Send("freeze", "OnDefrost");
        }
    }
    public void CleanLevel()
    {
        if (LoadHandler.instance != null)
        {
            // Level 1 is the menu scene; ExecGotoMenu loads it as the transition's callback.
            LoadHandler.instance.levelToLoad = 1; // meny(1)

            Transition.instance.TransOut("ExecGotoMenu", gameObject);
        }
        else
            Application.LoadLevel(Application.loadedLevel);

	}
	
	public void NextLevel()
	{
        Debug.Log("Application.loadedLevel = " + Application.loadedLevel); 
        if (LoadHandler.instance != null)
        {
            // The target level is stored before the transition starts, and ExecLoad runs as its
            // callback.
            LoadHandler.instance.levelToLoad = Application.loadedLevel+1;

            Transition.instance.TransOut("ExecLoad", gameObject);
        }
        else
            Application.LoadLevel(Application.loadedLevel);
	}
    public void RetryLevel()
    {
        if (LoadHandler.instance != null)
        {
            LoadHandler.instance.levelToLoad = Application.loadedLevel;
           
            Transition.instance.TransOut("ExecLoad", gameObject);
            Debug.Log("load 1");
        }
        else
        {
            Application.LoadLevel(Application.loadedLevel);
            Debug.Log("load 2");
        }
    }

    public void ExecLoad()
    {
        LevelAttributes.GetInstance();
        // Static instances are cleared so the next scene's objects register afresh, and timeScale
        // is reset to 1 because a freeze or fade may have left it at 0.
        instance = null;
        MessageHandler.instance = null;
        Tools.instance = null;
        Hints.instance = null;
        AudioMixer.instance = null;
        Metronom.getInstance();

        Time.timeScale = 1;
        LoadHandler.GotoLoadScreen();
    }
    public void ExecGotoMenu()
    {
        LevelAttributes.GetInstance();
        instance = null;
        Tools.instance = null;
        MessageHandler.instance = null;
        Hints.instance = null;
        AudioMixer.instance = null;
        Metronom.getInstance();

        Time.timeScale = 1;
        Application.LoadLevel(1);
    }
}
