/*
 * Plays one AudioSource at a volume that falls off linearly with distance to a listener transform,
 * measured in the x-y plane only. Other scripts ask for sound by setting play or by calling
 * PlaySound and StopSound. Each Update then starts the source, clears play for one-shots and,
 * every third frame, recomputes the volume. Playback stops while Time.timeScale is 0, and looping
 * sources stopped that way start again once time runs.
 */
using System;
using UnityEngine;

public class Audio : MonoBehaviour {

    public AudioSource audioSource;
    public Transform audioListener;
    
    public bool play;

    public int soundDist = 200;

    public float volume = 1.0f;
    public bool looping = true;
    public bool randomPitch;
    public float pitchRandomness;

    public bool autoPlay;

    Transform thisTransform;

    bool wasPlaying;
    bool isStarted;
    public bool externalControl = false;
    int count = 0;
    int ignoreCountTo = 3;
    
    bool firstPlay = true;

    void Start () {
        // Both inspector values are raised before use; for example, soundDist 200 and volume 1.0
        // become 250 and 1.2.
        volume += 0.2f;
        soundDist += 50;
        if(!audioSource) {
            // The object's own AudioSource is taken only when it is the sole one and this is the
            // sole Audio on the object. If the object has no AudioSource at all, one is added.
            if(GetComponents(typeof(AudioSource)).Length < 2 && GetComponents(this.GetType()).Length < 2) {
                audioSource = audio;
            }
            if(!audio) {
                audioSource = (AudioSource)gameObject.AddComponent(typeof(AudioSource));
            }
        }
    

        if(audioSource)
        {
            audioSource.volume = 0;
            audioSource.loop = looping;
        }

        if(audioSource != null && audioSource.clip)
        {
            if(looping) {
                audioSource.time = UnityEngine.Random.Range(0, audioSource.clip.length);
            }
            
            if (randomPitch)
            {
                // The difference of two draws in 0..pitchRandomness, plus 1, gives a pitch between
                // 1 - pitchRandomness and 1 + pitchRandomness, for example 0.9 to 1.1 for 0.1.
                audioSource.pitch = (UnityEngine.Random.Range(0, pitchRandomness) - UnityEngine.Random.Range(0, pitchRandomness) + 1);
            }
        }

        thisTransform = transform;
        if(!audioListener) {
            Component audioListenerTMP = GameHandler.instance.audioListener;
            if(audioListenerTMP) {
                audioListener = audioListenerTMP.gameObject.transform;
            }

        }
        
    }

    public void SetSoundDist(int dist) {
        soundDist = dist;
    }

    public void SetLooping(bool loop) {
        looping = loop;
    }


    public void OnEnable() {
        if (audioSource != null) {
            // After the first play, re-enabling drops the volume to 0, so the level is rebuilt by
            // CalculateVolume rather than kept from before.
            if (!firstPlay) {
                audioSource.volume = 0;
            }
        }
    }

    void Update ()
    {
        try {
            // Nothing runs for the first half second after a level loads. Nothing runs either
            // until the handler, metronome, source, clip and listener all exist and the clip is
            // ready.
            if (Time.timeSinceLevelLoad < 0.5f) {
                return;
            }

            if (GameHandler.instance == null || Metronom.getInstance() == null) {
                return;
            }

            if (audioSource == null || audioSource.clip == null || audioListener == null) {
                return;
            }

            if (!audioSource.clip.isReadyToPlay) {
                return;
            }

            SetLooping();
            HandleFreezeMode();

            if (Application.isPlaying && audioSource && audioListener) {
                CalculateVolume();

                if (play && ! audioSource.isPlaying) {
                    audioSource.Play();
                    firstPlay = false;
                }

                // A one-shot clears play once it has started, so it is heard once, unless
                // externalControl is set; PlaySound then clears it after the clip length.
                if (audioSource.isPlaying && !externalControl && !looping)
                {
                    play = false;
                }

                if (autoPlay && firstPlay && volume > 0.0f) {
                    audioSource.Play();
                    play = true;
                    firstPlay = false;
                }
            }
        }
        catch (DivideByZeroException ex) {
            Debug.Log(gameObject.name + "exeption in audio update " + ex.ToString());
        }

        
    }


    private void SetLooping() {
        if (audioSource.loop != looping) {
            audioSource.loop = looping;
        }
    }
    private void HandleFreezeMode() {
        if (audioSource == null)
            return;

        // With time frozen, a playing source is stopped and remembered. After time resumes, a
        // looping one is restarted, and isStarted keeps that restart to once per freeze.
        if (Time.timeScale == 0.0f) {
            if (audioSource.isPlaying) {
                play = false;
                audioSource.Stop();
                wasPlaying = true;
                isStarted = false;
            }
        }
        else {
            if (wasPlaying) {
                if (!audioSource.isPlaying && looping && !isStarted) {
                    play = true;
                    audioSource.Play();
                    isStarted = true;
                }
            }
        }
    }
    private void CalculateVolume() {
        try {
            count++;

            if (count % ignoreCountTo != 0) {
                return;
            }

            Vector2 myVec = new Vector2(thisTransform.position.x, thisTransform.position.y);
            Vector2 listenerVec = new Vector2(audioListener.position.x, audioListener.position.y);
            float dist = Vector2.Distance(myVec, listenerVec);

            if (soundDist == 0) {
                return; //dont continue to calculate it. Sound dist hasnt been set, so keep last value
            }

            if (audioSource != null && audioSource.clip != null && audioSource.isPlaying) {
                // Volume is (1 - dist / soundDist) * volume, clamped to 0..1. With soundDist 250
                // and volume 1.2, a distance of 100 gives 0.72, and 250 or more gives 0. The value
                // is only written while the source plays.
                float tmpVol = (((dist / soundDist) * -1) + 1) * volume;
                audioSource.volume = Mathf.Clamp(tmpVol, 0.0f, 1.0f);
            }
        }
        catch (DivideByZeroException ex) {
            Debug.Log(gameObject.transform.parent.name + "  / " + gameObject.name + "  division by zero exception " + ex.ToString());
        }
    }

    public void PlaySound() {
        if (looping) {
            play = true;
        }

        this.play = true;
        // For a one-shot, Tools.Invoke is asked to call StopAfterPlay after the clip length, which
        // clears play even with externalControl set. The clip is read from the object's own
        // AudioSource.
        if (!looping && audio.clip) {
            Tools.Invoke("StopAfterPlay", audio.clip.length, gameObject);
        }
    }

    public void StopAfterPlay() {
        play = false;
    }
    public void StopSound() {
        play = false;
        audioSource.Stop();
    }

}
