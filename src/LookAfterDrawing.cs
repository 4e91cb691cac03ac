/// <summary>
/// Turns this part toward the pen while the player stands idle, easing in over 40 frames.
/// </summary>
public class LookAfterDrawing : UnityEngine.MonoBehaviour {
    public UnityEngine.Transform target;
    private UnityEngine.Transform origTarget;
    private UnityEngine.Vector3 posDifference;
    private UnityEngine.Quaternion rotation;
    private int count;
    private int COUNT_TO = 40;
    public LookAfterDrawing() {
    }
    private void Start() {
        target = GameHandler.instance.penScript.lookPoint.transform;
        if ((UnityEngine.Object)target != (UnityEngine.Object)null) {
            origTarget = target;
        } else {
            origTarget = GameHandler.instance.penScript.lookPoint.transform;
        }
    }
    private void LateUpdate() {
        if ((UnityEngine.Object)GameHandler.instance == (UnityEngine.Object)null) {
            return;
        }
        // Any pause, time scaling or movement resets the easing.
        if (UnityEngine.Time.timeScale == 1f && GameHandler.instance.maxScript.state.subState == MaxStates.SubStates.ON_GROUND_IDLE && GameHandler.instance.maxScript.state.subStateDuration > 10f) {
            if ((UnityEngine.Object)target == (UnityEngine.Object)null) {
                target = GameHandler.instance.penScript.lookPoint.transform;
            }
            count++;
            // Adds the offset between the pen camera and main camera so the pen point lines up
            // with this part.
            posDifference = base.transform.position - target.position + (((UnityEngine.Component)GameHandler.instance.penCam).transform.position - ((UnityEngine.Component)GameHandler.instance.cam).transform.position);
            // LookRotation needs a nonzero direction.
            if (posDifference == UnityEngine.Vector3.zero) {
                return;
            }
            rotation = UnityEngine.Quaternion.LookRotation(posDifference);
            UnityEngine.Vector3 euler;
            UnityEngine.Vector3 angles = rotation.eulerAngles;
            euler = new UnityEngine.Vector3(angles.z, rotation.eulerAngles.y + 90f, rotation.eulerAngles.x - 90f);
            if (euler == UnityEngine.Vector3.zero) {
                return;
            }
            rotation = UnityEngine.Quaternion.Euler(euler);
            // count over 40 reaches 1 after 40 idle frames; beyond that Slerp clamps and the part
            // follows the pen exactly.
            base.transform.rotation = UnityEngine.Quaternion.Slerp(base.transform.rotation, rotation, (float)count / (float)COUNT_TO);
        } else {
            count = 0;
        }
    }
}
