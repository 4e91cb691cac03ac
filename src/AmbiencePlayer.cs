/*
 * Builds three child objects at this object's origin when it wakes. Each holds a looping
 * AudioSource with rolloffFactor 0, so distance from the listener does not lower it. The first
 * plays ambienceClip at once at ambienceVol. The other two get no clip and stay silent until
 * EnviromentSoundTrigger finds them by the names ambience2 and ambience3.
 */
using UnityEngine;

public class AmbiencePlayer : MonoBehaviour {
    public AudioClip ambienceClip;
    public float ambienceVol = 0.8f;
	void Awake () {
        GameObject player = new GameObject("ambience1");
        player.transform.parent = this.transform;
        player.transform.localPosition = new Vector3(0, 0, 0);
        player.AddComponent("AudioSource");
        player.audio.clip = ambienceClip;
        player.audio.loop = true;
        player.audio.volume = ambienceVol;
        player.audio.rolloffFactor = 0;
        // A source added at run time has no clip yet when it wakes, so it is started here.
        player.audio.Play();

        GameObject player2 = new GameObject("ambience2");
        player2.transform.parent = this.transform;
        player2.transform.localPosition = new Vector3(0, 0, 0);
        player2.AddComponent("AudioSource");
        player2.audio.loop = true;
        player2.audio.rolloffFactor = 0;
        player2.audio.playOnAwake = false;

        GameObject player3 = new GameObject("ambience3");
        player3.transform.parent = this.transform;
        player3.transform.localPosition = new Vector3(0, 0, 0);
        player3.AddComponent("AudioSource");
        player3.audio.loop = true;
        player3.audio.rolloffFactor = 0;
        player3.audio.playOnAwake = false;
	}	
}
