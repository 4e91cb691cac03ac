/*
 * Runs a physics-driven 2D platformer character: UpdateNow reads input, probes the ground with
 * raycasts and hands the result to SetOnGround, lets MaxStates pick a state, then branches into
 * ground, steep-slope or airborne handling. Ground movement works through the velocity drive of a
 * ConfigurableJoint. Grabbing, hanging and climbing each add a HingeJoint at run time. The flags
 * isGrabbing, isHanging, climbingUp, quickClimb, climbDone and climbMove are shared across these
 * methods and decide which joint exists and which branch runs. A climb runs in order: HandleHang
 * or HandleQuickClimb records climbTarget and an offset in its local space, StartClimbingUp or
 * quick climb sets climbingUp, a set climbDone makes UpdateNow call ClimbDone to compute
 * climbMoveTo, and the next UpdateNow teleports there. Death runs OnDeath, then
 * DeathAnimationComplete, which starts a fade, while MakeNewMax and Spawn build and revive a
 * replacement.
 */
using UnityEngine;

public class Max : MonoBehaviour {

    private const int LEFT = 0;
    private const int RIGHT = 1;

    /// <summary>
    /// Set by OnCollisionStay and cleared at the end of UpdateNow, so it is true only when a
    /// contact was reported since the last UpdateNow finished.
    /// </summary>
    public bool inCollision = false;

    public Material superMaxHead;
    public Material superMaxPants;
    public Material superShirt;
    public Material superShoes;

    /// <summary>
    /// Set when a ground jump starts and cleared once state.stateDuration reaches
    /// SETOFF_THRESSHOLD; while true, UpdateNow reports Max as off the ground even if the probes
    /// hit.
    /// </summary>
    public bool settingOff = false;

    /// <summary>
    /// Multiplies the sensor offsets, so a local offset of -1.5 becomes -2.7.
    /// </summary>
    private float scale = 1.8f;

    /// <summary>
    /// Set by HandleBeginGame and HandleResumeGame and cleared by HandleEndGame; UpdateNow does
    /// nothing past the level-complete block while it is false.
    /// </summary>
    private bool inGame = false;

    /// <summary>
    /// Walking drives this joint's x velocity. Targets are written as the negative of the wanted
    /// motion, e.g. -(lookingDir * speed), and -groundVelocity.x to stand still on a moving
    /// platform.
    /// </summary>
    private ConfigurableJoint moveJoint;
    /// <summary>
    /// Mirrors whether the joint's x drive is in Velocity mode, so UpdateNow only re-enables it
    /// when it is off.
    /// </summary>
    bool moveJointEnabled = false;
    /// <summary>
    /// Copied from the horizontal input on each UpdateNow unless hanging or climbing. Its sign
    /// picks the side that HandleAirMovement and OnCollisionEnter probe.
    /// </summary>
    public float direction = 1;

    /// <summary>
    /// Ramps up by the matching ACC value on each movement step and is clamped to the matching V
    /// cap.
    /// </summary>
    private float curTargetSpeed;

    //keeps track of platform velocity
    private float oldVelocityY;
    /// <summary>
    /// The change in the ground's vertical velocity between two successive landed updates of
    /// SetOnGround.
    /// </summary>
    private float dVelocityY;

    public float draggingForce = 200;

    /// <summary>
    /// Child renderer that is shown by OnFreeze and hidden by OnDefrost and Spawn.
    /// </summary>
    private GameObject frozenMax;

    MaxAnimator maxAnimator;
    PaneAnimation maxDieAnimation;
    PaneAnimation maxSpawnAnimation;
    public GameObject max3dAnimation;

    public bool climbingUp = false;
    public bool quickClimb = false;

    /// <summary>
    /// Highest ledge hit point found by HandleHang's upward ray scan; Vector3.zero means no hit and
    /// cancels the hang.
    /// </summary>
    private Vector3 climbToPos;
    private Vector3 startClimbPos;
    /// <summary>
    /// The object Max hangs on or climbs onto. UpdateNow aborts the climb when this becomes null
    /// during a climb substate.
    /// </summary>
    Transform climbTarget;
    /// <summary>
    /// Climb point stored in climbTarget's local frame, so TransformPoint in ClimbDone and
    /// StartClimbingUp finds the point again after the target has moved or turned.
    /// </summary>
    private Vector3 climbDistRelativeToTarget;
    private Vector3 climbDistRelativeToMax;

    /// <summary>
    /// When UpdateNow finds this set, it clears it and calls ClimbDone instead of the rest of the
    /// update.
    /// </summary>
    public bool climbDone = false;
    /// <summary>
    /// Set by ClimbDone; the next UpdateNow calls MoveToHereOnNextFixedUpdate with climbMoveTo and
    /// returns.
    /// </summary>
    public bool climbMove = false;

    /// <summary>
    /// True when the hung-on collider has no rigidbody, so the hang joint has no connectedBody on
    /// purpose and must not be read as a lost body.
    /// </summary>
    public bool hangInKinematic = false;

    public Vector3 climbMoveTo;

    private bool fallOnBack;

    /// <summary>
    /// Set while falling when a 15-unit downward ray finds an obstacle below, and cleared on each
    /// airborne update that is not hanging.
    /// </summary>
    public bool soonToLand = false;

    private bool inFall = false;

    /// <summary>
    /// Degrees turned per resetRotation call while Max is upside down.
    /// </summary>
    public int resetRotationModer = 5;

    private int fallCounter = 0;
    /// <summary>
    /// Number of consecutive grounded probe results needed before onGround turns true; with 2, the
    /// third consecutive call lands Max.
    /// </summary>
    public int LAND_THRESSHOLD = 2;

    private int possibleStuckCounter = 0;
    public int FALL_COUNT_TO = 50;
    private int STUCK_COUNT_TO = 10;

    public GameObject sensorGO;
    public MaxSensor[] edgeSensors = new MaxSensor[2];
	public MaxSensor[] feetSensors = new MaxSensor[2];
    /// <summary>
    /// GameObjects that carry feetSensors; UpdateNow repositions them on each run.
    /// </summary>
    GameObject[] feetSensorsShp = new GameObject[2];

    public int actionDir = 0;

    public PhysicMaterial inAirMaterial;
    public PhysicMaterial onGroundMaterial;

    public bool onGround = true;
    private CapsuleCollider wheel;

    /// <summary>
    /// Speed caps and per-step ramp values for the move joint. With RUN_ACC 100 and RUN_V 30, the
    /// first run step already reaches the cap of 30.
    /// </summary>
    public int RUN_V = 30;
    public int RUN_ACC = 100;
    public int WALK_V = 30;
    public int WALK_ACC = 100;
    public int DRAG_V = 1;
    public int DRAG_ACC = 1;
	public int DRAG_FORCE = 1;

    /// <summary>
    /// JUMP_V is added per AddJumpingPower call, JUMP_H_V caps horizontal air speed, and JUMP_ACC
    /// is added to the x velocity per air step.
    /// </summary>
    public int JUMP_H_V = 60;
    public int JUMP_V = 80;
    public float JUMP_ACC = 2.5f;

    public MaxStates state = new MaxStates();

    /// <summary>
    /// stateDuration at which the jump set-off phase ends and settingOff is cleared.
    /// </summary>
    public int SETOFF_THRESSHOLD = 10;

    /// <summary>
    /// Velocity of the ground body at the point 7 units below Max's center, taken from the first
    /// foot sensor (or in one case the second).
    /// </summary>
    private Vector3 groundVelocity;
    private Vector3 groundAngVelocity;

    /// <summary>
    /// Slope under the feet in degrees, from atan2 of the two foot hit points; HandleSensorRotation
    /// tilts Max toward it.
    /// </summary>
    public float groundAngle;

    public bool isReSpawning = false;
    public  GameObject hangArm;
    /// <summary>
    /// The joint used both for edge hangs and for quick climbs; it is null when Max holds no such
    /// hold.
    /// </summary>
    HingeJoint hangJoint;
    /// <summary>
    /// Blocks new hangs and quick climbs after a release until ResetIgnoreHang runs ignoreHangTime
    /// seconds later, so Max does not re-grab the edge he just left.
    /// </summary>
    bool ignoreHanging = false;
    public float ignoreHangTime = 1f;
    public bool hints = true;
    public HingeJoint grabJoint;
    HingeJoint standJoint;
    private bool isFrozen;
    private GameObject groundGO;
    [HideInInspector]
    public bool allowCrazyPhysics = true;
    
    GameObject armSensorsShp;

    public bool inJump = false;

    private GameObject groundSensor;
    private int feetSensorsActive;
    private int armSensorsActive;
    private float distToGround = float.MaxValue;
    public MaxSensor armSensors;
    public float resetRotationSpd = 0.025f;
    
    public bool groundToSteep = false;
    
    public bool isGrabbing = false;
    public bool isHanging = false;

    string debugStr = "";

    /// <summary>
    /// Input for the current UpdateNow, filled from the locked state, from
    /// GameHandler.instance.wiiTester or from Unity's Input axes and buttons.
    /// </summary>
    public float horizontal;
    public float vertical;
    public bool action;
    public bool jump;

    /// <summary>
    /// Velocity at the end of the last UpdateNow; OnCollisionEnter uses its y because the collision
    /// has already changed the live velocity.
    /// </summary>
    private Vector3 oldVelocity = Vector3.zero;

    /// <summary>
    /// Count of consecutive grounded probe results, reset to zero by any airborne result.
    /// </summary>
    public int landCounter = 0;

    public int MAX_SLOPE = 0;

    Vector3 drawDebugPoint;

    int triggerLayerId, drawingsLayerId, maxLayerId;
    /// <summary>
    /// Layer masks built in Start; layerGrabObstacles also drops Max's own layer so probes that
    /// start inside his collider do not hit him.
    /// </summary>
    LayerMask layerTriggers, layerObstacles, layerGrabObstacles;

    public GameObject maxCamera;
    public bool destroyOnStart;
    public bool isSuperMax;

    [HideInInspector]
    public bool onScreen = true;
    
    /// <summary>
    /// Sets up the character in order: message listeners, the shared camera, the optional material
    /// swap, child lookups, layer masks, then sensor objects that are created at run time. Other
    /// methods assume the fields filled here are set; with destroyOnStart set, none of them are.
    /// </summary>
    void Start () {

        if( destroyOnStart)
            return;

        Message.Instance.Listen("freeze", this);
        Message.Instance.Listen("startFade", this);

        bool addedNewMaxCamera = false;
        // camera setup (create a new instance of maxCamera if its null
        if( GameHandler.instance.maxCamera == null) {
            GameHandler.instance.maxCamera = (GameObject)Instantiate( maxCamera );
            GameHandler.instance.maxCamera.transform.parent = gameObject.transform;
            GameHandler.instance.maxCamera.transform.localPosition = Vector3.zero;
            addedNewMaxCamera = true;
        }

        if( isSuperMax) {
            GameObject maxHead = GameObject.Find( "max head");

            Material[] maxHeadMaterials = maxHead.renderer.materials;
            // Replaces slots 0, 2, 3 and 4 of the head renderer's materials and keeps slots 1, 5
            // and 6, so the head needs at least seven materials.
            Material[] mats = {    superShirt,
                                    maxHeadMaterials[1],
                                    superMaxPants,
                                    superShoes,
                                    superMaxHead,
                                    maxHeadMaterials[5],
                                    maxHeadMaterials[6]};
            
            maxHead.renderer.materials = mats;
        }

        // The object must carry a ConfigurableJoint; every movement method writes to it.
        moveJoint = (ConfigurableJoint)gameObject.GetComponent(typeof(ConfigurableJoint));
        
        moveJoint.targetVelocity = Vector3.zero;
        
        frozenMax = transform.FindChild("FrozenMax").gameObject;
        frozenMax.renderer.enabled = false;

        maxDieAnimation = (PaneAnimation)transform.FindChild("MaxDieAnimation").gameObject.GetComponent(typeof(PaneAnimation));
        maxDieAnimation.Hide();

        maxSpawnAnimation = (PaneAnimation)transform.FindChild("MaxSpawnAnimation").gameObject.GetComponent(typeof(PaneAnimation));
        if( !addedNewMaxCamera) {
            maxSpawnAnimation.Hide();
        }

        max3dAnimation =  transform.FindChild("RenderPlane").gameObject;

        Tools.DeActivateRendererInChildren( GameHandler.instance.maxScript.max3dAnimation );

        maxAnimator = (MaxAnimator)GameObject.Find( "max3D").gameObject.GetComponent(typeof(MaxAnimator));

        triggerLayerId      = LayerMask.NameToLayer("Triggers");
        drawingsLayerId     = LayerMask.NameToLayer("Drawings");
        maxLayerId          = LayerMask.NameToLayer("Max");

        // The masks are bit sets over layer indices. layerObstacles hits everything except
        // Triggers and Drawings, and layerGrabObstacles also excludes Max.
        layerTriggers       = 1 << triggerLayerId;
        layerObstacles      = ~(1 << triggerLayerId | 1 << drawingsLayerId );
        layerGrabObstacles  = ~(1 << triggerLayerId | 1 << drawingsLayerId | 1 << maxLayerId );
        hangArm = transform.FindChild("HangArms").gameObject;

        rigidbody.useConeFriction = true;
        float feetHeight = 0.2f;
        // Rotation stays under script control; resetRotation, HandleSensorRotation and
        // RotateAroundFeet turn the transform directly.
        rigidbody.freezeRotation = true;

        sensorGO = new GameObject("Sensors");
        sensorGO.transform.parent = transform;
        sensorGO.transform.position = transform.position;
        float armSensorOffset = 3.6f;
        
        //Feet
        for (int i = 0; i < 2; i++) {

            feetSensorsShp[i] = new GameObject("feetSensor" + (i + 1));
            feetSensorsShp[i].transform.parent = sensorGO.transform;
            MaxSensor mSensor = (MaxSensor)feetSensorsShp[i].AddComponent(typeof(MaxSensor));

            feetSensors[i]  = mSensor;
            feetSensors[i].directionReleativeToMax = false;
            mSensor.distToTrigger = 6;

            mSensor.direction = Vector3.down;

            if( i == 0 ) {
                feetSensorsShp[i].transform.localPosition = new Vector3(0f, -2.5f, 0) * scale;
            } else {            
                feetSensorsShp[i].transform.localPosition = new Vector3(0f, -2.5f, 0) * scale;
            }

        }

        armSensorsShp = new GameObject("armSensor");
        armSensorsShp.transform.parent = sensorGO.transform;
        MaxSensor armSensor = (MaxSensor)armSensorsShp.AddComponent(typeof(MaxSensor));
        armSensors = armSensor;
        armSensor.distToTrigger = 4;

        armSensor.direction = Vector3.right;
        // Places the arm sensor at local (0.9, -0.36): -3.8 + 3.6 = -0.2, times 1.8.
        // SetSensorDirection then flips the x to match the facing.
        armSensorsShp.transform.localPosition = (new Vector3(0.5f, -3.8f + armSensorOffset)) * scale;
        SetSensorDirection();
        
        state.SetStateIdle();

        FollowTarget2D fol = (FollowTarget2D) max3dAnimation.GetComponent( typeof( FollowTarget2D));
        // Makes the render plane follow the rig's root bone.
        fol.target = GameObject.Find( "Bip01").transform;
    }

    public void OnFreeze() {
        // A freeze during respawn leaves the frozen overlay hidden.
        if( isReSpawning) {
            return;
        }

        frozenMax.renderer.enabled = true;
    }
    
    public void OnDefrost() {
        frozenMax.renderer.enabled = false;
    }
    
    public void OnCollisionStay(Collision col) {
        inCollision = true;
    }

    /// <summary>
    /// Filters the raw probe result from UpdateNow. Grounding takes several consecutive hits, then
    /// samples the ground body's motion and may launch Max off fast-rising ground; a miss resets
    /// the counter and damps the leaving speed.
    /// </summary>
    public void SetOnGround( bool _onGround) {
        
        if( _onGround) {
            landCounter++;

            // Runs on every grounded call, even before the threshold, using each foot's last hit.
            // For example, feet at (-0.1, 0) and (0.1, 0.1) give atan2(0.1, 0.2), about 26.6
            // degrees.
            groundAngle = Mathf.Rad2Deg * Mathf.Atan2(  feetSensors[1].rh.point.y - feetSensors[0].rh.point.y, feetSensors[1].rh.point.x - feetSensors[0].rh.point.x);

            if( landCounter > LAND_THRESSHOLD) {
                    
                    // The landing sound fires only on the transition from air to ground.
                    if( !onGround) {
                        GameHandler.instance.maxSounds.land = true;
                    }

                    onGround = true;
                    
                Vector3 newGroundVelocity = new Vector3(0f, 0f, 0f);
                Vector3 newGroundAngVelocity = new Vector3(0f, 0f, 0f);
                
                    // Foot 0's body comes first. Foot 1's body replaces it only when the velocity
                    // already taken is faster than Max's own speed.
                    if( feetSensors[0].isTriggered && feetSensors[0].targetRigidBody != null) {
                        newGroundVelocity = feetSensors[0].targetRigidBody.GetPointVelocity( transform.position + Vector3.down * 7f);
                        newGroundAngVelocity = feetSensors[0].targetRigidBody.angularVelocity;
                        groundGO = feetSensors[0].targetRigidBody.gameObject;
                    }
                    
                    if( feetSensors[1].isTriggered && feetSensors[1].targetRigidBody != null) {
                        if( newGroundVelocity.magnitude > rigidbody.velocity.magnitude) {
                                newGroundVelocity = feetSensors[1].targetRigidBody.GetPointVelocity( transform.position + Vector3.down * 7f);
                                newGroundAngVelocity = feetSensors[1].targetRigidBody.angularVelocity;
                                groundGO = feetSensors[1].targetRigidBody.gameObject;
                        }
                    }
                    
                    // Keeps the previous ground vertical speed so dVelocityY holds the change
                    // between successive landed updates.
                    oldVelocityY = groundVelocity.y;
                    groundVelocity = newGroundVelocity;
                    dVelocityY = groundVelocity.y - oldVelocityY;

                    groundAngVelocity = newGroundAngVelocity;
                
                    // Launch rule: on bouncy ground rising faster than 10, Max gets 1.75 times its
                    // speed (20 gives 35); on any other ground rising faster than 40, 1.5 times
                    // (50 gives 75). stateDuration > 1 skips the first update in a state.
                    if( groundGO != null && allowCrazyPhysics) {
                        ObjectAttributes objectAttributes = (ObjectAttributes)groundGO.GetComponent( typeof( ObjectAttributes));
                        
                        // Passes when the ground has no ObjectAttributes or has them with
                        // diasableCrazyPhysics unset.
                        if(    (objectAttributes != null && !objectAttributes.diasableCrazyPhysics)
                            || (objectAttributes == null)) {

                            if( objectAttributes != null && objectAttributes.bouncyUnderground && groundVelocity.y > 10 && state.stateDuration > 1f) {
                                rigidbody.velocity = new Vector3( rigidbody.velocity.x, groundVelocity.y * 1.75f, rigidbody.velocity.z);
                            } else if( groundVelocity.y > 40 && state.stateDuration > 1f) {
                                rigidbody.velocity = new Vector3( rigidbody.velocity.x, groundVelocity.y * 1.5f, rigidbody.velocity.z);
                            }
                        }
                    }
            }

        } else {
            if( !onGround) {
                // When already airborne and falling early in a state, the x speed is cut to a
                // third and z is zeroed, e.g. 30 becomes 10.
                if( rigidbody.velocity.y < 0 && state.stateDuration < 2) {
                    rigidbody.velocity = new Vector3( rigidbody.velocity.x / 3f, rigidbody.velocity.y, 0f);
                }
            }

                onGround = false;
                // Any airborne result restarts the landing count, so LAND_THRESSHOLD counts only
                // consecutive hits.
                landCounter = 0;
            
        }
    }
    
    public void Activate3dModel()
    {
        Tools.ActivateRendererInChildren( max3dAnimation );
    }
    
    void HandleBeginGame() {
        maxSpawnAnimation.Hide();
        // Physics resumes and inGame lets UpdateNow run its movement code.
        rigidbody.isKinematic = false;
        inGame = true;
    }
    void HandleResumeGame() {
        rigidbody.isKinematic = false;
        maxSpawnAnimation.Hide();
        inGame = true;
    }
    void HandleEndGame() {
        rigidbody.isKinematic = true;
        inGame = false;
    }
    
    /// <summary>
    /// Handles visuals only. Until the start fade completes, the spawn animation copies the fade
    /// color. The 3D renderers are toggled once per change of freezeMode, and isFrozen remembers
    /// the last state so they are not toggled again on every frame.
    /// </summary>
    void Update() {

        if( GameHandler.instance == null)
            return;


        if( isReSpawning || state.state == MaxStates.States.LEVEL_COMPLETE) {
            return;
        }

        if( !GameHandler.instance.startFade.complete) {
            maxSpawnAnimation.gameObject.renderer.material.color = GameHandler.instance.startFade.renderer.material.color;
        }

        if( GameHandler.instance.freezeMode && !isFrozen) {
            isFrozen = true;
    	        Tools.DeActivateRendererInChildren( max3dAnimation );
        } else if( !GameHandler.instance.freezeMode && isFrozen) {
            isFrozen = false;
                Tools.ActivateRendererInChildren( max3dAnimation );
        }
    }
    
    /// <summary>
    /// Runs one gameplay step. UpdateNow is not a Unity message, so it runs only when called. In
    /// order, it recovers from getting stuck, runs the level-complete outro, returns when off
    /// screen or kinematic, reads input, probes the ground, picks a state through MaxStates, and
    /// then dispatches to the climb, ground, steep-slope or jump handling.
    /// </summary>
    public void UpdateNow() {
    bool possiblyStuck = false;
    // Stuck test: airborne with no hang or climb, vertical speed below 10, and a capsule of radius
    // 1.8 from 6 above to 6 below the center overlaps geometry.
    if( GameHandler.instance.inGame && inGame && !onGround && !isHanging && !climbMove && !climbingUp && !rigidbody.isKinematic) {
        if( Mathf.Abs( rigidbody.velocity.y) < 10 && Physics.CheckCapsule( transform.position + 6 * Vector3.up , transform.position + 6 * Vector3.down, 1.8f, layerGrabObstacles)) {
            possiblyStuck = true;
            framesStuck++;
            // After 25 consecutive stuck calls, Max is dropped onto the ground below and marked
            // grounded.
            if( framesStuck == FRAMES_STUCK_COUNT_TO) {
                Debug.DrawLine( transform.position + 6 * Vector3.up, transform.position + 6 * Vector3.down);
                Debug.Log( "could be stuck= " + Time.realtimeSinceStartup);
                transform.position = FindFeetOnGroundPosition( transform.position);
                rigidbody.velocity = Vector3.zero;
                onGround = true;
                framesStuck = 0;
            }
        }
    }
    // Any call that does not look stuck resets the count, so only an unbroken run triggers
    // recovery.
    if( !possiblyStuck) {
        framesStuck = 0;
    }

        

        // Outro: each call shrinks the render plane by 0.05, spins it 10 degrees and moves it 10%
        // of the way to the end zone. From a scale of 1 this takes about 20 calls, after which
        // scores are shown and Max is destroyed.
        if( state.state == MaxStates.States.LEVEL_COMPLETE) {
            GameHandler.instance.inGame = false;
            rigidbody.isKinematic = true;
            if( max3dAnimation.transform.localScale.x > 0) {
                max3dAnimation.transform.localScale -= new Vector3(0.05f,0.05f);
                max3dAnimation.transform.Rotate( new Vector3( 0,0,10));
                FollowTarget2D fol = (FollowTarget2D) max3dAnimation.GetComponent( typeof( FollowTarget2D));
                fol.enabled = false;

                max3dAnimation.transform.position += (GameHandler.instance.endZone.transform.position - max3dAnimation.transform.position) * 0.1f;


                // The elf's active flag makes its sound play only once.
                if( !GameHandler.instance.elf.gameObject.active) {
                    GameHandler.instance.elf.gameObject.active = true;
                    GameHandler.instance.elf.PlaySound();
                }
            } else {
                GameHandler.instance.elf.ShowScores();
                Destroy( gameObject);
            }
    		maxAnimator.UpdateAnimation();
            return;
        }
        
        if( !inGame) {
            return;
        }

        
        // Pins z to zero so the physics stays in the 2D plane.
        transform.position = new Vector3( transform.position.x, transform.position.y, 0);
        
        //Hard Debug Commands

        if( GameHandler.instance.wiiTester != null && GameHandler.instance.wiiTester.minus) {
            SendMessage("OnDeath");
        }
        if( Input.GetKey( KeyCode.K)) {
            OnDeath();
        }
        
        // A quick climb with no move pending and no hang joint is stale and gets cleared.
        if( quickClimb && !climbMove && !climbDone && hangJoint == null) {
            quickClimb = false;
        }
        
        //If Max outside Screen don't do nothing
        if( GameHandler.instance.activityArea != null 
            && !Tools.BoundsIntersect( GameHandler.instance.activityArea.bounds, collider.bounds)) {
        
			DisableMoveJoint();
			onScreen = false;
            return;
        } else {
    		// Hints are cleared on each on-screen call and raised again by the Show*Hint methods
    		// later in the same call.
    		onScreen = true;
            
            Hints.instance.showClimbHint = false;
            Hints.instance.showGrabHint = false;
            Hints.instance.showHintHint = false;
        }
        
        if( rigidbody.isKinematic) {
            return;
            }
        
        if( isReSpawning) {
            return;
        }

        // Guard against jumps in position: a move of more than 100 units since the previous call
        // restores lastPos. Vector3.zero means no position has been recorded yet.
        if( lastPos != Vector3.zero && Vector3.Distance( transform.position, lastPos) > 100f) {
            ResetToLastPos();
        }
        lastPos = transform.position;
        
        // lockControls wins over the wiiTester, and the wiiTester wins over Unity's Input.
        if( GameHandler.instance.lockControls) {
            horizontal = 0f;
            vertical = 0f;
            action = false;
            jump = false;
            
        } else if( GameHandler.instance.wiiTester != null) {
            horizontal = GameHandler.instance.wiiTester.directionVec.x;
            vertical = GameHandler.instance.wiiTester.directionVec.y;
            action = GameHandler.instance.wiiTester.nunC;
            jump = GameHandler.instance.wiiTester.nunZ;
        } else {
            horizontal = Input.GetAxis("Horizontal");
            vertical = Input.GetAxis("Vertical");
            
            action = Input.GetButton("Push/Pull"); //Push/Pull
            jump = Input.GetButton("Jump"); //Jump
        }

        // Each call puts both foot sensors at local (0, -2.7, 0), then shifts them 0.1 left and
        // 0.1 right in world space, so groundAngle has two separate points.
        for (int i = 0; i < 2; i++) {
            feetSensorsShp[i].transform.localPosition = new Vector3( 0, -1.5f, 0) * scale;
            if( i == 0)
                feetSensorsShp[i].transform.position += new Vector3( -0.1f, 0, 0);
            if( i == 1)
                feetSensorsShp[i].transform.position += new Vector3( 0.1f, 0, 0);
        }
                    
                    // Three probes start 4 below the center at -1.5, 0 and +1.5 in Max's rotated
                    // frame and cast 4.5 straight down; their hit count is the ground evidence.
                    Ray leftProbe = new Ray(transform.position + transform.rotation * new Vector3( -1.5f, -4, 0), Vector3.down );
                    Ray middleProbe = new Ray(transform.position + transform.rotation * new Vector3( 0 , -4, 0), Vector3.down );
                    Ray rightProbe = new Ray(transform.position + transform.rotation * new Vector3( 1.5f, -4, 0), Vector3.down );
            int numOfActiveSens = (Physics.Raycast(leftProbe, 4.5f, layerGrabObstacles) ? 1 : 0) +  (Physics.Raycast(middleProbe, 4.5f, layerGrabObstacles) ? 1 : 0) + (Physics.Raycast(rightProbe, 4.5f, layerGrabObstacles) ? 1 : 0);
            // A 5-wide horizontal line through the center detects a wall cutting through Max's
            // body.
            bool pointLinecast = Physics.Linecast( transform.position + Vector3.left * 2.5f, transform.position + Vector3.right * 2.5f, layerGrabObstacles);
                Debug.DrawRay( leftProbe.origin, leftProbe.direction * 3f, Color.yellow);
                Debug.DrawRay( middleProbe.origin, middleProbe.direction * 3f, Color.yellow);
                Debug.DrawRay( rightProbe.origin, middleProbe.direction * 3f, Color.yellow);
                Debug.DrawLine( transform.position + Vector3.left * 2.5f, transform.position + Vector3.right * 2.5f);
                
                
             // Grounded needs two or more probe hits, or one hit with the center line clear. One
             // hit beside a wall reads as airborne, so brushing a wall edge does not count as
             // ground. Set-off and quick climb always read as airborne.
             if( !settingOff && !quickClimb && ((numOfActiveSens >= 1 && !pointLinecast ) || numOfActiveSens >= 2)) {
                 SetOnGround( true );
             } else {
                SetOnGround( false );
             }

        if( !isHanging && !climbingUp) {
                direction = horizontal;
        }

        // MaxStates derives state and subState from the fields set above, so the probes and input
        // must be in place before this call.
        state.setState( this);

        GameHandler.instance.maxSounds.run = false;
        
        
        // If the climb target was destroyed mid-climb, the climb is dropped and Max is put
        // straight into falling.
        if( state.subState == MaxStates.SubStates.JUMP_CLIMB || state.subState == MaxStates.SubStates.JUMP_QUICK_CLIMB) {

            if( climbTarget == null) {

                climbingUp = false;
                climbDone = false;
                RemoveHangingJoint();

                state.state = MaxStates.States.JUMP;
                state.subState = MaxStates.SubStates.JUMP_DOWN;
                maxAnimator.UpdateAnimation();
            }
        }
        
        if( climbDone) {
            climbDone = false;

            ClimbDone();
            return;
        }
        
        // The teleport for the climb takes this whole update; movement resumes on the next call.
        if( climbMove) {
            MoveToHereOnNextFixedUpdate( climbMoveTo);
            return;
        }
        
        
        maxAnimator.UpdateAnimation();

        
        if( !onGround) {
            // Airborne facing is locked when Max is tilted more than 30 degrees either way or
            // while action is held.
            if( (transform.rotation.eulerAngles.z > 30 && transform.rotation.eulerAngles.z < 330) || action) {
                //Make No Movement Dir Changes When In The Air
                state.lookingDir = state.lastLookingDir;
            }
        }

        if( state.lookingDir != state.lastLookingDir ) {
            // The arm sensor and hang arm are moved only when the facing changes.
            SetSensorDirection();
        }

        if( onGround) {
            // Touching ground ends any hang and allows the next jump.
            RemoveHangingJoint();
            inJump = false;
        }

        if( !action && !climbingUp) {
            RemoveGrabbingJoint();
        }
        
        if( state.state == MaxStates.States.ON_GROUND) {
            // A stateDuration of 1 marks the first update in the ground state, when the grounded
            // physics settings are applied once.
            if( state.stateDuration == 1) {
                SetGroundConditions();
            }

            // With neither foot sensor hitting, the in-air material is used even in the ground
            // state.
            if( !feetSensors[0].isTriggered && !feetSensors[1].isTriggered) {
                collider.material = inAirMaterial;
            }

            if( state.subState == MaxStates.SubStates.ON_GROUND_SLIDE) {
                
                EnableMoveJoint();
                GameHandler.instance.maxSounds.stop = true;

                // A slide holds still for 10 duration units, then drives at RUN_V. Setting
                // subStateDuration to 10000 keeps later calls in that driving branch.
                if( state.subStateDuration < 10f) {
                    moveJoint.targetVelocity = new Vector3(0f, 0f, 0f);
                } else {
                    curTargetSpeed = RUN_V;
                    moveJoint.targetVelocity = new Vector3( -(int)state.lookingDir * curTargetSpeed, 0f, 0f);
                    state.subStateDuration = 10000f;
                }
            } else {

                if( !moveJointEnabled) {
                    EnableMoveJoint();
                }

                HandleGroundMovement();
                
                if( isGrabbing) {
                    if( grabJoint != null && grabJoint.connectedBody == null) {
                        RemoveGrabbingJoint();
                    }
                    
                    HandleSensorRotation();
                } else {
                    
                    
		            // A jump is only accepted after LAND_THRESSHOLD + 5 duration units on the
		            // ground, 7 with the default, so a landing cannot be chained straight into a
		            // jump.
		            if( state.stateDuration > LAND_THRESSHOLD + 5) {
		                HandleJump();
		            }
                    HandleSensorRotation();
                    
                    
                    if( armSensors.isTriggered) {
                        HandleGrab();
                        ShowGrabHint();
                    }

                }

            }
        }
        
        
        if( state.state == MaxStates.States.SLOPE_TOO_STEEP) {
            
            GameHandler.instance.maxSounds.slide = true;
            HandleSensorRotation();

                // The tilt is brought into the -180 to 180 range, e.g. 350 becomes -10, and its
                // sign sets actionDir.
                float maxOldSlopeInDeg = transform.localRotation.ToEulerAngles().z * Mathf.Rad2Deg;
                if( maxOldSlopeInDeg > 180)
                    maxOldSlopeInDeg -= 360;

                if( maxOldSlopeInDeg < 0) {
                    actionDir = -1;
                } else {
                    actionDir = 1;
                }

                // Moving and jumping are allowed only when the input points the way these sign
                // pairs allow; otherwise the drive is turned off and the in-air material lets Max
                // slide down.
                if( direction > 0 && maxOldSlopeInDeg < 0) {
                    HandleGroundMovement();
                    
                    if( state.stateDuration > 1) {
                        HandleJump();
                    }
                } else if( direction < 0 && maxOldSlopeInDeg >= 0) {// want to go edge up
                    HandleGroundMovement();

                    if( state.stateDuration > 1) {
                        HandleJump();
                    }
                } else {
                    DisableMoveJoint();
                    collider.material = inAirMaterial;
                }
        }

        if( state.state == MaxStates.States.JUMP) {
            
            if( action || (jump  && !isHanging && !climbingUp && rigidbody.velocity.y > 0)) {
                HandleQuickClimb();
            }
            
            if( state.stateDuration == 1) {
                SetAirConditions();
            }
            
            if( state.subState == MaxStates.SubStates.JUMP_SETOFF && settingOff) {
                // With jump held, one extra boost is added at stateDuration 5 of the set-off.
                if( jump && state.stateDuration < SETOFF_THRESSHOLD && state.stateDuration == 5) {
                    AddJumpingPower();
                }
                if( state.stateDuration == SETOFF_THRESSHOLD) {
                    settingOff = false;
                }
            }
            
            if( isGrabbing) {
                RemoveGrabbingJoint();
            }
            
            if( isHanging) {
                
                // A hang joint whose body is gone is released, unless it was made against a
                // body-less collider on purpose.
                if( hangJoint.connectedBody == null && !hangInKinematic) {
                    RemoveHangingJoint();
                    ignoreHanging = false;
                    return;
                }


                int dir = (state.lastLookingDir == MaxStates.Direction.LEFT)? -1 : 1;
                // A ray from 5 above the center, 4 units in the last facing, releases the hang if
                // something blocks Max at head height.
                Ray checkFwdIfStruckInScreen = new Ray( transform.position + Vector3.up * 5, Vector3.right * dir);
            Debug.DrawRay( checkFwdIfStruckInScreen.origin, checkFwdIfStruckInScreen.direction * 4, Color.yellow);
                RaycastHit hit3;
                if (Physics.Raycast(checkFwdIfStruckInScreen, out hit3, 4, layerGrabObstacles)) {
                    RemoveHangingJoint();
                    
                    
                    return;
                }
                
                // While hanging, horizontal input swings Max with a force of 5000 per unit of
                // input.
                rigidbody.AddForce(horizontal* 5000, 0, 0);
				
				ShowClimbHint();
                
                // Down below -0.2 lets go. Up starts a climb only after more than 5 units in the
                // hanging substate, so the grab input does not trigger an instant climb.
                if( vertical < -0.2f) {
                    RemoveHangingJoint();
                } else if( vertical > 0.0f && state.subState == MaxStates.SubStates.JUMP_HANGING && state.subStateDuration > 5) {
                    StartClimbingUp();
                }
                
                // Jump with down held and the stick near center drops off the ledge with one jump
                // boost.
                if( jump && !action && Mathf.Abs( horizontal) < 0.5f && vertical <= -0.5f) {
                    RemoveHangingJoint();
                    AddJumpingPower();
                }
            } else {
                if( action || (jump  && !isHanging && !climbingUp && rigidbody.velocity.y > 0f)) {
                    HandleQuickClimb();
                }
            }
            

            if( !isHanging && !climbingUp) {
                soonToLand = false;

                // A successful hang returns early, so air movement and the landing ray do not run
                // on the hang's first update.
                HandleHang();
                
                if( isHanging) {
                    return;
                }

                resetRotation();
				HandleAirMovement();
				
                if( rigidbody.velocity.y < 0) {



        // A 15-unit downward ray from the center while falling marks an imminent landing.
        Ray downFwd = new Ray(transform.position, Vector3.down);
                Debug.DrawRay( downFwd.origin, downFwd.direction * 15, Color.yellow);
        RaycastHit hit5;
        if (Physics.Raycast(downFwd, out hit5, 15, layerObstacles)) {
                   soonToLand = true;
                   }

                }
            }
        }

    
        // Keeps this update's velocity for OnCollisionEnter and clears the contact flag for the
        // next interval.
        oldVelocity = rigidbody.velocity;
        inCollision = false;
    }

    /// <summary>
    /// Turns the hold into a destination. It releases the hang joint, maps the stored local climb
    /// point back to world space, and places climbMoveTo above and past it. It then stands Max
    /// upright and sets climbMove so the next UpdateNow teleports him.
    /// </summary>
    public void ClimbDone() {

        RemoveHangingJoint();
        ignoreHanging = false;

        int dir = (state.lastLookingDir == MaxStates.Direction.LEFT)? -1 : 1;

            if( climbTarget == null) {
                return;
            }
            Vector3 climbTargetPos = climbTarget.TransformPoint( climbDistRelativeToTarget);

        if( state.subState == MaxStates.SubStates.JUMP_QUICK_CLIMB) {
            // Quick climbs go 6.5 up and 2 forward, plain climbs 6 up and 1.5 forward. For
            // example, a plain climb facing left from (10, 5, 0) targets (8.5, 11, 0).
            climbMoveTo = climbTargetPos + Vector3.up * 6.5f + 2f * dir * Vector3.right;
        } else {
            climbMoveTo = climbTargetPos + Vector3.up * 6f + 1.5f * dir * Vector3.right;
        }

        Debug.DrawLine( climbMoveTo + Vector3.down , climbMoveTo + Vector3.up);
        // If a capsule of radius 2 spanning 1 below to 1 above the destination overlaps geometry,
        // Max stays where he is.
        if( Physics.CheckCapsule( climbMoveTo + Vector3.down , climbMoveTo + Vector3.up, 2f, layerGrabObstacles)) {
            climbMoveTo = transform.position;
        }
        
        
        transform.rotation = Quaternion.AngleAxis( 0, Vector3.forward);
        
        maxAnimator.UpdateAnimation();
        climbMove = true;
    }


    /// <summary>
    /// Completes a climb: forces the standing ground state and feeds the animator with
    /// stateDuration at LAND_THRESSHOLD before setting it to 1. It then clears all climb and
    /// set-off flags, restores physics and ground settings, and only at the end moves the transform
    /// to pos.
    /// </summary>
    private void MoveToHereOnNextFixedUpdate( Vector3 pos) {
        climbMove = false;
        state.state = MaxStates.States.ON_GROUND;
        state.subState = MaxStates.SubStates.ON_GROUND_STAND;
        state.stateDuration = LAND_THRESSHOLD;
        maxAnimator.UpdateAnimation();
        state.stateDuration = 1;
        onGround = true;
        rigidbody.isKinematic = false;
        climbingUp = false;
        quickClimb = false;
        settingOff = false;

        rigidbody.WakeUp();
        
        SetGroundConditions();
        

        HandleSensorRotation();
        
        transform.position = pos;
    }

    public void OnDrawGizmos() {
        // Marks the stored climb point in the editor while a climb target exists.
        if( climbTarget != null) {
            Vector3 climbTargetPos = climbTarget.TransformPoint( climbDistRelativeToTarget);
            
            Gizmos.color = Color.red;
            Gizmos.DrawSphere( climbTargetPos, 0.1f);
        }
    }

    /// <summary>
    /// Begins a climb from a hang. It refuses, with a failed-attempt animation, when there is a
    /// roof within 15 along Max's up or the standing spot is blocked. It refuses silently on
    /// noClimb. Otherwise it sets climbingUp and keeps the hang joint until ClimbDone.
    /// </summary>
    void StartClimbingUp() {
        
        if( !isHanging)
            return;
        
        Ray checkForRoof = new Ray( transform.position, transform.rotation * Vector3.up);
        Debug.DrawRay( checkForRoof.origin, checkForRoof.direction * 15, Color.yellow);
        
        RaycastHit hit3;
        if (Physics.Raycast(checkForRoof, out hit3, 15, layerGrabObstacles)) {
            
            maxAnimator.ShowClimbAttempt();
            return;
        }
        
        Vector3 climbTargetPos = climbTarget.TransformPoint( climbDistRelativeToTarget);
        int dir = (state.lastLookingDir == MaxStates.Direction.LEFT)? -1 : 1;
        climbMoveTo = climbTargetPos + Vector3.up * 6f + 1.5f * dir * Vector3.right;
        if( Physics.CheckCapsule( climbMoveTo + Vector3.down , climbMoveTo + Vector3.up, 2f, layerGrabObstacles)) {
            maxAnimator.ShowClimbAttempt();
            return;
        }
        
        ObjectAttributes objectAttributes = (ObjectAttributes)climbTarget.gameObject.GetComponent( typeof( ObjectAttributes));
        if( objectAttributes != null && objectAttributes.noClimb) {
            return;
        }
        
            
        rigidbody.freezeRotation = true;
        climbingUp = true;
        isHanging = false;

        GameHandler.instance.maxSounds.climb = true;
    }
    
    public   void RemoveGrabbingJoint() {
        
        // A leftover hinge with neither a grab nor a hang recorded is destroyed here, so
        // HandleHang and HandleGrab, which refuse while any hinge exists, are not blocked by it.
        if( !isGrabbing && !isHanging && gameObject.hingeJoint != null) {
            Destroy( gameObject.hingeJoint);
        }
        
        if( !isGrabbing)
            return;
        
        
        
        
        isGrabbing = false;

        
        if( grabJoint != null && grabJoint.connectedBody != null) {
            ObjectAttributes objectAttributes = (ObjectAttributes)grabJoint.connectedBody.gameObject.GetComponent( typeof( ObjectAttributes));
            // A body that was rotation-locked when grabbed is let free again on release.
            if( objectAttributes != null && objectAttributes.lockRotOnGrab) {
                grabJoint.connectedBody.freezeRotation = false;
            }
        
            Destroy( grabJoint);
            grabJoint = null;
        }
    }
    
    /// <summary>
    /// Ends a hang: restores frozen rotation, lets the feet see the released body again, destroys
    /// the joint, and blocks new hangs until ResetIgnoreHang is invoked by name after
    /// ignoreHangTime seconds.
    /// </summary>
    public void RemoveHangingJoint() {
        if( hangJoint == null)
            return;
        
        rigidbody.freezeRotation = true;
        
        settingOff = false;
        inJump = false;

        feetSensors[1].ignoreRB = null;
        feetSensors[0].ignoreRB = null;
        isHanging = false;
        Destroy( hangJoint);
        hangJoint = null;

        ignoreHanging = true;
        Tools.Invoke( "ResetIgnoreHang", ignoreHangTime, gameObject);
    }

    public void ResetIgnoreHang() {
        ignoreHanging = false;
    }
    
    void OnDisable() {
        StopAllCoroutines();
    }

    /// <summary>
    /// Starts a ground jump when jump is held, no jump is active and Max is not landing. Vertical
    /// speed is zeroed first unless the ground rises at 10 or more, then two boosts are tried and
    /// Max is turned upright around his feet.
    /// </summary>
    void HandleJump() {

        if( jump && !inJump && state.subState != MaxStates.SubStates.ON_GROUND_LAND) {
            inJump = true;
            settingOff = true;
            
            GameHandler.instance.maxSounds.jump = true;
            
            if( groundVelocity.y < 10) {
                rigidbody.velocity = new Vector3( rigidbody.velocity.x, 0, 0);
            }

            AddJumpingPower();
            AddJumpingPower();
            
            RotateAroundFeet(0f);
        }
    }

    /// <summary>
    /// Adds JUMP_V upward while the vertical speed is below JUMP_V times
    /// state.SETTING_OFF_THRESHOLD, so repeated calls cannot stack without limit; kinematic bodies
    /// are left alone.
    /// </summary>
    void AddJumpingPower() {
        
        if( rigidbody.isKinematic) {
            return;
        }
        if( rigidbody.velocity.y < JUMP_V * state.SETTING_OFF_THRESHOLD) {
            rigidbody.velocity += new Vector3( 0, JUMP_V);
        }
    }
    
    /// <summary>
    /// Looks for a ledge in front of the hands. It needs a wall hit at grab height and open space 3
    /// higher, then finds the ledge top with an upward ray scan. Clearance above and below Max and
    /// at the hang spot must be free and noHang unset. Max is then moved under the edge, hung on a
    /// limited hinge, and the climb point is stored relative to the edge's transform.
    /// </summary>
    void HandleHang() {

        int dir = (state.lookingDir == MaxStates.Direction.LEFT)? -1 : 1;
    
        float offsetFeetToGrabHeight = 2.4f;
        float offsetToGrabfromCenter = 1.5f * dir;
        float sensBackwardsLength = 3f;
        
        // The grab height is 2.4 above the center and is taken from the position before any move.
        Vector3 hangPos = new Vector3(transform.position.x, offsetFeetToGrabHeight + transform.position.y);
        
        if( ignoreHanging)
            return;

        if( gameObject.hingeJoint != null) {
            return;
        }

        Ray checkEdge = new Ray( hangPos , new Vector3(dir, 0, 0));
        float edgeLength = 4.4f;
        Debug.DrawRay( checkEdge.origin, checkEdge.direction * edgeLength, Color.green);

        RaycastHit hitEdge;
        bool didHitEdge = Physics.Raycast(checkEdge, out hitEdge, edgeLength, layerGrabObstacles);
        float checkEdgeHoriOffset = Vector3.Distance( hangPos, hitEdge.point);
                
                if( didHitEdge) {
                    
                    climbToPos = Vector3.zero;
                    
                    Ray checkEdge2 = new Ray( hangPos + Vector3.up * sensBackwardsLength, new Vector3(dir, 0, 0));
                    // The second ray reaches 1.5 past the wall, e.g. 3.5 for a wall 2 away; a hit
                    // 3 units higher means the wall goes on and there is no ledge.
                    float edgeLength2 = checkEdgeHoriOffset + 1.5f;
                    Debug.DrawRay( checkEdge2.origin, checkEdge2.direction * edgeLength2, Color.yellow);
                    
                    if( Physics.Raycast(checkEdge2, edgeLength2, layerGrabObstacles)) {
                        return;
                    }
                    
                    // Rays step up by 0.3 from 0 to 2.7; climbToPos keeps the last hit before the
                    // first miss. For example, hits up to 0.9 and a miss at 1.2 leave the point
                    // from the 0.9 ray, just under the ledge top.
                    for( int i=0;i<10;i++) {
                        Ray checkGrabPos = new Ray( hangPos + Vector3.up * ((float)i/10f) * sensBackwardsLength, new Vector3(dir, 0, 0));
                        Debug.DrawRay( checkGrabPos.origin, checkGrabPos.direction * edgeLength2, Color.red);
                        
                        RaycastHit hit2;
                        if (Physics.Raycast(checkGrabPos, out hit2, edgeLength2, layerGrabObstacles)) {
                            climbToPos = hit2.point;
                        } else {
                            break;
                        }
                    }
                    
                    if( climbToPos == Vector3.zero) {
                        return;
                    }
                    
                    // A 20-unit ray from 10 above the center down along Max's axis; any grab
                    // obstacle on that span cancels the hang.
                    Ray checkIfClimbPosIsGrabable = new Ray( transform.position + Vector3.up * 10f, transform.rotation * Vector3.down);
                    Debug.DrawRay( checkIfClimbPosIsGrabable.origin, checkIfClimbPosIsGrabable.direction * 20, Color.white);
                    
                    if (Physics.Raycast(checkIfClimbPosIsGrabable, 20, layerGrabObstacles)) {
                        return;
                    }
 
                    Collider grabbedHangCollider = hitEdge.collider;
                    Rigidbody grabbedHangRB = grabbedHangCollider.attachedRigidbody;
                    
                    
                    // noHang is read from the hit collider's object, or from its parent when the
                    // object has no ObjectAttributes.
                    ObjectAttributes objectAttributes = (ObjectAttributes)grabbedHangCollider.gameObject.GetComponent( typeof( ObjectAttributes));
                    if( objectAttributes == null && grabbedHangCollider.transform.parent != null) {
                        objectAttributes = (ObjectAttributes)grabbedHangCollider.transform.parent.gameObject.GetComponent( typeof( ObjectAttributes));
                    }
                    if( objectAttributes != null && objectAttributes.noHang) {
                        return;
                    }
                    
                    
                    
                    // A ray from 10 above the ledge point, set back by the grab offset and 22
                    // long, must miss, so the spot where Max will hang is free.
                    Ray checkEdgeAtHangPos = new Ray( climbToPos + Vector3.up * 10 - Vector3.right * offsetToGrabfromCenter, Vector3.down);
                    Debug.DrawRay( checkEdgeAtHangPos.origin, checkEdgeAtHangPos.direction * 22, Color.magenta);
                    
                    if(Physics.Raycast(checkEdgeAtHangPos, 22, layerGrabObstacles)) {
                        return;
                    }
                    
                    
                    {
                        isHanging = true;
                        // Moves Max so that a point 1.5 ahead and 2.4 up from his center lands on
                        // the ledge point.
                        transform.position = climbToPos - Vector3.right * offsetToGrabfromCenter - Vector3.up * offsetFeetToGrabHeight;

                        hangJoint = (HingeJoint)gameObject.AddComponent(typeof(HingeJoint));
                        
                        if( grabbedHangRB == null) {
                            hangInKinematic = true;
                        } else {
                            hangInKinematic = false;
                                // Both feet ignore the hung body so it is not counted as ground
                                // while hanging.
                                feetSensors[1].ignoreRB = grabbedHangRB;
                                feetSensors[0].ignoreRB = grabbedHangRB;
                            hangJoint.connectedBody = grabbedHangRB;
                        }
                        hangJoint.anchor = hangPos + Vector3.right * offsetToGrabfromCenter - transform.position;

                        hangJoint.axis = Vector3.forward;
                        
                        JointLimits limits = new JointLimits();
                            limits.min = -20 * (int)state.lookingDir; //lookingDir = 1 => limits = -20
                            limits.minBounce = 0; //lookingDir = 1 => bounce = 0
                            limits.max = 20 * (int)state.lookingDir; //lookingDir = 1 => limits = 20
                            limits.maxBounce = 10; //lookingDir = 1 => bounce = 10
                        hangJoint.limits = limits;
                        hangJoint.useLimits = true;
                        
                        // Beyond this force the joint breaks and Unity calls OnJointBreak.
                        hangJoint.breakForce = 10000f;
                    
                        rigidbody.velocity = Vector3.zero;
                        
                
                        climbTarget = hitEdge.collider.transform;
                

                        climbDistRelativeToTarget = climbToPos - climbTarget.position;
                        
                        // The implicit Vector3 to Vector4 conversion sets w to 0, so the matrix
                        // applies only the inverse rotation and scale, which gives a local offset
                        // that TransformPoint can turn back into a world point.
                        climbDistRelativeToTarget = (Vector3)(climbTarget.worldToLocalMatrix * climbDistRelativeToTarget);

                        GameHandler.instance.maxSounds.grab = true;
                    }
                }
        }
        
        
    


    /// <summary>
    /// Grabs an edge mid-jump and goes straight into a climb. It needs a forward hit at arm height,
    /// the arm sensor triggered and jump held. The target must allow hanging and climbing, and the
    /// space above and past the edge must be clear. Max then shifts to the wall, is pinned with a
    /// hinge at the hang arm, and is marked as climbing.
    /// </summary>
    void HandleQuickClimb() {
        
        
        
        // A climb under way already holds its hang joint, so a second call adds none.
        if( ignoreHanging || climbingUp)
            return;
    
        int dir = (state.lookingDir == MaxStates.Direction.LEFT)? -1 : 1;
        
        
        Vector3 sensPos = new Vector3(transform.position.x, armSensors.transform.position.y);
        
        Ray checkTrigger = new Ray( sensPos , new Vector3(dir, 0, 0));
        float edgeLength = 4.5f;
        Debug.DrawRay( checkTrigger.origin, checkTrigger.direction * edgeLength, Color.blue);
        
        RaycastHit hit;
        bool didHitTrigger = Physics.Raycast(checkTrigger, out hit, edgeLength, layerGrabObstacles);
        
        // All three conditions must hold; otherwise nothing changes.
        if( didHitTrigger && armSensors.isTriggered && jump) {
            
            //see how far we are from center - to set right climb pos
            float distMaxToTrigger = Vector3.Distance( checkTrigger.origin, hit.point);
            float distMaxToArmSens = Vector3.Distance( checkTrigger.origin, armSensors.transform.position);

            //Get target transform for later use
            if( armSensors.targetRigidBody != null) {
                // The sensor's rigidbody is preferred as target; without one the collider object
                // is used.
                climbTarget = armSensors.targetRigidBody.transform;
            } else {
                climbTarget = armSensors.collidingWith.transform;
            }
            
            ObjectAttributes objectAttributes = (ObjectAttributes)climbTarget.gameObject.GetComponent( typeof( ObjectAttributes));
            if( objectAttributes != null) {
                if( objectAttributes.noHang || objectAttributes.noClimb) {
                    return;
                }
            }
            
            //First check for obstacles straith out
            Vector3 checkTriggerPos = new Vector3(transform.position.x, armSensors.transform.position.y + 1.5f);
            Ray checkTrigger2 = new Ray( checkTriggerPos , new Vector3(dir, 0, 0));
            float edgeLength2 = 6;
            Debug.DrawRay( checkTrigger2.origin, checkTrigger2.direction * edgeLength2, Color.magenta);
            
            RaycastHit hit3;
            if (Physics.Raycast(checkTrigger2, out hit3, edgeLength2, layerGrabObstacles)) {
                return;
            }
            

            //Check for obsticals
            Ray checkTrigger3 = new Ray( new Vector3( transform.position.x + (armSensors.distance + 1) * dir, armSensors.transform.position.y + 1), new Vector3(0, 1, 0));
            float edgeLength3 = 6f;
            Debug.DrawRay( checkTrigger3.origin, checkTrigger3.direction * edgeLength3, Color.white);
            
            if (Physics.Raycast(checkTrigger3, out hit3, edgeLength3, layerGrabObstacles)) {
                return;
            }
            
            
            // For example, facing right with the wall hit 3.0 away and the arm sensor 0.9 away,
            // Max moves 2.1 toward the wall.
            transform.position += new Vector3( 1 * dir * (distMaxToTrigger - distMaxToArmSens), 0, 0);
            
            settingOff = false;
            
            Rigidbody armRigidbody = climbTarget.rigidbody;

            hangJoint = (HingeJoint)gameObject.AddComponent(typeof(HingeJoint));
                if( armRigidbody != null) {
                    hangJoint.connectedBody = armRigidbody;
                }
                
                // The hinge sits at the hang arm, which SetSensorDirection puts at x of -2.5 or
                // 2.5 by facing.
                hangJoint.anchor = hangArm.transform.localPosition;
                
                hangJoint.axis = Vector3.forward;
                hangJoint.breakForce = 10000f;

                rigidbody.velocity = Vector3.zero;
                rigidbody.angularVelocity = Vector3.zero;
                
                //Get climbing dist from object, thus we want to move to this pos when climbing
                climbDistRelativeToTarget = armSensors.rh.point;
                climbDistRelativeToTarget -= climbTarget.position;
                climbDistRelativeToTarget = (Vector3)(climbTarget.worldToLocalMatrix * (climbDistRelativeToTarget));
                
                climbDistRelativeToMax = transform.position - (armSensors.transform.position + new Vector3( dir * armSensors.distance,  0));
            
                // isHanging stays false, so UpdateNow skips the swing and release controls while
                // the quick climb runs.
                climbingUp = true;
                quickClimb = true;
                isHanging = false;

                GameHandler.instance.maxSounds.quickClimb = true;
                return;
        } else {
            return;
        }
    }

    /// <summary>
    /// Unity has already removed the broken joint; this clears the hang and quick-climb flags that
    /// referred to it and stops Max unless he is kinematic.
    /// </summary>
    void OnJointBreak () {
        Debug.Log("OnJointBreak");
        
        // what ever joint was, remove the assosiated things with it (it will be dead now)
        if( isHanging) {
            
            
            isHanging = false;
            climbingUp = false;
        }
        
        if( quickClimb) {
            quickClimb = false;
            climbingUp = false;
		}

        if( !rigidbody.isKinematic)
            rigidbody.velocity = Vector3.zero;
        
        
        
    }
    
      /// <summary>
      /// Starts pushing or pulling. It needs action held, no grab yet, no hinge of any kind, and an
      /// arm sensor hit on a rigidbody without noGrab. Max snaps to 2 units behind the hit point
      /// and is hinged to the body with limits of 0 to 90 degrees.
      /// </summary>
      void HandleGrab() {

        if( gameObject.hingeJoint != null) {
            return;
        }

        if( action && !isGrabbing && armSensors.rh.rigidbody != null) {

            ObjectAttributes objectAttributes = (ObjectAttributes)armSensors.rh.rigidbody.gameObject.GetComponent( typeof( ObjectAttributes));
            if( objectAttributes != null && objectAttributes.noGrab) {
                return;
            }

            isGrabbing = true;

            actionDir = (int)state.lookingDir;


            // Moves Max by the gap from the arm sensor to the hit point, then 2 units along
            // -lookingDir.
            transform.position += (armSensors.rh.point - armSensors.transform.position) + (new Vector3( -(int)state.lookingDir * 2, 0f, 0f));

            grabJoint = (HingeJoint)gameObject.AddComponent(typeof(HingeJoint));

            grabJoint.connectedBody = armSensors.rh.rigidbody;
            grabJoint.axis = Vector3.forward;
            
            grabJoint.useLimits = true;
            JointLimits limits = new JointLimits();
                limits.min = 0;
                limits.max = 90;
            grabJoint.limits = limits;

            // A rotation-locked body keeps the default anchor; any other body is held 3.5 along
            // lookingDir.
            if( objectAttributes != null && objectAttributes.lockRotOnGrab) {
                grabJoint.connectedBody.freezeRotation = true;
            } else {
                grabJoint.anchor = new Vector3( 3.5f * (int)state.lookingDir, 0f, 0f);
            }
        }
    }

    void ShowGrabHint() {
        // The grab hint shows only when a grab could start: no current grab, a rigidbody hit, and
        // noGrab unset.
        if( !isGrabbing && armSensors.rh.rigidbody != null) {
            ObjectAttributes objectAttributes = (ObjectAttributes)armSensors.rh.rigidbody.gameObject.GetComponent( typeof( ObjectAttributes));
            if( objectAttributes != null && objectAttributes.noGrab) {
                return;
            }
            
            Hints.instance.showGrabHint = true;
        }
    }
    void ShowHintHint() {
        
        //check if has triggerArea in front
        Ray checkFront = new Ray( transform.position - 5 * Vector3.right, transform.rotation * Vector3.right);
        RaycastHit outHit;
        Rigidbody hintCarrier = null;
        if (Physics.Raycast( checkFront, out outHit, 15, layerTriggers)) {
            hintCarrier = outHit.rigidbody;
        }
        
        
        //check if has triggerArea to rear
        Ray checkRear = new Ray( transform.position + 5 * Vector3.right, transform.rotation * Vector3.left);
        if( hintCarrier == null && Physics.Raycast( checkRear, out outHit, 15, layerGrabObstacles)) {
            hintCarrier = outHit.rigidbody;
        }


            if( hintCarrier == null)
                return;
            
            ObjectAttributes objectAttributes = (ObjectAttributes)hintCarrier.gameObject.GetComponent( typeof( ObjectAttributes));
            // Only carriers marked carriesHint count; action then asks the Friend child to show
            // its hint, once, while no hint is showing.
            if( objectAttributes != null && objectAttributes.carriesHint) {
        
                Friend friend = (Friend) hintCarrier.gameObject.GetComponentInChildren(typeof( Friend));
                if( !friend.hintShowing) {
                    Hints.instance.showHintHint = true;
                    if( action) {
                        friend.ShowHint();
                    }
                }
            }
    }

    void ShowClimbHint() {
        
		// Shows the climb hint only while a hang or quick-climb joint exists, no roof is within 15
		// along Max's up, and the target allows climbing.
		if( hangJoint == null)
			return;
		
        //check for roof
        Ray checkForRoof = new Ray( transform.position, transform.rotation * Vector3.up);
        Debug.DrawRay( checkForRoof.origin, checkForRoof.direction * 15, Color.yellow);
        RaycastHit outHit;
        if (Physics.Raycast( checkForRoof, out outHit, 15, layerGrabObstacles)) {
            return;
        } else {
            //if no roof, show climb hint
	        ObjectAttributes objectAttributes = (ObjectAttributes)climbTarget.gameObject.GetComponent( typeof( ObjectAttributes));
	        if( objectAttributes != null && objectAttributes.noClimb) {
	            return;
	        }
            
            Hints.instance.showClimbHint = true;
        }
    }

    /// <summary>
    /// Sets the move joint's target for the ground substate. Idle, standing, and push or pull
    /// without input ride the ground's motion. Push or pull ramps to DRAG_V unless the body is
    /// blocked. Run and walk ramp to their caps when the way is open. A heavy body in the way makes
    /// Max match the ground.
    /// </summary>
    void HandleGroundMovement() {
        
        if( state.subState == MaxStates.SubStates.ON_GROUND_IDLE || state.subState == MaxStates.SubStates.ON_GROUND_STAND) {
            curTargetSpeed = 0;
            // Targeting -groundVelocity.x keeps Max still relative to a moving platform. A
            // platform spinning faster than 1 rad/s turns the drive off, so Max is not dragged by
            // it.
            moveJoint.targetVelocity = new Vector3( -groundVelocity.x, 0, 0);
            
            if( Mathf.Abs( groundAngVelocity.z) > 1f) {
                DisableMoveJoint();
            }
            
        } else {
            
            if( horizontal == 0 && (state.subState == MaxStates.SubStates.ON_GROUND_PULL || state.subState == MaxStates.SubStates.ON_GROUND_PUSH)) {
                curTargetSpeed = 0;
                moveJoint.targetVelocity = new Vector3( -groundVelocity.x, 0, 0);
            
                if( Mathf.Abs( groundAngVelocity.z) > 1f) {
                    DisableMoveJoint();
                }
                
            } else if( state.subState == MaxStates.SubStates.ON_GROUND_PULL || state.subState == MaxStates.SubStates.ON_GROUND_PUSH) {
                
                if( grabJoint == null || grabJoint.connectedBody == null) {
                    return;
                }
                ObjectAttributes objectAttributes = (ObjectAttributes)grabJoint.connectedBody.gameObject.GetComponent( typeof( ObjectAttributes));
                
                // Max cannot drag a body he is standing on, or a body marked maxCantMoveMe.
                if( feetSensors[0].rh.collider != null && grabJoint.connectedBody == feetSensors[0].rh.collider.attachedRigidbody) {
                    return;
                }
                if( feetSensors[1].rh.collider != null && grabJoint.connectedBody == feetSensors[1].rh.collider.attachedRigidbody) {
                    return;
                }

                if( objectAttributes != null && objectAttributes.maxCantMoveMe)
                    return;

                float dir = transform.rotation.z * Mathf.Deg2Rad;
                

                Vector3 groundDir = new Vector3( Mathf.Cos( dir), Mathf.Sin( dir));
                
                // With DRAG_ACC 1 and DRAG_V 1, the drag speed reaches its cap of 1 on the first
                // step.
                curTargetSpeed += DRAG_ACC;
                if( curTargetSpeed > DRAG_V) {
                    curTargetSpeed = DRAG_V;
                }
                moveJoint.targetVelocity = new Vector3( -(int)state.lookingDir * curTargetSpeed, 0, 0);
            } else if( !armSensors.isTriggered || (armSensors.isTriggered && armSensors.distance > 2) || (armSensors.isTriggered && armSensors.targetRigidBody != null && rigidbody.mass > armSensors.targetRigidBody.mass * 2)) {
                GameHandler.instance.maxSounds.run = true;
                
                if( state.subState == MaxStates.SubStates.ON_GROUND_RUN) {
                    curTargetSpeed += RUN_ACC;
                    if( curTargetSpeed > RUN_V) {
                        curTargetSpeed = RUN_V;
                    }
                    moveJoint.targetVelocity = new Vector3( -(int)state.lookingDir * curTargetSpeed, 0, 0);
                } else if( state.subState == MaxStates.SubStates.ON_GROUND_WALK) {
                    curTargetSpeed += WALK_ACC;
                    if( curTargetSpeed > WALK_V) {
                        curTargetSpeed = WALK_V;
                    }
                    moveJoint.targetVelocity = new Vector3( -(int)state.lookingDir * curTargetSpeed, 0, 0);
                }
            } else if( armSensors.targetRigidBody != null) {
                // Blocked by a heavy body, Max stops his own x motion relative to the ground.
                rigidbody.velocity = new Vector3( groundVelocity.x, 0, 0);
                    moveJoint.targetVelocity = new Vector3( -groundVelocity.x, 0, 0);
            }
        }
    }
    
    /// <summary>
    /// Steers in the air. It adds JUMP_ACC per step while below JUMP_H_V or while input points
    /// against the current motion. A wall 2.6 ahead zeroes the x speed, while a hit by the head or
    /// feet rays only skips the push. Partial or no input bleeds off 2% of the x speed per step.
    /// </summary>
    void HandleAirMovement() {
        if( rigidbody.isKinematic) {
            return;
        }
        
    //Player applying more force to move horizontaly
        if( direction != 0) {
            // Because && binds before ||, this reads as: under the speed cap, or input opposing
            // the motion (product <= 0). From rest, 24 steps of 2.5 reach the cap of 60.
            if( Mathf.Abs( rigidbody.velocity.x) < JUMP_H_V && direction != 0 || horizontal * rigidbody.velocity.x <= 0) {
                int dir = (direction < 0) ? -1 : 1;
                
                RaycastHit hit;
                
                Debug.DrawLine( transform.position + 6 * Vector3.up + dir * 2.6f * Vector3.right, transform.position - 6 * Vector3.up + dir * 2.6f * Vector3.right, Color.blue);
                if (Physics.Linecast(transform.position + 6 * Vector3.up + dir * 2.6f * Vector3.right, transform.position - 6 * Vector3.up + dir * 2.6f * Vector3.right, layerGrabObstacles)) {
                    //Direction blocked, prevet the whole horizontal speed
                    rigidbody.velocity = new Vector3( 0f, rigidbody.velocity.y, 0);
                    return;
                }
 
                // Subtracting a downward vector puts this ray 6.5 above the center; the next one
                // is 6 below it.
                Ray checkAheadHigh = new Ray( transform.position - 6.5f * Vector3.down, Vector3.right * dir);
                Debug.DrawRay( checkAheadHigh.origin, checkAheadHigh.direction * 2.6f, Color.blue);
                if (Physics.Raycast(checkAheadHigh, out hit, 2.6f, layerGrabObstacles)) {
                    return;
                }
                Ray checkAheadLow = new Ray( transform.position + 6 * Vector3.down, Vector3.right * dir);
                Debug.DrawRay( checkAheadLow.origin, checkAheadLow.direction * 2.6f, Color.blue);
                if (Physics.Raycast(checkAheadLow, out hit, 2.6f, layerGrabObstacles)) {
                    return;
                }

                rigidbody.velocity += new Vector3( dir * JUMP_ACC, 0, 0);
            }
        }
        
        //Reduce force so that player can't go faster than the max Horizontal Speed
        if( (direction != 0 && Mathf.Abs( rigidbody.velocity.x) > JUMP_H_V * Mathf.Abs( direction) && Mathf.Abs( rigidbody.velocity.x) < JUMP_H_V) || direction == 0) {
            rigidbody.velocity -= new Vector3(rigidbody.velocity.x * 0.02f, 0f);
        }
    }
    
    /// <summary>
    /// When Max hits something while rising and a wall lies within 6 in the steering direction, he
    /// keeps 75% of the upward speed he had before the impact, e.g. 40 becomes 30, so a wall graze
    /// does not kill the jump. z is reset to 0.
    /// </summary>
    void OnCollisionEnter( Collision col) {
    
        if( rigidbody.isKinematic) {
            return;
        }
    
        int dir = (direction < 0) ? -1 : 1;
        
        Ray checkTrigger = new Ray( transform.position, new Vector3(dir, 0, 0));
        Debug.DrawRay( checkTrigger.origin, checkTrigger.direction * 6, Color.white);
        RaycastHit hit3;
    
        if (Physics.Raycast(checkTrigger, out hit3, 6, layerGrabObstacles)  && oldVelocity.y > 0) {
             rigidbody.velocity = new Vector3( rigidbody.velocity.x, oldVelocity.y * 0.75f);
            return;
        }

    }
    
    /// <summary>
    /// Turns Max upright in the air. Between 90 and 270 degrees he turns resetRotationModer degrees
    /// per call against his facing. Otherwise a frozen rotation is snapped to 0 around the feet,
    /// and a free one is frozen again once within 20 degrees of upright.
    /// </summary>
    void resetRotation() {// Rotate Max back if falling forward or backwards
        {
            if( rigidbody.freezeRotation) {
                if( transform.rotation.eulerAngles.z < 270 && transform.rotation.eulerAngles.z > 90) {
                    int dir = (state.lookingDir == MaxStates.Direction.LEFT)? -1 : 1;
                    transform.Rotate(Vector3.forward, resetRotationModer * -dir);
                    return;
                }
            }
        }
        
        if( rigidbody.freezeRotation) {
            RotateAroundFeet( 0);
        } else if( transform.rotation.eulerAngles.z > 340 || transform.rotation.eulerAngles.z < 20) {
            rigidbody.freezeRotation = true;
        }
    }
    
    /// <summary>
    /// Moves the tilt 3 degrees toward groundAngle per call, e.g. 10 against flat ground becomes 7.
    /// It applies only when the new angle is within 40 of upright and more than 2 from the ground
    /// angle.
    /// </summary>
    void HandleSensorRotation() {
        float rotationDeg = transform.rotation.eulerAngles.z;
        if( rotationDeg > 180)
            rotationDeg -= 360;
            
        if( rotationDeg < groundAngle)
            rotationDeg += 3;
        else if( rotationDeg > groundAngle)
            rotationDeg -= 3;
            
        if( Mathf.Abs(rotationDeg) < 40 && Mathf.Abs( rotationDeg - groundAngle) > 2f) {
            RotateAroundFeet(rotationDeg);
        }
    }

    /// <summary>
    /// Turns by the difference to the target angle about a pivot 5 below the center in Max's frame,
    /// so the feet stay put and only the body swings.
    /// </summary>
    void RotateAroundFeet(  float _newAngle) {
        float shortestCourse = _newAngle - transform.rotation.eulerAngles.z;
        if( shortestCourse != float.NaN && shortestCourse != float.PositiveInfinity && shortestCourse != float.NegativeInfinity)
            transform.RotateAround( transform.localPosition + transform.localRotation * /* Feet */ new Vector3(0f, -5f, 0f), new Vector3( 0, 0, 1), shortestCourse);
    }
    
    /// <summary>
    /// Grounded settings: rotation under script control, grip material, move drive on.
    /// </summary>
    void SetGroundConditions() {
        rigidbody.freezeRotation = true;
        collider.material = onGroundMaterial;

        EnableMoveJoint();
    }
    
    /// <summary>
    /// The drive starts at half of Max's x speed, with the sign flipped by the target convention,
    /// e.g. 20 gives -10. JointDrive is a struct, so the edited copy must be assigned back.
    /// </summary>
    void EnableMoveJoint() {
        JointDrive drive = moveJoint.xDrive;
        drive.mode = JointDriveMode.Velocity;
        moveJoint.targetVelocity = new Vector3( -rigidbody.velocity.x * 0.5f, 0, 0);
        
            moveJoint.xDrive = drive;
            moveJointEnabled = true;
    }
    
    /// <summary>
    /// Air settings: low-grip material, no drive, and a fixed drag of 0.5.
    /// </summary>
    void SetAirConditions() {
        collider.material = inAirMaterial;
        DisableMoveJoint();
        
        rigidbody.drag = 0.5f;
    }

    /// <summary>
    /// Turns the x drive off and zeroes its target; as in EnableMoveJoint, the struct copy is
    /// written back.
    /// </summary>
    void DisableMoveJoint() {
        JointDrive drive = moveJoint.xDrive;
        moveJoint.targetVelocity = Vector3.zero;
        drive.mode = JointDriveMode.None;
            
            moveJoint.xDrive = drive;
            moveJointEnabled = false;
    }
    
    /// <summary>
    /// Puts the arm sensor at x -0.9 or +0.9 and the hang arm at -2.5 or +2.5 by facing.
    /// isTriggered is cleared so a hit from the old side is not used.
    /// </summary>
    void SetSensorDirection() {
            armSensors.isTriggered = false;
        if( state.lookingDir == MaxStates.Direction.LEFT) {
            armSensors.direction = Vector3.left;
            armSensors.transform.localPosition = new Vector3(-0.5f * scale, armSensors.transform.localPosition.y);
            
            hangArm.transform.localPosition = new Vector3(-2.5f, hangArm.transform.localPosition.y);
        } else {
            armSensors.direction = Vector3.right;
            armSensors.transform.localPosition = new Vector3(0.5f * scale, armSensors.transform.localPosition.y);
            
            hangArm.transform.localPosition = new Vector3(2.5f, hangArm.transform.localPosition.y);
        }
    }
    
    void OnGUI() {
    }
    
    /// <summary>
    /// Kills Max once per life; isReSpawning makes repeated calls return early. It locks controls,
    /// plays the death animation, clears drawings, and turns off collisions and gravity. It drops
    /// both joints and all hang or climb flags, stops and uprights the body, sets DEAD and
    /// broadcasts maxDeath.
    /// </summary>
    public void OnDeath() {
        Debug.Log("OnDeath" );
        if( isReSpawning) {
            return;
        }
        Debug.Log("post OnDeath" );
        
        GameHandler.instance.lockControls = true;
        
        Tools.DeActivateRendererInChildren( max3dAnimation );
        maxDieAnimation.Play();
        DisableMoveJoint();
        Drawing.Clean( true);
        isReSpawning = true;

        rigidbody.detectCollisions = false;
        rigidbody.useGravity = false;
        
        if( grabJoint != null)
            Destroy( grabJoint);
            
        if( hangJoint != null)
            Destroy( hangJoint);
            
        isHanging = false;
        climbingUp = false;
        quickClimb = false;
            
        if( !rigidbody.isKinematic) {
            rigidbody.velocity = Vector3.zero;
			rigidbody.angularVelocity = Vector3.zero;
        }
        
        transform.localRotation = Quaternion.AngleAxis( 0, Vector3.forward);
        
        state.state = MaxStates.States.DEAD;
        Message.Instance.Send("maxDeath", "HandleMaxDeath", null );
    }
    
    /// <summary>
    /// Revives Max: sends spawn messages, resets the state to idle and refreshes the animator, then
    /// clears isReSpawning and restores gravity so Update and UpdateNow run again.
    /// </summary>
    public void Spawn() {
        
        allowCrazyPhysics = true;

        frozenMax.renderer.enabled = false;
        maxSpawnAnimation.gameObject.renderer.material.color = new Color( 1,1,1);
        maxSpawnAnimation.Play();
        Message.Instance.Send("maxDeath", "HandleMaxSpawn", null );
        gameObject.SendMessage("OnSpawn");
        onGround = true;
        inJump = false;
        
        state.SetStateIdle();
        maxAnimator.LookAtCamera();
        maxAnimator.UpdateAnimation();
        
        isReSpawning = false;
          
        rigidbody.useGravity = true;
    }
    
    /// <summary>
    /// Casts 100 down against obstacles and returns a point 0.45 of the capsule height above the
    /// hit, e.g. 4.5 above for a height of 10; with no hit, pos comes back unchanged. The collider
    /// must be a CapsuleCollider.
    /// </summary>
    Vector3 FindFeetOnGroundPosition( Vector3 pos) {

        RaycastHit hit;
        if (Physics.Raycast( pos, Vector3.down, out hit, 100f, layerObstacles)) {
            Debug.Log("Find Ground :" +  hit.point);
            return hit.point + Vector3.up * ((CapsuleCollider)collider).height * 0.45f;
        } 
        
        return pos;
    }
    
    public void OnFinishLine() {
    }
    
    /// <summary>
    /// Starts a fade to black over 30 from alpha 0 to 1, with a message back to the start-fade
    /// object when done. It detaches the camera, so the camera is no longer a child of this Max.
    /// </summary>
    public void DeathAnimationComplete() {
        Debug.Log( "DeathAnimationComplete");
       GameHandler.instance.fadeToBlack.sendMessageOnComplete = true;
        GameHandler.instance.fadeToBlack.messageTarget = GameHandler.instance.startFade.gameObject;
        GameHandler.instance.fadeToBlack.message = "DeathAnimationComplete";
        GameHandler.instance.fadeToBlack.duration = 30;
        GameHandler.instance.fadeToBlack.startAlpha = 0;
        GameHandler.instance.fadeToBlack.targetAlpha = 1;
    
        GameHandler.instance.fadeToBlack.StartTween();
        GameHandler.instance.maxCamera.transform.parent = null;
    }
    
    /// <summary>
    /// Builds the replacement Max. It recenters the activity area on the spawn point, instantiates
    /// the prefab on the ground there, parents the shared camera to it, and points GameHandler's
    /// max, maxScript, maxSounds and camera scroller at the new instance.
    /// </summary>
    public void MakeNewMax() {
        
        Debug.Log( "MakeNewMax : " + GameHandler.instance.spawnPoint);
        GameHandler.instance.activityArea.bounds.center = GameHandler.instance.spawnPoint;
        GameHandler.instance.UpdateActivityHandlersNow();
        
        GameHandler.instance.max = (GameObject)Instantiate( GameHandler.instance.maxPrefab, FindFeetOnGroundPosition( GameHandler.instance.spawnPoint), Quaternion.AngleAxis( 0, Vector3.up));
        GameHandler.instance.max.name = "Max";
        GameHandler.instance.maxCamera.transform.parent = GameHandler.instance.max.transform;
        GameHandler.instance.maxCamera.transform.localPosition = Vector3.zero;
        
        GameHandler.instance.camScroller.target = GameHandler.instance.max.transform;
        GameHandler.instance.maxScript = (Max)GameHandler.instance.max.GetComponent( typeof( Max));
        GameHandler.instance.maxSounds = (MaxSounds)GameHandler.instance.max.GetComponent( typeof( MaxSounds));
        GameHandler.instance.maxSounds.Init();
    }
    public void LevelComplete() {
        // UpdateNow and Update check this state; Update stops and UpdateNow plays the outro.
        state.state = MaxStates.States.LEVEL_COMPLETE;
    }
    /// <summary>
    /// Restores the last recorded position, stops a dynamic body and snaps the camera to it.
    /// </summary>
    public void ResetToLastPos() {
        Debug.Log( "ResetToLastPos");
        
        transform.position = lastPos;
        
        if( !rigidbody.isKinematic) {
            rigidbody.velocity = Vector3.zero;
            rigidbody.angularVelocity = Vector3.zero;
            
            rigidbody.MovePosition(lastPos);
        }
        
        if( GameHandler.instance != null && GameHandler.instance.camScroller != null)
            GameHandler.instance.camScroller.SnapCamera();
    }
    
    /// <summary>
    /// Position at the previous UpdateNow; Vector3.zero means none recorded yet.
    /// </summary>
    private Vector3 lastPos;
    
    /// <summary>
    /// Consecutive stuck calls; recovery runs when this reaches FRAMES_STUCK_COUNT_TO.
    /// </summary>
    private int framesStuck = 0;
    private int FRAMES_STUCK_COUNT_TO = 25;
    
}
