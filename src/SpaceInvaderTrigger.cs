/// <summary>
/// One invader target; a drawing moving upward faster than 20 destroys it and counts a hit.
/// </summary>
public class SpaceInvaderTrigger : UnityEngine.MonoBehaviour {
    public UnityEngine.GameObject explosion;
    private SpaceInvadersGimmick sig;
    public SpaceInvaderTrigger() {
    }
    private void Start() {
        // Expects the gimmick component two levels up in the hierarchy.
        sig = (SpaceInvadersGimmick)(object)((UnityEngine.Component)base.transform.parent.parent).GetComponent(typeof(SpaceInvadersGimmick));
    }
    public void OnTriggerEnter(UnityEngine.Collider col) {
        if (((UnityEngine.Component)col).gameObject.tag == "Drawings") {
            UnityEngine.GameObject blast;
            Drawing drawing;
            if (col.attachedRigidbody.velocity.y > 20f) {
                blast = (UnityEngine.GameObject)(object)UnityEngine.Object.Instantiate((UnityEngine.Object)explosion, base.transform.position, UnityEngine.Quaternion.identity);
                sig.HitObject();
                UnityEngine.Object.Destroy((UnityEngine.Object)base.gameObject);
                // The hitting drawing is deleted too, so one shot takes out at most one target on
                // its own.
                drawing = (Drawing)(object)Tools.GetComponentInParents(((UnityEngine.Component)((UnityEngine.Component)col).collider).gameObject.transform, "Drawing");
                drawing.Delete(true);
            }
        }
    }
}
