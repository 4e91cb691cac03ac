/*
 * Lets the object float at its starting height: gravity turns on once it rises more than one unit
 * above that height, and once it drops back below the start its velocity is zeroed and gravity is
 * switched off again.
 */
using UnityEngine;

public class HammerGimickFloat : MonoBehaviour {
    private float startPos;
    private bool usingGrav;
    private void Start() {
        startPos = transform.position.y;
        rigidbody.useGravity = false;
        usingGrav = false;
    }
    private void Update() {
        if (transform.position.y < startPos && usingGrav) {
            rigidbody.velocity = new Vector3(0f, 0f, 0f);
            rigidbody.useGravity = false;
            usingGrav = false;
        }
        if (transform.position.y > startPos + 1f) {
            rigidbody.useGravity = true;
            usingGrav = true;
        }
    }
}
