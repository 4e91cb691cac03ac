/*
 * One mole of the whack-a-mole game. ActivateMe starts it rising and schedules TimedDeactivation
 * after wakeTime. DeactivateMe sends it back down, and Update moves it at moleSpeed until it is
 * more than 4 units from startPosition. A hard enough drawing hit reports MoleHit to the parent
 * WackAMoleGimick and destroys the mole, while a weak hit only sends it down.
 * waitingForDeactivation blocks reactivation until the timed call has run.
 */
using UnityEngine;

public class Mole : MonoBehaviour {
    public float force;
    public float wakeTime;
    public GameObject myParent;
    public bool imActive;
    private WackAMoleGimick script;
    private bool imHit;
    private Vector3 movingVector;
    public float startPosition;
    private int moleSpeed;
    public bool waitingForDeactivation;
    public GameObject deathParticles;
    private void Awake() {
        startPosition = transform.position.y;
        script = (WackAMoleGimick)myParent.GetComponent(typeof(WackAMoleGimick));
        DeactivateMe();
    }
    private void Update() {
        if (moleSpeed != 0) {
            movingVector.y = Time.deltaTime * moleSpeed;
            transform.position += movingVector;
            // At 30 units per second and 60 frames per second, each step is 0.5 units, so the mole
            // can stop up to one step past the 4 unit limit.
            if (Mathf.Abs(transform.position.y - startPosition) > 4f) {
                moleSpeed = 0;
            }
        }
    }
    private void OnTriggerEnter(Collider col) {
        if (LayerMask.LayerToName(col.gameObject.layer) == "DrawingColliders") {
            // Impact is mass times speed: a drawing of mass 2 moving at 10 gives 20, which must
            // exceed force to count as a hit.
            float impact = col.attachedRigidbody.mass * col.attachedRigidbody.velocity.magnitude;
            if (impact > force && !imHit) {
                script.MoleHit();
                imHit = true;
                Object.Instantiate(deathParticles, transform.position, Quaternion.AngleAxis(180f, Vector3.up));
                Object.Destroy(gameObject);
            } else {
                DeactivateMe();
            }
        }
    }
    public void ActivateMe() {
        if (waitingForDeactivation) {
            return;
        }
        Tools.Invoke("TimedDeactivation", wakeTime, gameObject);
        waitingForDeactivation = true;
        imHit = false;
        moleSpeed = 30;
        imActive = true;
        imHit = false;
        // Pulls a mole that sank too far back to 4 units below the start before it rises, so the
        // climb length stays the same.
        if (transform.position.y < startPosition - 4f) {
            transform.position = new Vector3(transform.position.x, startPosition - 4f, 0f);
        }
    }
    public void DeactivateMe() {
        bool wasActive = imActive;
        if (imActive) {
            moleSpeed = -30;
        }
        imActive = false;
        // A mole that leaves without being hit counts as missed, once per activation, freeing a
        // slot in the awake count.
        if (wasActive && !imHit) {
            script.MoleMissed();
        }
        if (transform.position.y > startPosition + 4f) {
            transform.position = new Vector3(transform.position.x, startPosition + 4f, 0f);
        }
    }
    private void TimedDeactivation() {
        waitingForDeactivation = false;
        DeactivateMe();
    }
}
