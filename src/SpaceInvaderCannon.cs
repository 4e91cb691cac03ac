/// <summary>
/// Holds drawings that fall into its trigger and fires the newest one straight up after a two
/// second fuse.
/// </summary>
public class SpaceInvaderCannon : UnityEngine.MonoBehaviour {
    public float shootForce = 300f;
    public UnityEngine.GameObject cameraTrigger;
    public UnityEngine.AudioClip cannonBoom;
    public UnityEngine.AudioClip cannonFuse;
    public UnityEngine.GameObject moveSound;
    private CameraChangeTrigger cct;
    public System.Collections.ArrayList shootObjects;
    private UnityEngine.GameObject shootCol;
    private Audio audioScript;
    private bool shooting;
    public UnityEngine.GameObject spawnParticles;
    private FollowTarget2D ft;
    public SpaceInvaderCannon() {
    }
    private void Start() {
        shootObjects = new System.Collections.ArrayList();
        audioScript = (Audio)(object)base.GetComponent(typeof(Audio));
        ft = (FollowTarget2D)(object)base.GetComponent(typeof(FollowTarget2D));
        // Falls back to finding the trigger by name when none is assigned in the inspector.
        if ((UnityEngine.Object)cameraTrigger == (UnityEngine.Object)null) {
            cameraTrigger = UnityEngine.GameObject.Find("Space Camera Trigger");
        }
        cct = (CameraChangeTrigger)(object)cameraTrigger.GetComponent(typeof(CameraChangeTrigger));
    }
    private void Update() {
        // The rolling sound follows the horizontal speed of the followed target, muted below 0.1.
        if ((UnityEngine.Object)moveSound != (UnityEngine.Object)null) {
            if (UnityEngine.Mathf.Abs(((UnityEngine.Component)ft.target).rigidbody.velocity.x) > 0.1f) {
                moveSound.audio.volume = 1f;
            } else {
                moveSound.audio.volume = 0f;
            }
        }
        int i;
        // RemoveAt shifts later items down, so the item after a removed one is not checked until
        // the next frame.
        for (i = 0; i < shootObjects.Count; i++) {
            if (shootObjects[i] == null) {
                shootObjects.RemoveAt(i);
            }
        }
        // With nothing loaded the fuse clip is silenced.
        if (shootObjects.Count == 0) {
            base.audio.Stop();
        }
    }
    public void OnTriggerEnter(UnityEngine.Collider col) {
        if (((UnityEngine.Component)col).gameObject.tag == "Drawings") {
            shootCol = ((UnityEngine.Component)col).gameObject;
            // Drawings without a rigidbody cannot be launched and are removed instead.
            if ((UnityEngine.Object)col.attachedRigidbody != (UnityEngine.Object)null) {
                shootObjects.Add((object)((UnityEngine.Component)col.attachedRigidbody).gameObject);
                Tools.Invoke("Shoot", 2f, base.gameObject, false);
                shooting = true;
                // Sleeping the body keeps it resting in the barrel until the shot.
                col.attachedRigidbody.Sleep();
                base.audio.clip = cannonFuse;
                if ((UnityEngine.Object)audioScript != (UnityEngine.Object)null) {
                    audioScript.PlaySound();
                    audioScript.looping = true;
                }
            } else {
                UnityEngine.Object.Destroy((UnityEngine.Object)((UnityEngine.Component)col).gameObject);
            }
        }
    }
    public void OnTriggerExit(UnityEngine.Collider col) {
        if ((UnityEngine.Object)col.attachedRigidbody == (UnityEngine.Object)null) {
            return;
        }
        // The list is created in Start, so an exit before that returns early.
        if ((object)shootObjects == null || shootObjects.Count == 0) {
            return;
        }
        if (shootObjects.Contains((object)((UnityEngine.Component)col.attachedRigidbody).gameObject)) {
            shootObjects.Remove((object)((UnityEngine.Component)col.attachedRigidbody).gameObject);
        }
        // The fuse sound stops when a loaded drawing leaves before the shot.
        if (shooting) {
            audioScript.StopSound();
            audioScript.looping = false;
        }
    }
    public void Shoot() {
        if (shootObjects.Count == 0) {
            return;
        }
        // Fires the most recently loaded drawing; it is removed from the list even when destroyed
        // or bodiless.
        UnityEngine.GameObject shot = (UnityEngine.GameObject)shootObjects[shootObjects.Count - 1];
        if ((UnityEngine.Object)shot != (UnityEngine.Object)null) {
            if ((UnityEngine.Object)shot.rigidbody == (UnityEngine.Object)null) {
                return;
            }
            float speed;
            if ((UnityEngine.Object)spawnParticles != (UnityEngine.Object)null) {
                UnityEngine.GameObject particles = spawnParticles;
                UnityEngine.Vector3 particlePos = new UnityEngine.Vector3(base.gameObject.transform.position.x, base.gameObject.transform.position.y + 20f, 0f);
                UnityEngine.Object.Instantiate((UnityEngine.Object)particles, particlePos, base.gameObject.transform.rotation);
            }
            audioScript.StopSound();
            shooting = false;
            audioScript.looping = false;
            UnityEngine.AudioSource.PlayClipAtPoint(cannonBoom, base.transform.position, 1f);
            UnityEngine.Rigidbody shotBody = shot.rigidbody;
            {
                UnityEngine.Vector3 stopped = new UnityEngine.Vector3(0f, 0f, 0f);
                shotBody.velocity = stopped;
                // Heavier drawings fly slower: with the default 300 force a mass of 100 gives 300
                // minus 80, so 220 upward.
                speed = UnityEngine.Mathf.Abs(shot.rigidbody.mass * 0.8f - shootForce);
                shot.rigidbody.velocity = UnityEngine.Vector3.up * speed;
            }
        }
        shootObjects.RemoveAt(shootObjects.Count - 1);
    }
}
