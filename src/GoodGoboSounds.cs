/*
 * When the Friend enters EXPLAINING, one random yell plays through Audio. wait blocks repeats
 * until the state changes, the object is re-enabled or PlayASound is called.
 */
using UnityEngine;

public class GoodGoboSounds : MonoBehaviour {
    public AudioClip goboWalk;
    public AudioClip[] goboYell = new AudioClip[5];

    string mode = "walk";
    Friend friend;
    Audio audioScript;
    bool wait = false;

	void Start () {
        audioScript = (Audio)GetComponent(typeof(Audio));
        friend = (Friend)gameObject.GetComponent(typeof(Friend));
    }

    void OnEnable() {
        wait = false;
    }

    void Update () {
        if (friend.state == Friend.States.EXPLAINING && !wait) {
            audio.clip = goboYell[UnityEngine.Random.Range(0, goboYell.Length)];
            audioScript.PlaySound();
            wait = true;
        }

        if ((friend.state != Friend.States.EXPLAINING)) {
            wait = false;
        }
    }

    public void PlayASound() {
        wait = false;
    }
}
