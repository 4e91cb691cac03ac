/*
 * Keeps game-wide settings: static flags for cheat-like modes and the chosen language. The
 * language is read from PlayerPrefs once in Awake and kept on an object that survives scene loads.
 */
using UnityEngine;

public class SettingsHandler : MonoBehaviour {

	public static SettingsHandler instance;
    public static bool fullMarker;
    public static bool superMax;
    public static bool speedMode;

    private static bool cheatCodeEntered = false;

    public bool isJAP;
    public int LANGUAGE = -1;

    public enum Language
    {
        ENGLISH = 0,
        FRENCH = 1,
        ITALIAN = 2,
        GERMAN = 3,
        SPANISH = 4,
        DUTCH = 5,
        DANISH = 6,
        SWEDISH = 7,
    };

    void Awake()
    {
        instance = this;

        string str = PlayerPrefs.GetString("language");
        // No stored value means no language has been chosen yet (-1). An unparsable string leaves
        // LANGUAGE at 0, because int.TryParse writes 0 on failure.
        if (str == null || str == "")
        {
            LANGUAGE = -1;
        }
        else
            int.TryParse(str, out LANGUAGE);

        DontDestroyOnLoad(gameObject);
    }

    public static void HandleCheatCodeEntered()
    {
        if (cheatCodeEntered)
            return;

        // Once set, the flag stays on; nothing here clears it.
        cheatCodeEntered = true;
    }

    public static bool IsCheatCodeEntered()
    {
        return cheatCodeEntered;
    }

    public static bool Cheating()
    {
        // Any one active mode, or the cheat code, counts as cheating.
        if(superMax == true || speedMode == true || fullMarker == true || IsCheatCodeEntered())
            return true;

        return false;
    }

    public static int GET_LANGUAGE()
    {
        // 0 is ENGLISH, so lookups indexed by language still work before any instance exists or
        // a language is chosen (-1).
        if (instance == null || instance.LANGUAGE == -1)
            return 0;

        return instance.LANGUAGE;
    }
}
