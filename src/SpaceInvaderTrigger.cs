/*
 * A target that breaks when a drawing hits it moving upward faster than 20 units per second. It
 * spawns an explosion, reports HitObject to the SpaceInvadersGimmick on its grandparent transform,
 * destroys itself and calls Delete(true) on the Drawing found among the collider's parents.
 */
using UnityEngine;

public class SpaceInvaderTrigger : MonoBehaviour {
    public GameObject explosion;
    private SpaceInvadersGimmick sig;
    private void Start() {
        sig = (SpaceInvadersGimmick)transform.parent.parent.GetComponent(typeof(SpaceInvadersGimmick));
    }
    public void OnTriggerEnter(Collider col) {
        if (col.gameObject.tag == "Drawings") {
            if (col.attachedRigidbody.velocity.y > 20f) {
                Object.Instantiate(explosion, transform.position, Quaternion.identity);
                sig.HitObject();
                Object.Destroy(gameObject);
                Drawing drawing = (Drawing)Tools.GetComponentInParents(col.collider.gameObject.transform, "Drawing");
                drawing.Delete(true);
            }
        }
    }
}
