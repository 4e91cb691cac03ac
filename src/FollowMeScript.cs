/*
 * Each frame places the target at this object's position plus the offset rotated by the target's
 * rotation.
 */
using UnityEngine;

public class FollowMeScript : MonoBehaviour {
    public Transform target;
    public Vector3 offset;

    void Start() {
        if(target == null)
        {
            target = GameObject.Find("DrawingBoundary").transform;
        }
    }

    void Update()
    {
        target.position = transform.position + target.rotation * offset;
    }
}
