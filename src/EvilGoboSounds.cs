/*
 * Turns Enemy state changes into sounds. mode remembers the last state acted on, so the walk loop
 * or a yell starts once per change, and only in game and not frozen. Death plays goboDie with
 * PlayClipAtPoint, which outlives this object, before the object is destroyed.
 */
using UnityEngine;

public class EvilGoboSounds : MonoBehaviour {

    public AudioClip goboWalk;
    public AudioClip goboDie;
    public AudioClip[] goboYell = new AudioClip[5];
    string mode = "LOOKING";

    Enemy enemy;
    Audio audioScript;
    
    void Start () {
        enemy = (Enemy)gameObject.GetComponent(typeof(Enemy));
        audioScript = (Audio)GetComponent(typeof(Audio));
    }

    void Update () {
        if (GameHandler.instance == null) {
            return;
        }
        if (enemy.state == Enemy.States.DEAD) {
            mode = "DEAD";
            AudioSource.PlayClipAtPoint(goboDie, transform.position);
            Destroy(transform.gameObject);
        }

        if (enemy.state == Enemy.States.WALKING && mode != "WALKING" && GameHandler.instance.inGame && !GameHandler.instance.freezeMode) {           
            mode = "WALKING";
            audio.clip = goboWalk;
            audioScript.looping = true;
            audioScript.PlaySound();
        }

        if (enemy.state == Enemy.States.PROTECTED && mode != "LOOKING" && GameHandler.instance.inGame && !GameHandler.instance.freezeMode) {
            mode = "LOOKING";
            // The int overload of Random.Range excludes its upper bound, so any goboYell entry can
            // be picked.
            audio.clip = goboYell[UnityEngine.Random.Range(0, goboYell.Length)];
            audioScript.looping = false;
            audioScript.PlaySound();
        }

    }
}
