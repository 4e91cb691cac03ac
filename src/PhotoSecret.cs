/// <summary>
/// Reveals a hidden pickup when the player stands idle inside this trigger long enough.
/// </summary>
public class PhotoSecret : UnityEngine.MonoBehaviour {
    public UnityEngine.GameObject secret;
    public UnityEngine.GameObject secretParticles;
    public UnityEngine.GameObject flash;
    public UnityEngine.AudioClip sound;
    public int delay = 70;
    public PhotoSecret() {
    }
    private void Start() {
        // The reward stays inactive until the photo condition is met.
        Tools.DeActivateObjectAndChildren(secret);
    }
    private void OnTriggerStay(UnityEngine.Collider other) {
        // The idle time must exceed delay, 70 by default, in the units subStateDuration counts.
        if ((UnityEngine.Object)((UnityEngine.Component)other).gameObject == (UnityEngine.Object)GameHandler.instance.max && GameHandler.instance.maxScript.state.subState == MaxStates.SubStates.ON_GROUND_IDLE && GameHandler.instance.maxScript.state.subStateDuration > delay) {
            UnityEngine.Object.Instantiate((UnityEngine.Object)secretParticles, GameHandler.instance.max.transform.position, UnityEngine.Quaternion.AngleAxis(0f, UnityEngine.Vector3.forward));
            UnityEngine.Object.Instantiate((UnityEngine.Object)flash, GameHandler.instance.max.transform.position, UnityEngine.Quaternion.AngleAxis(180f, UnityEngine.Vector3.up));
            Tools.MakeSoundObject(base.transform.position, sound, 150);
            Tools.ActivateObjectAndChildren(secret);
            UnityEngine.Rigidbody secretBody = secret.rigidbody;
            UnityEngine.Vector3 launch = new UnityEngine.Vector3(0f, 50f, 0f);
            secretBody.velocity = launch;
            // Removing only this component makes the reward fire once while the trigger object
            // stays.
            UnityEngine.Object.Destroy((UnityEngine.Object)this);
        }
    }
}
