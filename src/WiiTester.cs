/*
 * Public fields hold input state for playerNum, namely a position, a direction vector and several
 * button flags, plus tuning values. On any platform other than the Wii player, Start disables the
 * component and deactivates its whole object.
 */
using UnityEngine;

public class WiiTester : MonoBehaviour {

    public int playerNum = 0;
    public Vector2 pos;
    public bool a;
    public bool b;
    public Vector2 directionVec;
    public bool nunC;
    public bool nunZ;
    public bool up;
    public bool down;
    public bool plus;
    public bool minus;

    public float deadZone = 0.15f;
    public float sensitivty = 0.9f;
    bool isConfig;
    public float widthMulti = 0.5f;
    public float heightMulti = 0.5f;
    public int DELETE_ALL_COUNT_TO = 100;
    public int delete_counter = 0;

    void Start () {
        if (Application.platform != RuntimePlatform.WiiPlayer) {
            enabled = false;
            gameObject.active = false;
        }
    }

    void Update () {
     
        GetInput();
    }
    void FixedUpdate() {

        GetInput();
    }
    void GetInput() {
        
    
    }

    public void OnGUI () {
    }
}
