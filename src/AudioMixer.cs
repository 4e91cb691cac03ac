/*
 * Holds the level settings and one linear fade timed in real time, so the fade also runs while
 * Time.timeScale is 0. startFade records a start value, the change and a start time, and getVolume
 * interpolates between them. With noMusic set, fades are ignored and getVolume returns 0.
 */
using UnityEngine;

// Calculates the volume of the sounds in the game levels
public class AudioMixer : MonoBehaviour {

    public float EfxLvl = 1.0f;
    public float MusicLvl = 0.7f;
    public float MasterLvl = 1.0f;

    public static AudioMixer instance;

    float valueStart;
    float valueInterval;
    float value;

    float timeStart;
    float timeInterval;
    float oldMusicLvl;

    public bool run = true;

    public bool noMusic = false;

    void Awake() {
      
        instance = this;
        // Awake overrides the inspector MusicLvl with 0.8, then fades from 0 to it over 0.01 s.
        MusicLvl = 0.8f;
        if (noMusic) {
            MusicLvl = 0.0f;
        }
        Instance.startFade(0, MusicLvl, 0.01f);
    }

    void Update() {
        if (noMusic) {
            MusicLvl = 0.0f;
        }
    }

    public static AudioMixer Instance { get {
            return instance;
        } }

    public void startFade(float _startValue, float _endValue, float _time) {
        if (noMusic) {
            return;
        }
        valueStart = _startValue;
        valueInterval = _endValue - _startValue;

        timeStart = Time.realtimeSinceStartup;
        timeInterval = _time;
    }

    public float getVolume() {
        if (noMusic) {
            return 0.0f;
        }
        if (Time.realtimeSinceStartup > timeStart + timeInterval) {
            return valueStart + valueInterval;
        }
        // For example, a fade from 0.8 to 0.7 over 0.5 s returns 0.75 after 0.25 s.
        return valueStart + valueInterval * (Time.realtimeSinceStartup - timeStart)/ timeInterval;
        
    }
}
