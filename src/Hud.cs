/*
 * Draws the pickup counter text and tints a three-segment bulb mesh. Start clears the bulb and
 * adjusts the HUD and pickup-holder positions for 4:3 and 16:10 screens. OnGUI draws the text only
 * while in game, as a white copy 4 pixels higher behind black text.
 */
using UnityEngine;

public class Hud : MonoBehaviour
{
    public int depth;
    public Vector2 pos;
    public string text = "0 / 0";
    public GUIStyle gs = new GUIStyle();
    public GUIStyle gsBack = new GUIStyle();
    public Texture2D tex;
    public float lightInBulp;
    public PickupTempHolder pickupHolder;
    float mem1FreeBlock;
    float mem2FreeBlock;

    // Use this for initialization
    void Start()
    {
        SetLight(0);
        // Each aspect gets its own hand-set offsets; any other aspect keeps the scene layout.
        if (GameHandler.instance.camScroller.Is4x3())
        {
            transform.localPosition += new Vector3(8, 1, 0);
            transform.localScale = new Vector3(0.8f, 0.8f, 0.8f);
            pickupHolder.transform.parent.localPosition = new Vector3(-77.92f, 61.91f, 260f);

            // On a 600-pixel-high screen the text sits at y = 90.
            pos.y = Screen.height * 0.15f;
        }
        else if (GameHandler.instance.camScroller.Is16x10())
        {
            transform.localPosition += new Vector3(3, 0, 0);
            pickupHolder.transform.parent.localPosition = new Vector3(-76.9f, 45f, 203f);

            pos.y = Screen.height * 0.175f;
        }
        else
        {
            pos.y = Screen.height * 0.175f;
        }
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

        GUI.depth = depth;
        // Hides the caret and selection, so the text fields look like plain labels.
        GUI.skin.settings.cursorFlashSpeed = 0.0f;
        GUI.skin.settings.selectionColor = new Color(0, 0, 0, 0);
        GUI.skin.settings.cursorColor = new Color(0, 0, 0, 0);


        gsBack.normal.textColor = Color.white;
        Rect posBack = new Rect(pos.x, pos.y - 4, 50, 50);
        GUI.TextField(posBack, text, gsBack);


        gs.normal.textColor = Color.black;
        Rect posFront = new Rect(pos.x, pos.y, 50, 50);
        GUI.TextField(posFront, text, gs);

    }

    /// <summary>
    /// Fills three bulb segments in turn from amount in 0..1: e.g. 0.5 gives segment 1 full, segment 2
    /// alpha 0.51, segment 3 off. Needs at least four materials; index 0 is untouched.
    /// </summary>
    public void SetLight(float amount)
    {
        lightInBulp = amount;
        if (amount < 0.33f)
        {
            renderer.materials[1].color = new Color(1, 1, 1, lightInBulp * 3);
            renderer.materials[2].color = new Color(1, 1, 1, 0);
            renderer.materials[3].color = new Color(1, 1, 1, 0);
        }
        else if (amount < 0.66f)
        {
            renderer.materials[1].color = new Color(1, 1, 1, 1);
            renderer.materials[2].color = new Color(1, 1, 1, (lightInBulp - 0.33f) * 3);
            renderer.materials[3].color = new Color(1, 1, 1, 0);
        }
        else
        {
            renderer.materials[1].color = new Color(1, 1, 1, 1);
            renderer.materials[2].color = new Color(1, 1, 1, 1);
            renderer.materials[3].color = new Color(1, 1, 1, ((lightInBulp - 0.66f) * 3));
        }
    }
}
