/*
 * Moves the camera in LateUpdate toward a goal position built from the target's position, a
 * look-ahead taken from its rigidbody velocity, and a push that keeps the view inside levelBounds.
 * The attributes on the target (or, failing that, on this object) go to the camera's
 * CameraPositionManager as a local offset, depth and stiffness. Start must run before the
 * per-frame code, because it fills in camPM, levelBounds and the default target. If the target is
 * not max and max stays off screen for more than ten seconds, the target reverts to max. In the
 * editor, when not playing, the camera just sits on the target.
 */
using UnityEngine;
using System.Collections;

[ExecuteInEditMode]
public class CameraScroller : MonoBehaviour {
    /// <summary>
    /// Sets the local depth sent to camPM as distanceModifier times -distance; with a modifier of 1
    /// this gives z = -200.
    /// </summary>
    public float distance = 200.0f;
    /// <summary>
    /// Lerp rate per second in UpdateCameraPos; at 60 fps, t = 4/60 ≈ 0.067 of the remaining gap
    /// each frame.
    /// </summary>
    public float stiffness = 4.0f;

    private Vector3 staticOffset = Vector3.zero;

    public Transform target;
    public Camera cam;
    public CameraPositionManager camPM = null;
    /// <summary>
    /// Below this speed, the look-ahead speed is scaled by the square of speed/threshold; 0 turns
    /// the scaling off.
    /// </summary>
    public float lookAheadVelocityThresshold = 0.0f;
    public float velocityModForLookAhead;
    /// <summary>
    /// Per-axis limit on the look-ahead offset, in world units.
    /// </summary>
    public Vector2 maxLookAhead;

    private LevelAttributes levelAttributes;
    public CameraTargetAttributes cameraTargetAttributes = null;

    private bool targetLock = false;

    /// <summary>
    /// Interpolation mode the current target's rigidbody had before SetTarget forced Interpolate;
    /// it is put back when the target changes.
    /// </summary>
    private RigidbodyInterpolation savedInterpolationSetting;

    private float lastTime = 0;

    /// <summary>
    /// Camera bounds from LevelAttributes, or the level bounds when the camera bounds have zero
    /// width or height.
    /// </summary>
    public Rect levelBounds;
    private Vector3 goalPosition;
    private System.Collections.ArrayList previousFramesDeltaTime = new System.Collections.ArrayList();

    /// <summary>
    /// Set by HandleMaxSpawn so the next LateUpdate ends with a snap instead of a lerp.
    /// </summary>
    private bool justSpawned = false;
    public bool dontMove = false;
    private Vector3 lastChange = Vector3.zero;
    /// <summary>
    /// A negative duration makes Shake return at once, because elapsed fixed time is never below
    /// -1.
    /// </summary>
    private float shakeDur = -1.0f;
    private float shakeAmt = 1.0f;
    private float shakeStart;
    public bool show4x3OnPc = true;
    private bool is4x3 = false;

    /// <summary>
    /// Seconds spent with a non-max target while max is off screen; passing NOT_ON_MAX_COUNT_TO
    /// reverts the target to max.
    /// </summary>
    private float notOnMaxCounter = 0;
    private float NOT_ON_MAX_COUNT_TO = 10.0f;

    public void Start() {
        //Is the application playing?
        if (Application.isPlaying) {
            //Subscribe to the 'maxDeath' message to reset the shake timer should Max die.
            Message.Instance.Listen("maxDeath", this);
        }

        levelAttributes = LevelAttributes.GetInstance();
        Rect r = levelAttributes.GetCameraBounds();

        // camPM must be assigned before SetMaxAsTarget below, since UpdateTargetAttributes ends in
        // UpdateInternalCamPos, which calls camPM.
        camPM = (CameraPositionManager)this.cam.GetComponent(typeof(CameraPositionManager));

        if (r.width == 0 || r.height == 0) {
            levelBounds = levelAttributes.GetLevelBounds();
        }
        else {
            levelBounds = levelAttributes.GetCameraBounds();
        }

        if (target == null) {
            SetMaxAsTarget();
        }

        // Starts the camera at the goal position so the first frames do not lerp in from where it
        // was placed.
        SnapCamera();
    }


    public bool Is4x3() {
        // 1024/768 = 1.33 counts as 4:3; 1280/800 = 1.6 does not.
        if ((float)Screen.width / (float)Screen.height < 1.4f) {
            return true;
        }

        return false;
    }

    public bool Is16x10() {
        // Accepts ratios in [1.59, 1.61): 1680/1050 = 1.6 passes, 1920/1080 = 1.78 fails.
        if (((float)Screen.width / (float)Screen.height) >= 1.59f && ((float)Screen.width / (float)Screen.height) < 1.61f) {
            return true;
        }

        return false;
    }

    public void SnapCamera() {
        transform.position = GetGoalPosition();
    }

    /// <summary>
    /// Only records the shake; Shake applies it in each LateUpdate until the duration in fixed time
    /// has passed.
    /// </summary>
    public void ShakeCamera(float _shakeDuration, float _shakeSize) {
		shakeDur = _shakeDuration;
		shakeAmt = _shakeSize;
		shakeStart = Time.fixedTime;
	}

	private void Shake() {
        // A paused game (timeScale 0) holds the camera still.
        if (Time.timeScale == 0) {
            return;
        }

        if (Time.fixedTime - shakeStart > shakeDur) {
            return;
        }

		Vector3 q = transform.position;

		// Flipping the sign each frame makes x jitter back and forth by shakeAmt.
		shakeAmt *= -1;
		// The integer Range excludes its maximum, so i is -1 or 0, and the vertical offset is
		// either -shakeAmt or none.
		int i = UnityEngine.Random.Range (-1, 1);
		q = new Vector3 (q.x + shakeAmt, q.y + (shakeAmt * i), q.z);
		// This offset position is what UpdateCameraPos lerps from later in the same LateUpdate.
		transform.position = q;
	}

	public void HandleMaxSpawn() {
        // Lets the camera move again, cancels any shake and makes the next LateUpdate snap onto
        // the spawned max.
        justSpawned = true;
		dontMove = false;
        shakeDur = -1.0f;
	}

	public void SetMaxAsTarget() {
        //Don't update the target if we're in the editor and it's not playing.
        if (!Application.isPlaying) {
            return;
        }

		GameObject maxObj = GameHandler.instance.max;

		if (maxObj != null) {
			// Writes the field directly instead of calling SetTarget, so rigidbody interpolation
			// is not swapped on this path.
			target = maxObj.transform;
			UpdateTargetAttributes();
		}
	}

	public void UpdateTargetAttributes() {
		// The target's own attributes win; the copy on this GameObject is the fallback.
		cameraTargetAttributes = (CameraTargetAttributes) target.GetComponent(typeof(CameraTargetAttributes));
		
		if (cameraTargetAttributes == null) {
			cameraTargetAttributes = (CameraTargetAttributes) this.gameObject.GetComponent(typeof(CameraTargetAttributes));
		}
        UpdateInternalCamPos();
	}

	public void SetTargetAttributes(CameraTargetAttributes cta) {
		cameraTargetAttributes = cta;
        UpdateInternalCamPos();
	}

    public void UpdateInternalCamPos() {
        if(cameraTargetAttributes == null) {
            return;
        }

        // Sends the attribute offsets and stiffness to camPM, which eases the camera's local
        // position toward them.
        camPM.ChangeCameraPosition(cameraTargetAttributes.xPos, cameraTargetAttributes.yPos, cameraTargetAttributes.distanceModifier * (-distance), cameraTargetAttributes.stiffness);
    }

	public CameraTargetAttributes GetTargetAttributes() {
		return cameraTargetAttributes;
	}

	public void SetTarget(Transform newTarget, bool snap) {
		// Gives the outgoing target's rigidbody back the interpolation mode it had before.
		if (target) {
            Rigidbody targetRB = target.rigidbody;
			if (targetRB) {
				targetRB.interpolation = savedInterpolationSetting;
			}
		}
			
		target = newTarget;
		
		if (target) {
            Rigidbody targetRB = target.rigidbody;
			if (targetRB) {				
				// Keeps the new target's mode for later restore, then forces Interpolate so the
				// body moves smoothly under the following camera.
				savedInterpolationSetting = targetRB.interpolation;
				targetRB.interpolation = RigidbodyInterpolation.Interpolate;
			}
		}
		
		if (snap) {
			transform.position = GetGoalPosition();
		}
	}
	
	public void SetTarget(Transform newTarget) {
		SetTarget(newTarget, false);
	}
	
	public Transform GetTarget() {
		return target;
	}
	
	public void LateUpdate() {
        //Check to see if we are in the editor and if the game isn't running.
        if(Application.isEditor && !Application.isPlaying && target != null) {
            // Edit-mode preview: puts the camera on the target and skips all smoothing.
            transform.position = this.target.transform.position;
            return;
        }

        //If the camscroller doesn't get to move, we return early to simply display the current shot.
		if (dontMove) {
			return;
		}
		
		// Shake runs before the goal lerp, so its offset is smoothed rather than shown as a raw
		// jump.
		Shake();

        //This block of code checks to see if the current target is max, and if it isn't, it's checking a counter.
        //If the counter reaches a limit and max is not on the target, the target gets switched to Max. 
        if (GameHandler.instance != null && GameHandler.instance.max != null && target != GameHandler.instance.max.transform) {
            if (GameHandler.instance != null && GameHandler.instance.maxScript != null && !GameHandler.instance.maxScript.onScreen) {
                notOnMaxCounter += Time.deltaTime;
                if (notOnMaxCounter > NOT_ON_MAX_COUNT_TO) { //It's how long Max's camera can be stuck off target.
                    notOnMaxCounter = 0;
                    SetMaxAsTarget();
                }
            } else {
                notOnMaxCounter = 0;
            }
        } else {
            notOnMaxCounter = 0;
        }

        //Quick fix for not setting a camera target.
        if (target == null) {
            return;
        }

        //Get the goal position and determine where the camera should focus
        goalPosition = GetGoalPosition();
        UpdateCameraPos();

        //This section is purely to snap the camera if it just spawned.
        if (justSpawned) {
            justSpawned = false;
            // Overrides the lerped position written by UpdateCameraPos just above.
            SnapCamera();
        }
	}

    private void UpdateCameraPos() {
        //first... for some reason this can crash out at loading... if so, return
        if (GameHandler.instance == null) {
            return;
        }

        if (target == null) {
            return;
        }

        // Outside gameplay the camera stays where it is.
        if (!GameHandler.instance.inGame) {
            return;
        }

        float t = Time.deltaTime * stiffness;
        if (cameraTargetAttributes != null) {
            if (cameraTargetAttributes.snap == true) {
                // Jumping to the goal first makes the lerp below return the goal unchanged.
                transform.position = goalPosition;
            }
        }
        Vector3 currentCamPos = Vector3.Lerp(transform.position, goalPosition, t);

        if (GameHandler.instance.maxScript != null && GameHandler.instance.maxScript.onGround && GameHandler.instance.max.transform == target) {
            Vector3 oldCam = transform.position;

            // When max is grounded and followed, small vertical changes are ignored; for example,
            // a camera at y 10 with a lerped y of 10.2 keeps 10, while a lerped y of 11 gives 10 +
            // 0.25 × 1 = 10.25.
            if (Mathf.Abs(oldCam.y - currentCamPos.y) < 0.25f) {
                transform.position = new Vector3(currentCamPos.x, transform.position.y, currentCamPos.z);
            } else {
                transform.position = new Vector3(currentCamPos.x, Mathf.Lerp(transform.position.y, currentCamPos.y, 0.25f), currentCamPos.z);
            }
        } else {
            transform.position = currentCamPos;
        }
    }

    Vector3 GetGoalPosition() {		
		// Without a target, the current position is returned, so the camera holds still.
		if (!target) {
			return transform.position;
		}
		
		bool lookAheadByVelocity = false;
		
		Vector2 normalPx = Vector2.zero;
		float normalPdamping = 1.0f;
		
		bool overrideY = false;
		float overrideYDamping = 0.0f;
		Vector3 cameraDirection = Vector3.zero;
		Vector2 yDistanceMinMax = Vector2.zero;
		float yDistanceOffset = 0.0f;
		
		bool lookDownward = false;		
		
		Vector2 maxImpulseX = Vector2.zero;
		Vector2 maxImpulseY = Vector2.zero;
		
		float speed;
		
		Vector3 targetPos = target.position;
		
		Rigidbody targetRB;
			
		Vector3 targetOffset = new Vector3(normalPx.x + staticOffset.x,
											 normalPx.y + staticOffset.y,
											 staticOffset.z);
		
		Vector3 tp = targetPos + targetOffset;
		Vector3 moveDirection;
		Vector3 lookAheadInUniverspace = Vector3.zero;
		
		Vector3 targetVelocity = Vector3.zero;
			
		targetRB = (Rigidbody) target.GetComponent(typeof(Rigidbody));
		if ( targetRB ) {
			targetVelocity = targetRB.velocity;
		}
		
		speed = targetVelocity.magnitude;
		
		if (speed < lookAheadVelocityThresshold && lookAheadVelocityThresshold != 0) {
			// Example: threshold 10 and speed 5 give 1 - 5/10 = 0.5, squared to 0.25, so speed
			// becomes 1.25.
			float halfWayThroughThresshold = 1f - (lookAheadVelocityThresshold - speed) / lookAheadVelocityThresshold;
			halfWayThroughThresshold = Mathf.Pow(halfWayThroughThresshold, 2);
			
			speed *= halfWayThroughThresshold;
		}
		
		lookAheadInUniverspace = targetVelocity.normalized * 
				velocityModForLookAhead *
				speed;
		
		lookAheadInUniverspace.x = Mathf.Clamp(lookAheadInUniverspace.x, -maxLookAhead.x, maxLookAhead.x);
		lookAheadInUniverspace.y = Mathf.Clamp(lookAheadInUniverspace.y, -maxLookAhead.y, maxLookAhead.y);
		// Look-ahead only shifts the view in x and y, never the depth.
		lookAheadInUniverspace.z = 0f;
		
		tp += lookAheadInUniverspace;
	
		if (overrideY) {
			cameraDirection = overrideYDamping * targetVelocity;
			cameraDirection.x = Mathf.Abs(cameraDirection.x);
			cameraDirection.y = Mathf.Abs(cameraDirection.y);
			
			cameraDirection.z = (cameraDirection.x + cameraDirection.y) * 0.5f - yDistanceOffset;
			cameraDirection.z = Mathf.Clamp(cameraDirection.z, yDistanceMinMax.x, yDistanceMinMax.y);
			
			tp.z = tp.z - cameraDirection.z;
		}
				
		moveDirection = Vector3.zero;
		
		Vector3 oldPos = transform.position;
		
		// The transform is moved to the candidate position for a moment so the viewport queries
		// measure the view from there.
		transform.position = tp;		
		
		// The target's viewport depth picks the plane on which the screen corners are projected.
		Vector3 targetViewportPos = cam.camera.WorldToViewportPoint(target.position);
		Vector3 topRight = cam.camera.ViewportToWorldPoint(new Vector3(
                                                            1,
																	1,
																	targetViewportPos.z));
		// Min with 0 only pushes inward; for example, xMax 100 with topRight.x 105 gives -5.
		moveDirection.x = Mathf.Min(levelBounds.xMax - topRight.x, 0);
		moveDirection.y = Mathf.Min(levelBounds.yMax - topRight.y, 0);

		tp += moveDirection;

		// Moves again so the bottom-left test sees the view after the top-right correction.
		transform.position = tp;
		
		Vector3 bottomLeft = cam.camera.ViewportToWorldPoint(new Vector3(
                                                        0,
																0,
																targetViewportPos.z));
		// Applied last, so when the view is wider or taller than the bounds, the left and bottom
		// edges win.
		moveDirection.x = Mathf.Max(levelBounds.xMin - bottomLeft.x, 0);
		moveDirection.y = Mathf.Max(levelBounds.yMin - bottomLeft.y, 0);
		
		tp += moveDirection;
		
		// Restores the real position, so computing the goal leaves the camera where it was.
		transform.position = oldPos;
		
		return tp;
	}
}
