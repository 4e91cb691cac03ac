/*
 * When an object with a Max component collides, spawns an object at that object's position whose
 * EmitEffectSound plays pickupSoundClip on the next metronome tick.
 */
using UnityEngine;
public class InkPickupSound : MonoBehaviour {
    public AudioClip pickupSoundClip;

    void OnCollisionEnter(Collision other) {
        if (other.gameObject.GetComponent(typeof(Max)) != null) {
            GameObject newGO = new GameObject("inkpickupSoundEffect");
            EmitEffectSound eff = (EmitEffectSound)newGO.AddComponent("EmitEffectSound");
            eff.audio.clip = pickupSoundClip;
            eff.audio.playOnAwake = false;
            newGO.transform.position = other.gameObject.transform.position;
        }
    }
}
