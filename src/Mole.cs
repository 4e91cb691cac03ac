/// <summary>
/// One mole of the whack-a-mole puzzle; it slides up to 4 units above its start when activated and
/// back down when deactivated.
/// </summary>
public class Mole : UnityEngine.MonoBehaviour {
    public float force;
    public float wakeTime;
    public UnityEngine.GameObject myParent;
    public bool imActive;
    private WackAMoleGimick script;
    private bool imHit;
    private UnityEngine.Vector3 movingVector;
    public float startPosition;
    private int moleSpeed;
    public bool waitingForDeactivation;
    public UnityEngine.GameObject deathParticles;
    private void Awake() {
        // The start height must be read before deactivating, since every later position check is
        // relative to it.
        startPosition = base.transform.position.y;
        script = (WackAMoleGimick)(object)myParent.GetComponent(typeof(WackAMoleGimick));
        DeactivateMe();
    }
    private void Update() {
        if (moleSpeed != 0) {
            movingVector.y = UnityEngine.Time.deltaTime * moleSpeed;
            base.transform.position += movingVector;
            // Stops once the mole is more than 4 units from its start in either direction.
            if (UnityEngine.Mathf.Abs(base.transform.position.y - startPosition) > 4f) {
                moleSpeed = 0;
            }
        }
    }
    private void OnTriggerEnter(UnityEngine.Collider col) {
        if (UnityEngine.LayerMask.LayerToName(((UnityEngine.Component)col).gameObject.layer) == "DrawingColliders") {
            float impact = col.attachedRigidbody.mass * col.attachedRigidbody.velocity.magnitude;
            // Impact is mass times speed, so a 2 mass drawing at 10 units per second gives 20;
            // anything weaker only sends the mole back down.
            if (impact > force && !imHit) {
                script.MoleHit();
                imHit = true;
                UnityEngine.Object.Instantiate((UnityEngine.Object)deathParticles, base.transform.position, UnityEngine.Quaternion.AngleAxis(180f, UnityEngine.Vector3.up));
                UnityEngine.Object.Destroy((UnityEngine.Object)base.gameObject);
            } else {
                DeactivateMe();
            }
        }
    }
    public void ActivateMe() {
        if (waitingForDeactivation) {
            return;
        }
        // The flag set next blocks a second activation until the timer fires, so only one timed
        // deactivation is pending.
        Tools.Invoke("TimedDeactivation", wakeTime, base.gameObject);
        waitingForDeactivation = true;
        imHit = false;
        moleSpeed = 30;
        imActive = true;
        imHit = false;
        UnityEngine.Vector3 position = base.transform.position;
        // Snaps a mole that sank below its lowest point back to 4 units under its start before
        // rising.
        if (position.y < startPosition - 4f) {
            UnityEngine.Transform moleTransform = base.transform;
            UnityEngine.Vector3 lowest = new UnityEngine.Vector3(base.transform.position.x, startPosition - 4f, 0f);
            moleTransform.position = lowest;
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
        UnityEngine.Vector3 position = base.transform.position;
        // Clamps an overshoot so the descent starts from at most 4 units above the start.
        if (position.y > startPosition + 4f) {
            UnityEngine.Transform moleTransform = base.transform;
            UnityEngine.Vector3 highest = new UnityEngine.Vector3(base.transform.position.x, startPosition + 4f, 0f);
            moleTransform.position = highest;
        }
    }
    private void TimedDeactivation() {
        waitingForDeactivation = false;
        DeactivateMe();
    }
}
