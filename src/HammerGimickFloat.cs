/// <summary>
/// Keeps the hammer floating at its start height until it is pushed more than one unit up, then
/// lets it fall back and stops it there.
/// </summary>
public class HammerGimickFloat : UnityEngine.MonoBehaviour {
    private float startPos;
    private bool usingGrav;
    public HammerGimickFloat() {
    }
    private void Start() {
        startPos = base.transform.position.y;
        base.rigidbody.useGravity = false;
        usingGrav = false;
    }
    private void Update() {
        UnityEngine.Vector3 position = base.transform.position;
        // Only stops the fall when gravity was switched on by this script, so a hammer pushed
        // below its start is left alone.
        if (position.y < startPos && usingGrav) {
            UnityEngine.Rigidbody body = base.rigidbody;
            UnityEngine.Vector3 stopped = new UnityEngine.Vector3(0f, 0f, 0f);
            body.velocity = stopped;
            base.rigidbody.useGravity = false;
            usingGrav = false;
        }
        // The one unit margin keeps it from toggling gravity at the rest height.
        if (base.transform.position.y > startPos + 1f) {
            base.rigidbody.useGravity = true;
            usingGrav = true;
        }
    }
}
