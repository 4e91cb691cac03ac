/*
 * Turns off the rigidbody's collisions and gravity, then destroys one ConfigurableJoint per
 * physics step; once none is left, it destroys the rigidbody and this component.
 */
using UnityEngine;

public class RemoveRigidbody : MonoBehaviour {
    private void Start()
    {
        rigidbody.detectCollisions = false;
        rigidbody.useGravity = false;
    }
    private void FixedUpdate()
    {
        if (gameObject.GetComponent(typeof(ConfigurableJoint)) == null)
        {
            Destroy(rigidbody);
            Destroy(this);
        }
        else
        {
            // Destroy takes effect at the end of the frame, so the next step looks again.
            Destroy(gameObject.GetComponent(typeof(ConfigurableJoint)));
        }
    }
}
