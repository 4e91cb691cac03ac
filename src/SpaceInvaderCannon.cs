/*
 * Launches drawings that enter its trigger straight up. OnTriggerEnter queues the drawing's
 * rigidbody object, puts it to sleep, starts the fuse sound and schedules Shoot two seconds later.
 * Shoot fires the newest queued object and removes it from the queue. Objects that leave early are
 * dropped in OnTriggerExit, and Update stops the audio source once the queue is empty.
 */
using UnityEngine;

public class SpaceInvaderCannon : MonoBehaviour {
    public float shootForce = 300f;
    public GameObject cameraTrigger;
    public AudioClip cannonBoom;
    public AudioClip cannonFuse;
    public GameObject moveSound;
    private CameraChangeTrigger cct;
    public System.Collections.ArrayList shootObjects;
    private GameObject shootCol;
    private Audio audioScript;
    private bool shooting;
    public GameObject spawnParticles;
    private FollowTarget2D ft;
    private void Start() {
        shootObjects = new System.Collections.ArrayList();
        audioScript = (Audio)GetComponent(typeof(Audio));
        ft = (FollowTarget2D)GetComponent(typeof(FollowTarget2D));
        if (cameraTrigger == null) {
            cameraTrigger = GameObject.Find("Space Camera Trigger");
        }
        cct = (CameraChangeTrigger)cameraTrigger.GetComponent(typeof(CameraChangeTrigger));
    }
    private void Update() {
        if (moveSound != null) {
            // The move sound is muted rather than stopped, so it is silent whenever the followed
            // target's sideways speed is 0.1 or less.
            if (Mathf.Abs(ft.target.rigidbody.velocity.x) > 0.1f) {
                moveSound.audio.volume = 1f;
            } else {
                moveSound.audio.volume = 0f;
            }
        }
        int i;
        for (i = 0; i < shootObjects.Count; i++) {
            if (shootObjects[i] == null) {
                shootObjects.RemoveAt(i);
            }
        }
        if (shootObjects.Count == 0) {
            audio.Stop();
        }
    }
    public void OnTriggerEnter(Collider col) {
        if (col.gameObject.tag == "Drawings") {
            shootCol = col.gameObject;
            if (col.attachedRigidbody != null) {
                shootObjects.Add(col.attachedRigidbody.gameObject);
                // Each entering drawing schedules its own Shoot call, so two drawings give two
                // shots, each firing whatever is last in the list at that moment.
                Tools.Invoke("Shoot", 2f, gameObject, false);
                shooting = true;
                col.attachedRigidbody.Sleep();
                audio.clip = cannonFuse;
                if (audioScript != null) {
                    audioScript.PlaySound();
                    audioScript.looping = true;
                }
            } else {
                Object.Destroy(col.gameObject);
            }
        }
    }
    public void OnTriggerExit(Collider col) {
        if (col.attachedRigidbody == null) {
            return;
        }
        if (shootObjects == null || shootObjects.Count == 0) {
            return;
        }
        if (shootObjects.Contains(col.attachedRigidbody.gameObject)) {
            shootObjects.Remove(col.attachedRigidbody.gameObject);
        }
        if (shooting) {
            audioScript.StopSound();
            audioScript.looping = false;
        }
    }
    public void Shoot() {
        if (shootObjects.Count == 0) {
            return;
        }
        // Fires the newest entry first. A null entry is removed without a shot, while an entry
        // with no rigidbody returns early and stays in the list.
        GameObject shot = (GameObject)shootObjects[shootObjects.Count - 1];
        if (shot != null) {
            if (shot.rigidbody == null) {
                return;
            }
            float speed;
            if (spawnParticles != null) {
                Vector3 particlePos = new Vector3(gameObject.transform.position.x, gameObject.transform.position.y + 20f, 0f);
                Object.Instantiate(spawnParticles, particlePos, gameObject.transform.rotation);
            }
            audioScript.StopSound();
            shooting = false;
            audioScript.looping = false;
            AudioSource.PlayClipAtPoint(cannonBoom, transform.position, 1f);
            {
                shot.rigidbody.velocity = new Vector3(0f, 0f, 0f);
                // Heavier shots fly slower: with shootForce 300 and mass 50, speed is |40 - 300| =
                // 260. Because of Mathf.Abs, a mass above 375 makes the speed rise again.
                speed = Mathf.Abs(shot.rigidbody.mass * 0.8f - shootForce);
                shot.rigidbody.velocity = Vector3.up * speed;
            }
        }
        shootObjects.RemoveAt(shootObjects.Count - 1);
    }
}
