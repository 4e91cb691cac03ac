/*
 * Destroys its object once its AudioSource has played and then stopped.
 */
using UnityEngine;

public class KillAfterPlay : MonoBehaviour {
    bool hasPlayed = false;

    void Update() {
        if (!audio.isPlaying && hasPlayed) {
            Destroy(gameObject);
        }

        if (audio.isPlaying) {
            hasPlayed = true;
        }
    }

}
