/*
 * Plays a one-shot through the Audio component on the first frame where the metronome's
 * beatSub8Counter differs from the last value seen. It then destroys its object after 1.5 times
 * the clip length.
 */
using UnityEngine;


[RequireComponent(typeof(AudioSource), typeof(Audio))]
public class EmitEffectSound : MonoBehaviour {
    Audio audioScript;
    int oldBeatSub8;
    public bool played = false;
	void Start () {
        audioScript = (Audio)gameObject.GetComponent(typeof(Audio));
        oldBeatSub8 = Metronom.getInstance().beatSub8Counter;
    }

    void inkPickupSound() {
        if (audioScript == null)
            return;

        if (Metronom.getInstance()) {
            int tmpBeatSub8 = Metronom.getInstance().beatSub8Counter;

            if (oldBeatSub8 != tmpBeatSub8) {
                if (!played) {
                    played = true;
                    audioScript.PlaySound();
                    // PlaySound runs while looping is still true, so no stop is scheduled. With
                    // looping now false, Audio's Update clears play once the clip starts.
                    audioScript.looping = false;
                    Tools.Invoke("WaitAndDestroy", audio.clip.length * 1.5f, gameObject);
                }
            }

            oldBeatSub8 = tmpBeatSub8;
        }
    }

    public void WaitAndDestroy() {
        Destroy(gameObject);
    }

    void OnDisable() {
        StopAllCoroutines();
    }
	void Update () {
        inkPickupSound();	
	}
}
