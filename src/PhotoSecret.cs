/*
 * Reveals a hidden object once the player character has stood idle on the ground inside this
 * trigger for longer than delay. It spawns particles and a flash at the character, plays the
 * sound, activates the secret and launches it upward at 50 units per second. It then removes this
 * component, so it can fire only once.
 */
using UnityEngine;

public class PhotoSecret : MonoBehaviour {
    public GameObject secret;
    public GameObject secretParticles;
    public GameObject flash;
    public AudioClip sound;
    public int delay = 70;
    private void Start() {
        Tools.DeActivateObjectAndChildren(secret);
    }
    private void OnTriggerStay(Collider other) {
        if (other.gameObject == GameHandler.instance.max && GameHandler.instance.maxScript.state.subState == MaxStates.SubStates.ON_GROUND_IDLE && GameHandler.instance.maxScript.state.subStateDuration > delay) {
            Instantiate(secretParticles, GameHandler.instance.max.transform.position, Quaternion.AngleAxis(0f, Vector3.forward));
            Instantiate(flash, GameHandler.instance.max.transform.position, Quaternion.AngleAxis(180f, Vector3.up));
            Tools.MakeSoundObject(transform.position, sound, 150);
            Tools.ActivateObjectAndChildren(secret);
            secret.rigidbody.velocity = new Vector3(0f, 50f, 0f);
            Destroy(this);
        }
    }
}
