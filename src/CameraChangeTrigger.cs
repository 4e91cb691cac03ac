using UnityEngine;

/// <summary>
/// Change the target and/or camera attributes.
/// </summary>
public class CameraChangeTrigger : MonoBehaviour {
    //Variables for when this trigger should change the camera target.
    public Transform target;
    /// <summary>
    /// Exit handling is checked only when the object leaving is the same transform as target.
    /// </summary>
    public bool returnToPreviousOnExit;
    public bool resetToTargetDefaultsOnExit;

    //Change the camera target to another location, overriding any configuration that may be in place.
    public bool changeCameraTarget;
    public Transform newCameraTarget;
    /// <summary>
    /// Holds the target to restore; null here means restore to max.
    /// </summary>
    private Transform oldCameraTarget;
    private CameraTargetAttributes oldCameraTargetAttributes;

    //Instead of permanently changing the target, change it for a period of time.
    public bool temporaryTargetSwitch;
    /// <summary>
    /// Counted in FixedUpdate steps, not seconds, so the real duration depends on the fixed
    /// timestep.
    /// </summary>
    public int switchDuration;
    public int switchTimer;
    public bool runTimer;
    public bool switchToOtherAfterTimer;
    public Transform other;

    //Private variables
    private CameraScroller camScript = null;
    private CameraPositionManager camPosManager = null;

    /// <summary>
    /// Caches the scroller and default restore state from GameHandler, so GameHandler.instance and
    /// max must exist before this Start runs.
    /// </summary>
    void Start() {
        camScript = GameHandler.instance.camScroller;

        //If we didn't set a target, then set the target to the max character.
        if (target == null) {
            target = GameHandler.instance.max.transform;
        }

        oldCameraTarget = GameHandler.instance.max.transform;
        oldCameraTargetAttributes = camScript.GetTargetAttributes();

        setVars();
    }

    void FixedUpdate() {
        setVars();
    }

    public void setVars() {
        if(target == null) {
            if(GameHandler.instance != null) {
                if(GameHandler.instance.max != null) {
                    target = GameHandler.instance.max.transform;
                }
            }

        }

        //FixedUpdate runs every step, so the timer can simply be incremented.
        if (runTimer) {
            //If the timer has been reached.
            if (switchTimer == switchDuration) {
                //Should we switch to the other target?
                if (switchToOtherAfterTimer) {
                    //Check to see if we have a valid switch target.
                    if (other == null) {
                        //It wasn't set, so set to max as a default.
                        camScript.SetTarget(GameHandler.instance.max.transform);
                        camScript.UpdateTargetAttributes();
                    } else {
                        //We have a valid target, so switch to it.
                        camScript.SetTarget(other);
                        camScript.UpdateTargetAttributes();
                    }
                }
                else if (camScript.GetTarget() == newCameraTarget) {
                    camScript.SetTarget(oldCameraTarget != null ? oldCameraTarget : GameHandler.instance.max.transform);
                    camScript.SetTargetAttributes(oldCameraTargetAttributes);
                }

                runTimer = false;
                // Set to 0 and then incremented below, so the next run starts counting at 1.
                switchTimer = 0;
            }

            switchTimer++;
        }
    }

    void OnTriggerEnter(Collider other) {
        // Only the configured target, normally max, can fire this trigger.
        if(other.transform == target || (target == null && other.gameObject == GameHandler.instance.max)) {
            //Is the target switch temporary?
            if(temporaryTargetSwitch) {
                oldCameraTarget = camScript.GetTarget();
                // Max is stored as null so that exit and restore fall back to max's current
                // transform.
                if (oldCameraTarget == GameHandler.instance.max.transform) {
                    oldCameraTarget = null;
                }
                oldCameraTargetAttributes = camScript.GetTargetAttributes();
                runTimer = true;
            }

            //Change the target to the specified target.
            if(newCameraTarget == null) {
                camScript.SetMaxAsTarget();
            } else {
                camScript.SetTarget(newCameraTarget);
            }
            // The attributes come from this trigger's own CameraTargetAttributes; when it has
            // none, null is passed and the camera offset is left as it was.
            camScript.SetTargetAttributes((CameraTargetAttributes) this.GetComponent(typeof(CameraTargetAttributes)));
        }
    }

    void OnTriggerExit(Collider other) {
        if (other.transform == target) {
            if (returnToPreviousOnExit) {
                if (oldCameraTarget != null) {
                    camScript.SetTarget(oldCameraTarget);
                } else {
                    camScript.SetTarget(GameHandler.instance.max.transform);
                }
                camScript.SetTargetAttributes(oldCameraTargetAttributes);

                // Leaving the zone cancels any pending timed switch, so the timer cannot fire
                // after the restore.
                runTimer = false;
                switchTimer = 0;
            } else if (resetToTargetDefaultsOnExit) {
                camScript.UpdateTargetAttributes();
            }
        }
    }

    public void ReturnToPrevious() {
        camScript.SetTarget(oldCameraTarget != null ? oldCameraTarget : GameHandler.instance.max.transform);
        camScript.SetTargetAttributes(oldCameraTargetAttributes);
    }

    public void ResetAttributes() {
        camScript.SetTarget(GameHandler.instance.max.transform);
        camScript.SetTargetAttributes(oldCameraTargetAttributes);
    }

    public void OnDrawGizmos(){
    	Gizmos.DrawIcon(transform.position, "Camera Shift Icon.tif");
    }
}
