/*
 * Turns this object toward the pen's look point while the player character has stood idle on the
 * ground for over 10 seconds at normal time scale. The look direction is shifted by the offset
 * between the pen camera and the main camera. The turn eases in through a Slerp factor that grows
 * with count each frame, and count resets to zero as soon as the condition ends.
 */
using UnityEngine;

public class LookAfterDrawing : MonoBehaviour {
    public Transform target;
    private Transform origTarget;
    private Vector3 posDifference;
    private Quaternion rotation;
    private int count;
    private int COUNT_TO = 40;
    private void Start() {
        target = GameHandler.instance.penScript.lookPoint.transform;
        if (target != null) {
            origTarget = target;
        } else {
            origTarget = GameHandler.instance.penScript.lookPoint.transform;
        }
    }
    private void LateUpdate() {
        if (GameHandler.instance == null) {
            return;
        }
        if (Time.timeScale == 1f && GameHandler.instance.maxScript.state.subState == MaxStates.SubStates.ON_GROUND_IDLE && GameHandler.instance.maxScript.state.subStateDuration > 10f) {
            if (target == null) {
                target = GameHandler.instance.penScript.lookPoint.transform;
            }
            count++;
            posDifference = transform.position - target.position + (GameHandler.instance.penCam.transform.position - GameHandler.instance.cam.transform.position);
            // A zero vector has no direction for LookRotation, so the frame is skipped.
            if (posDifference == Vector3.zero) {
                return;
            }
            rotation = Quaternion.LookRotation(posDifference);
            Vector3 euler;
            euler = new Vector3(rotation.eulerAngles.z, rotation.eulerAngles.y + 90f, rotation.eulerAngles.x - 90f);
            if (euler == Vector3.zero) {
                return;
            }
            rotation = Quaternion.Euler(euler);
            // The blend factor is count/40: at count 10 the rotation moves a quarter of the way
            // toward the target. From count 40 onward Slerp clamps the factor to 1 and snaps
            // straight to the target.
            transform.rotation = Quaternion.Slerp(transform.rotation, rotation, (float)count / (float)COUNT_TO);
        } else {
            count = 0;
        }
    }
}
