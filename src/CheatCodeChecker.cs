using UnityEngine;
using System.Collections;

/// <summary>
/// Each update loop when the game is running, this component records which directions have been pressed.
/// The inputs are stored and checked against the cheat code list. If an entry in the list
/// matches the stored input, CheckCode returns true. This check is added to major
/// components and they then perform the associated cheat.
/// </summary>
public class CheatCodeChecker : MonoBehaviour {
    /// <summary>
    /// Filled lazily by CheckCode on first use; until then all three lists are empty.
    /// </summary>
    public static System.Collections.ArrayList unlockAllCheatCode = new System.Collections.ArrayList(); //12 Key Sequence
    public static System.Collections.ArrayList fullInkCheatCode = new System.Collections.ArrayList(); //7 Key Sequence
    public static System.Collections.ArrayList nextCheckpointCheatCode = new System.Collections.ArrayList(); //7 Key Sequence

    /// <summary>
    /// Shared static input buffer: a successful CheckCode clears it for every caller.
    /// </summary>
    private static System.Collections.ArrayList cheatCodeInput = new System.Collections.ArrayList();
    private static float lastInputTime = 0;

    private static float lastVerticalAxis = 0;
    private static float lastHorizontalAxis = 0;

	void Start () {
	}
	
	void Update () {
	}

    private static void CreateCodes() {
        unlockAllCheatCode.Add("up");
        unlockAllCheatCode.Add("up");
        unlockAllCheatCode.Add("right");
        unlockAllCheatCode.Add("up");
        unlockAllCheatCode.Add("up");
        unlockAllCheatCode.Add("down");
        unlockAllCheatCode.Add("up");
        unlockAllCheatCode.Add("up");
        unlockAllCheatCode.Add("left");
        unlockAllCheatCode.Add("down");
        unlockAllCheatCode.Add("right");
        unlockAllCheatCode.Add("up");

        nextCheckpointCheatCode.Add("right");
        nextCheckpointCheatCode.Add("right");
        nextCheckpointCheatCode.Add("down");
        nextCheckpointCheatCode.Add("right");
        nextCheckpointCheatCode.Add("right");
        nextCheckpointCheatCode.Add("left");
        nextCheckpointCheatCode.Add("right");

        fullInkCheatCode.Add("left");
        fullInkCheatCode.Add("left");
        fullInkCheatCode.Add("right");
        fullInkCheatCode.Add("right");
        fullInkCheatCode.Add("left");
        fullInkCheatCode.Add("left");
        fullInkCheatCode.Add("up");
    }

    private static string arraylistContentToString(System.Collections.ArrayList _arr) {
        string tempStr = "";

        for (int i = 0; i < _arr.Count; i++) {
            // Joins the entries with no separator.
            tempStr += _arr[i].ToString();
        }

        return tempStr;
    }

    /// <summary>
    /// Must be called once per frame by some other component; the Update here is empty.
    /// </summary>
    public static void UpdateCheatCodePC() {
        //Clear the cheat code input if there hasn't been a keypress in the last two secondss.
        if (Time.realtimeSinceStartup - lastInputTime > 2.0f) {
            cheatCodeInput.Clear();
        }

        //NOTE: Only the beginning of the keypress is stored, not the release.
        if (Input.GetAxis("Vertical") > 0 && lastVerticalAxis == 0) {
            lastInputTime = Time.realtimeSinceStartup;
            cheatCodeInput.Add("up");
        } 
        if (Input.GetAxis("Vertical") < 0 && lastVerticalAxis == 0) {
            lastInputTime = Time.realtimeSinceStartup;
            cheatCodeInput.Add("down");
        }

        if (Input.GetAxis("Horizontal") > 0 && lastHorizontalAxis == 0) {
            lastInputTime = Time.realtimeSinceStartup;
            cheatCodeInput.Add("right");
        }
        if (Input.GetAxis("Horizontal") < 0 && lastHorizontalAxis == 0) {
            lastInputTime = Time.realtimeSinceStartup;
            cheatCodeInput.Add("left");
        }

        // The axes are read again here, so the stored values can differ slightly from those tested
        // above.
        lastHorizontalAxis = Input.GetAxis("Horizontal");
        lastVerticalAxis = Input.GetAxis("Vertical");
    }

    //Given a cheat code from the cheat list, check it agains the cheat code input. If the code is 
    //valid, true is returned so the calling script can perform its cheat.
    public static bool CheckCode(System.Collections.ArrayList code) {
        // Rebuilds the lists only if one of them is empty; if callers clear one, the others get
        // duplicate entries.
        if(unlockAllCheatCode.Count == 0 || fullInkCheatCode.Count == 0 || nextCheckpointCheatCode.Count == 0) {
            CreateCodes();
        }

        //If the arraylists don't have the same number of elements, they don't match, so
        //return false.
        if (cheatCodeInput.Count != code.Count) {
            return false;
        }

        //If we're still here, the arraylists are of the same size, so each element needs to be checked.
        bool cheatSucess = true;
        for (int i = 0; i < code.Count; i++) {
            // The object != compares references, which gives string equality here only because
            // equal literals are interned.
            if (code[i] != cheatCodeInput[i]) {
                cheatSucess = false;
                break;
            }
        }

        //Clear the cheat code if the code matched.
        if (cheatSucess) {
            cheatCodeInput.Clear();
        }

        return cheatSucess;
    }
}
