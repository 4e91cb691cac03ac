/*
 * Counts hits reported by the targets and releases a reward pickup once enough have landed. Start
 * hides the pickup and caches components from the low camera trigger and the camera platform.
 * HitObject plays a clip for each hit and, on the fourth hit, activates the pickup at pickUpPos
 * with spawnVelocity.
 */
using UnityEngine;

public class SpaceInvadersGimmick : MonoBehaviour {
    public GameObject rewardPickup;
    public Vector3 spawnVelocity;
    public float popupTime;
    public Vector3 pickUpPos;
    public GameObject cameraTriggerLow;
    private CameraTargetAttributes ctaLow;
    public GameObject cameraTriggerHigh;
    private CameraChangeTrigger cctLow;
    private GameObject reward;
    public int hits;
    private bool spawned;
    public GameObject cam;
    private CameraScroller camScript;
    public AudioClip[] goboHitSounds;
    private void Start() {
        Tools.DeActivateObjectAndChildren(rewardPickup);
        ctaLow = (CameraTargetAttributes)cameraTriggerLow.GetComponent(typeof(CameraTargetAttributes));
        cctLow = (CameraChangeTrigger)cameraTriggerLow.GetComponent(typeof(CameraChangeTrigger));
        if (cam == null) {
            cam = GameObject.Find("CameraPlatform");
        }
        camScript = (CameraScroller)cam.GetComponent(typeof(CameraScroller));
    }
    public void HitObject() {
        // hits counts the earlier hits. The first three hits play clips 0 to 2 and raise hits to
        // 3. The fourth hit plays clip 3 and spawns the reward without raising hits, so
        // goboHitSounds needs at least four clips.
        if (hits >= 3 && !spawned) {
            AudioSource.PlayClipAtPoint(goboHitSounds[hits], transform.position, 1f);
            spawned = true;
            Tools.ActivateObjectAndChildren(rewardPickup);
            rewardPickup.transform.position = transform.position + pickUpPos;
            rewardPickup.rigidbody.velocity = spawnVelocity;
        } else {
            AudioSource.PlayClipAtPoint(goboHitSounds[hits], transform.position, 1f);
            hits++;
        }
    }
    private void ReturnCamera() {
    }
    private void OnDrawGizmos() {
        Gizmos.DrawIcon(transform.position + pickUpPos, "Plus Icon.tif");
    }
}
