/*
 * Times outro sound cues from the camera animation "Take 001". maxPew, monsterLaugh and zoomOut
 * each play on an added AudioSource while the animation time is inside their window and that
 * source is idle. Credits start 14 real seconds after Start. When the object's own AudioSource
 * stops, it switches to looping loopAfterOutroMusic.
 */
using UnityEngine;

public class OutroSounds : MonoBehaviour {
    public AudioClip maxPew;
    public AudioClip monsterLaugh;
    public AudioClip zoomOut;
    public OutroHandler oh;
    float startTime;
    bool atLeastSecondUpdate = false;
    public AudioClip loopAfterOutroMusic;

    AnimationState cameraFly;
    AudioSource efxSound;

    void Start () {
        startTime = Time.realtimeSinceStartup;
        efxSound = (AudioSource)gameObject.AddComponent(typeof(AudioSource));
        efxSound.playOnAwake = false;
        cameraFly = animation["Take 001"];
    }

    void Update () {

        if (cameraFly.time > 2.5f && cameraFly.time < 3.0f && !efxSound.isPlaying) {
            efxSound.clip = maxPew;
            efxSound.Play();
        }

        if (cameraFly.time > 6.2f && cameraFly.time < 6.5f && !efxSound.isPlaying) {
            efxSound.clip = monsterLaugh;
            efxSound.Play();
        }


        if (cameraFly.time > 8.0f && cameraFly.time < 9.0f && !efxSound.isPlaying) {
            efxSound.clip = zoomOut;
            efxSound.Play();
        }

        if (Time.realtimeSinceStartup - startTime > 14.0f && !oh.creditsStarted) {
            oh.StartCredits();
        }

        // The switch to the loop is only checked from the second Update on, never on the first
        // frame.
        if (!audio.isPlaying && atLeastSecondUpdate) {
            Debug.Log("STARTING OUTRO MUSIC LOOP");
            audio.loop = true;
            audio.clip = loopAfterOutroMusic;
            audio.Play();
        }
        atLeastSecondUpdate = true;
    }
}
