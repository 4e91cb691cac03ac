/*
 * Plays a look-up and look-down animation from a sprite sheet. After a random idle pause, Update
 * steps curFrame up through lookCycle; after another pause it steps the frame back down. Update
 * and the two step methods share curFrame, lastTime and the idle and lookUp flags.
 * OnWillRenderObject passes curFrame to Tools.ShowSpriteFrame only when the frame has changed.
 */
using UnityEngine;

public partial class HangingGoboAnimation : MonoBehaviour {
    private int rowNumber;
    private int colNumber;
    private Vector2 offset;
    private Renderer theRenderer;
    private int curFrame;
    private float lastTime;
    private bool lookUp;
    private GameObject animationPane;
    private Vector3 localPosition;
    private int colCount = 16;
    private int rowCount = 8;
    private int totalCells = 68;
    private int dir = 1;
    private bool idle = true;
    private int prevFrame = -1;
    public AudioClip[] goboSounds = new AudioClip[4];
    private int[] runCycle = new int[]{0, 15};
    private int[] lookCycle = new int[]{36, 40};
    private int[] duckCycle = new int[]{47, 56};
    private int[] liftCycle = new int[]{57, 67};
    private void Start() {
        theRenderer = renderer;
        curFrame = lookCycle[0];
    }
    private void Update() {
        // Random.Range with int arguments returns 3 to 14 and is drawn again every frame, so the
        // pause is re-rolled on each check; it is measured from lastTime, the time of the last
        // frame step.
        if (idle && Time.time - lastTime > Random.Range(3, 15)) {
            idle = false;
        }
        if (!lookUp && !idle) {
            OnLookUp();
        }
        if (lookUp && !idle) {
            OnLookDown();
        }
    }
    private void OnLookUp() {
        if (!audio.isPlaying) {
            audio.clip = goboSounds[Random.Range(0, goboSounds.Length)];
            audio.Play();
        }
        // Steps at most one frame per 0.05 seconds, so going from 36 to 40 takes four steps, a
        // little over 0.2 seconds.
        if (Time.time - lastTime > 0.05) {
            lastTime = Time.time;
            curFrame++;
        }
        if (curFrame >= lookCycle[1]) {
            curFrame = lookCycle[1];
            lookUp = true;
            idle = true;
        }
    }
    private void OnLookDown() {
        if (Time.time - lastTime > 0.05) {
            lastTime = Time.time;
            curFrame--;
        }
        if (curFrame <= lookCycle[0]) {
            curFrame = lookCycle[0];
            lookUp = false;
            idle = true;
        }
    }
    public void OnWillRenderObject() {
        // prevFrame starts at -1, so the first render always sets a frame.
        if (curFrame != prevFrame) {
            SetSpriteAnimation(curFrame, colCount, rowCount, rowNumber, colNumber, totalCells);
        }
        prevFrame = curFrame;
    }

    void SetSpriteAnimation(int index, int colCount, int rowCount, int rowNumber, int colNumber, int totalCells)
    {
        offset = Tools.ShowSpriteFrame(theRenderer.material, index % totalCells, colCount, rowCount, rowNumber, colNumber);
    }
}
