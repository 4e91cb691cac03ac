/*
 * Per-target camera settings: local offset, depth scale, easing stiffness and snap.
 */
using UnityEngine;

public class CameraTargetAttributes : MonoBehaviour {
    public float xPos = 0;
    public float yPos = 0;
    public float distanceModifier = 1;
    public float stiffness = .4f;
    public bool snap = false;
}
