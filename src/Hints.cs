/*
 * Draws the current control hint in OnGUI from boolean flags that other scripts set on the static
 * instance. Awake publishes the instance and Start shifts offset by the screen height. OnGUI then
 * picks the first set flag in a fixed order. Icon hints pulse between two sizes every half second;
 * the draw hint is shown as text.
 */
using UnityEngine;

public class Hints : MonoBehaviour
{
    public static Hints instance;
    public bool showGrabHint;
    public bool showClimbHint;
    public bool showDeleteHint;
    public bool showHintHint;
    public bool showJumpHint;
    public bool showDrawHint;
    public bool showPauseHint;
    public string deleteHint = "B to delete!";
    public string grabHint = "C to grab!";
    public string climbHint = "up to climb!";
    public string hintHint = "C to get hint!";
    public string jumpHint = "UP to jump";
    public string drawHint = "A to draw";
    public string pauseHint = "A + B to pause";
    public Vector2 offset;
    public GUIStyle gs = new GUIStyle();
    public GUIStyle gsBack = new GUIStyle();
    public Texture2D arrowUp;
    public Texture2D shift;
    public Texture2D space;
    public Texture2D keyboard;

    float lastTime;

    int curFrame;

    void Awake()
    {
        instance = this;
    }
	// Use this for initialization
	void Start ()
	{
        // After this, offset.y is measured from the bottom edge. For example, y = -80 on a
        // 600-pixel-high screen draws at 520.
        offset += new Vector2(0, (float)Screen.height);
	}

    void OnGUI()
    {

        if (GameHandler.instance == null)
        {
            return;
        }

        if (!GameHandler.instance.inGame)
        {
            return;
        }

        // curFrame flips between 0 and 1 every half second of real time, so the pulse also runs
        // while time is paused.
        if (Time.realtimeSinceStartup - lastTime > 0.5f)
        {
            lastTime = Time.realtimeSinceStartup;
            curFrame++;
            if (curFrame > 1)
                curFrame = 0;
        }

        string hintString = "";
        // Priority is climb, grab, jump, pause, then draw, and only one hint shows at a time.
        if (showClimbHint)
        {
            // Frame 0 draws a 120-pixel icon at top 10; frame 1 draws a 104-pixel icon at top 20.
            // Both are centred horizontally, so the icon appears to pulse.
            if (curFrame == 0)
            {
                GUI.DrawTexture(new Rect(Screen.width * 0.5f - 60, 10, 120, 120), arrowUp);
            }
            else
            {
                GUI.DrawTexture(new Rect(Screen.width * 0.5f - 52, 20, 104, 104), arrowUp);
            }
        }
        else if (showGrabHint)
        {
            if (curFrame == 0)
            {
                GUI.DrawTexture(new Rect(Screen.width * 0.5f - 60, 10, 120, 120), shift);
            }
            else
            {
                GUI.DrawTexture(new Rect(Screen.width * 0.5f - 52, 20, 104, 104), shift);
            }

        }
        else if (showJumpHint)
        {
            if (curFrame == 0)
            {
                GUI.DrawTexture(new Rect(Screen.width * 0.5f - 60, 10, 120, 120), arrowUp);
                
            }
            else
            {
                GUI.DrawTexture(new Rect(Screen.width * 0.5f - 52, 20, 104, 104), arrowUp);
            }

        }
        else if (showPauseHint)
        {
            if (curFrame == 0)
            {
                // The space key is drawn over the keyboard image. On frame 1 only the space key
                // shrinks.
                GUI.DrawTexture(new Rect(Screen.width * 0.5f - 220, 10, 440, 110), keyboard);
                GUI.DrawTexture(new Rect(Screen.width * 0.5f - 220, 10, 440, 110), space);

            }
            else
            {
                GUI.DrawTexture(new Rect(Screen.width * 0.5f - 220, 10, 440, 110), keyboard);
                GUI.DrawTexture(new Rect(Screen.width * 0.5f - 208, 14, 416, 104), space);
            }

        }
        else if (showDrawHint)
        {
            hintString = drawHint;

        }
        else
        {
            // With no flag set, nothing is drawn.
            return;
        }

        GUI.depth = 1;

        gsBack.normal.textColor = Color.white;
        // A white copy 4 pixels higher sits behind the black text. The icon hints leave hintString
        // empty, so their text fields are blank.
        Rect backPos = new Rect(offset.x, offset.y - 4, 50, 50);
        GUI.TextField(backPos, hintString, gsBack);

        gs.normal.textColor = Color.black;
        Rect pos = new Rect(offset.x, offset.y, 50, 50);
        GUI.TextField(pos, hintString, gs);
    }
}
