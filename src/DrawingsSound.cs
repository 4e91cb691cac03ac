/*
 * Plays impact and fall sounds for a physics object with an AudioSource on it or on a child. A
 * collision faster than hardHitVel only records the contact point and a sound taken from the
 * struck object. The next Update plays hardHit and that sound there and stops any fall sound. A
 * fall sound starts when downward speed passes 35 and stops once vertical speed is above -1.
 */
using UnityEngine;

public class DrawingsSound : MonoBehaviour {
    AudioSource fallSoundHolder;
    Pen thePen;


    public bool ignoreSound;

    bool hit = false;
    Vector3 colPos;
    float vol = 1.0f;
    AudioClip clip;
    AudioClip hitObjectSound;
    bool playFallSound = false;
    AudioClip fallSound;
    AudioClip hardHit;
    public int minImpactVel = 2;
    float hitVel = 0;

    public int hardHitVel = 20;
    public int colissionVelDivider = 100;
    float rndPitch = 1.0f;

    void Awake() {
         
    }

   int extremeFall = -25;
   public float rollOffVal = 0.02f;
   public bool dynamicVol = true;
   public float maxVol = 1.0f;

    void Start () {
	    // The fall sound plays through the first AudioSource found on this object or its children.
	    // If there is none, Update removes this component.
	    fallSoundHolder = (AudioSource)GetComponentInChildren(typeof(AudioSource));
        thePen = GameHandler.instance.penScript;
        if (GameHandler.instance != null) {
            ignoreSound = GameHandler.instance.disableSoundsOnDrawings;
        }
        fallSound = thePen.drawingAttributes.fallSound;
        hardHit = thePen.drawingAttributes.hardHit;

    }

    void Update () {
        if (ignoreSound) {
            return;
        }

        if (fallSoundHolder == null) {
            Destroy(this);
            return;
        }

        if (hit) {
            if (playFallSound) {
                fallSoundHolder.Stop();
                playFallSound = false;
            }
            

            // A contact point with a NaN x is not passed to PlayClipAtPoint.
            if (float.IsNaN(colPos.x)) {
                return;
            }

            try {
                AudioSource.PlayClipAtPoint(hardHit,  colPos, 1.0f);
            }
            catch (System.DivideByZeroException) {
                Debug.Log("DivideByZeroException");
            }

            if (hitObjectSound != null) {
                if (float.IsNaN(colPos.x)) {
                    return;
                }

                try {
                    AudioSource.PlayClipAtPoint(hitObjectSound, colPos, 1.0f);
                }
                catch (System.DivideByZeroException) {
                    Debug.Log("DivideByZeroException");
                }
            }
            
            hit = false;
        }
            
        if (fallSoundHolder && fallSoundHolder.clip && gameObject.rigidbody && thePen.drawingAttributes.fallSound) {
            Vector3 v = gameObject.rigidbody.velocity;

            // playFallSound marks a fall sound started here, so the stop check below only stops
            // sounds this script began.
            if (v.y < -35.0f && !fallSoundHolder.isPlaying && !playFallSound) {
               
                fallSoundHolder.Play();
                playFallSound = true;
            }
        }

        if (fallSoundHolder && fallSoundHolder.clip && gameObject.rigidbody) {
            if (gameObject.rigidbody.velocity.y > -1.0f && playFallSound) {
                fallSoundHolder.Stop();
                playFallSound = false;
            }
        }
	}

    void OnCollisionEnter(Collision collision) {
        if (ignoreSound) {
            return;
        }
  
        if (hardHit != null) {
            if (collision.relativeVelocity.magnitude > hardHitVel) {
                hit = true;
                // hitVel is the relative speed divided by 150 and clamped to 0..1; for example, 60
                // gives 0.4.
                hitVel = collision.relativeVelocity.magnitude/150;
                hitVel = Mathf.Clamp(hitVel, 0.0f, 1.0f);
                colPos = collision.contacts[0].point;
                // The walk sound comes from the first ObjectAttributes found on the struck
                // transform or its nearest ancestor. A sound found on an earlier hit is kept when
                // none is found now.
                Transform parent = collision.transform;
                ObjectAttributes attributes = (ObjectAttributes)parent.GetComponent(typeof(ObjectAttributes));
                parent = parent.parent;

                while(attributes == null && parent != null) {
                    attributes = (ObjectAttributes)parent.GetComponent(typeof(ObjectAttributes));
                    parent = parent.parent;
                }

                if (attributes != null && attributes.walkSound != null) {
                    hitObjectSound = attributes.walkSound;
                }
            } 
        }
    }
}
