/*
 * Runs an ambience zone for GameHandler.instance.max. On entry, the zone's clip goes onto one of
 * two shared looping players found as ambience2 and ambience3, the target volume becomes
 * soundVolume + 0.2, and music fades to 0.7 over half a second. On exit the target drops to 0 and
 * music fades back to MusicLvl. Update steps the volume toward the target and frees the player
 * when both reach 0.
 */
using UnityEngine;

public class EnviromentSoundTrigger : MonoBehaviour {
    public float soundVolume;

    public GameObject ambiencePlayer2;
    public GameObject ambiencePlayer3;
    AudioSource[] audioSources = new AudioSource[2];
    
    public bool active = false;
    float actSoundVol = 0.01f;
    int activeClip = -1;
    void Start () {

        ambiencePlayer2 = GameObject.Find("ambience2");
        ambiencePlayer3 = GameObject.Find("ambience3");


        if(ambiencePlayer2 == null || ambiencePlayer3 == null) {
            return;
        }

        audioSources[0] = ambiencePlayer2.audio;
        audioSources[1] = ambiencePlayer3.audio;
        


        for (int i = 0; i < audioSources.Length; i++) {
            audioSources[i].volume = 0.0f;
            audioSources[i].loop = true;
        }
        // This object's own AudioSource only carries the clip. It is stopped so the zone is heard
        // only through the shared player.
        audio.playOnAwake = false;
        audio.Stop();

    }
	
	
	void Update () {

        if (active) {
            if (activeClip != -1) {
                // Once faded out after exit, the player is stopped and its clip cleared, so
                // another zone can take the first player again.
                if (audioSources[activeClip].volume <= 0.0f && actSoundVol == 0.0f) {
                    audioSources[activeClip].Stop();
                    audioSources[activeClip].clip = null;
                    active = false;
                    activeClip = -1;
                    return;
                }

                // Steps happen once per frame, up by 0.01 and down by 0.03; for example, reaching
                // 0.7 from 0 takes 70 frames.
                if (audioSources[activeClip].volume < actSoundVol) {
                    audioSources[activeClip].volume += 0.01f;
                }

                if (audioSources[activeClip].volume > actSoundVol) {
                    audioSources[activeClip].volume -= 0.03f;
                }
            }
        }
    }

    void OnTriggerEnter(Collider collider) {
        if(collider.gameObject == GameHandler.instance.max) {
            active = true;

            // A zone that still holds a player (fading out) takes it back; else the first player
            // is used when free, otherwise the second, which may replace another zone's clip.
            if (activeClip == 0 || (activeClip == -1 && audioSources[0].clip == null)) {
                audioSources[0].clip = audio.clip;
                activeClip = 0;
            }
            else {
                audioSources[1].clip = audio.clip;
                activeClip = 1;
            }

            if (!audioSources[activeClip].audio.isPlaying) {
                if (audioSources[activeClip].clip != null) {
                    audioSources[activeClip].Play();
                }
            }
            actSoundVol = this.soundVolume + 0.2f;

            AudioMixer.Instance.startFade(AudioMixer.Instance.MusicLvl, 0.7f, 0.5f);
        }
    }
    void OnTriggerExit(Collider collider) {
        if(collider.gameObject == GameHandler.instance.max) {
            actSoundVol = 0.0f;
            AudioMixer.Instance.startFade(0.7f, AudioMixer.Instance.MusicLvl, 0.5f);
        }
    }
    public void OnDrawGizmos() {
        Gizmos.DrawIcon(this.transform.position, "soundchanger.tif");
    }

}
