/*
 * Acts as a trigger zone. When GameHandler's max object enters, it sets the Metronom tempo to
 * newTempo and, if a clip is given, swaps the pause music. Start looks up both components by
 * object name.
 */
using UnityEngine;

public class ChangeMusicTempo : MonoBehaviour {
    public int newTempo = 95;
    public AudioClip newPausemusic;

    Metronom metronom;
    MusicLooperWii musicLooper;

    void Start () {
        GameObject soundController = GameObject.Find("soundController");
        metronom = (Metronom) soundController.GetComponent(typeof(Metronom));

        GameObject soundLooper = GameObject.Find("soundLooper");
        musicLooper = (MusicLooperWii)soundLooper.GetComponent(typeof(MusicLooperWii)); 
    }

    void OnTriggerEnter(Collider collider) {
        if (collider.gameObject == GameHandler.instance.max) {
            metronom.ChangeTempo(newTempo);
            if (newPausemusic != null) {
                musicLooper.NewPausemusic(newPausemusic);
            }
        }
    }
}
