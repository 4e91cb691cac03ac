/// <summary>
/// One invader target; a drawing moving upward faster than 20 destroys it and counts a hit.
/// </summary>
public class SpaceInvaderTrigger : UnityEngine.MonoBehaviour {
    public UnityEngine.GameObject explosion;
    private SpaceInvadersGimmick sig;
    private void Start() {
        // Expects the gimmick component two levels up in the hierarchy.
        sig = (SpaceInvadersGimmick)transform.parent.parent.GetComponent(typeof(SpaceInvadersGimmick));
    }
    public void OnTriggerEnter(UnityEngine.Collider col) {
        if (col.gameObject.tag == "Drawings") {
            if (col.attachedRigidbody.velocity.y > 20f) {
                UnityEngine.Object.Instantiate(explosion, transform.position, UnityEngine.Quaternion.identity);
                sig.HitObject();
                UnityEngine.Object.Destroy(gameObject);
                // The hitting drawing is deleted too, so one shot takes out at most one target on
                // its own.
                Drawing drawing = (Drawing)Tools.GetComponentInParents(col.collider.gameObject.transform, "Drawing");
                drawing.Delete(true);
            }
        }
    }
}
