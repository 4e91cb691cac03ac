/*
 * Runs one monster's scripted sequence: wait for the player in the trigger, stand and laugh, do
 * one action such as a kick, laugh again, then run off and vanish in a puff. Update dispatches on
 * state each frame. Every delay is measured from startTime, which BeginSequence sets, so the
 * phases follow from the sum of the inspector durations. Turning and fleeing depend on
 * anim.curFrame, and the child MonsterTrigger starts the sequence. Reset returns a surviving
 * monster to READY_FOR_TRIGGER for another run.
 */
using UnityEngine;

public class MonsterDummyScript : MonoBehaviour
{
    //puff in
    public GameObject puffParticlesPrefab;
    /// <summary>
    /// When true, Awake parks the monster at funnyPlace and BeginSequence brings it back with a
    /// puff, so it seems to appear from nowhere.
    /// </summary>
    public bool puffIn;

    public enum States
    {
        READY_FOR_TRIGGER,
        IDLE,
        KICK,
        RUN_LEFT,
        RUN_RIGHT,
        LOAD_CANNON,
        DEAD,
        TURNING
    }
    
    //public
    public GameObject football;
    public float animationTime;
    public float beforeActionIdleTime;
    public float afterActionIdleTime;
    public float fleeTime;
    public int actionDir;
    public int idleDir;
    public int runDir;
    /// <summary>
    /// The inspector value is also the starting state: RUN_LEFT or RUN_RIGHT makes Start launch the
    /// flee at once.
    /// </summary>
    public States state;
    private States prevState;
    /// <summary>
    /// The state entered when the idle wait ends, for example KICK. Update calls OnActionState each
    /// frame the monster is in this state.
    /// </summary>
    public States actionState;
    private float startTime;
    public int dir; //-1 == left 1 == right
    public float moveSpeed;

    //kick stuff
    public int kickBallFrame;
    public GameObject thingToKick;
    public Vector3 kickVelocity;
    private bool kicked = false;

    //private

    //references
    private ConfigurableJoint moveJoint;
    private JointDrive jointDrive;
    private MonsterTrigger monsterTrigger;
    private MonsterDummyAnimation anim;

    private Component[] renderers;
    private bool showGraphics;

    //funny place
    private Vector3 originalPosition;
    private Vector3 funnyPlace = new Vector3(-1000, -1000, -1000);

    //sounds
    public AudioClip[] monsterLaughSounds;
    public AudioClip monsterRunSound;
    public AudioClip monsterPuffSound;
    private Audio audioScript;

    /// <summary>
    /// Keeps StartAction to one call per sequence. Otherwise IDLE would re-enter the action every
    /// frame once its wait has passed. Reset clears it.
    /// </summary>
    private bool actionStarted = false;

    void Awake()
    {
        audioScript = (Audio)gameObject.GetComponentInChildren(typeof(Audio));

        moveJoint = (ConfigurableJoint)GetComponent(typeof(ConfigurableJoint));
        jointDrive = moveJoint.xDrive;
        jointDrive.mode = JointDriveMode.Velocity;
        
        renderers = GetComponentsInChildren(typeof(MeshRenderer));

        //place
        if (puffIn)
        {
            // The position is saved before the move so BeginSequence can return the monster to it.
            originalPosition = transform.position;
            transform.position = funnyPlace;
        }
    }

    // Use this for initialization
    void Start()
    {
        monsterTrigger = (MonsterTrigger)GetComponentInChildren(typeof(MonsterTrigger));
        anim = (MonsterDummyAnimation)GetComponentInChildren(typeof(MonsterDummyAnimation));

        //auto start
        if (state == States.RUN_RIGHT)
        {
            runDir = 1;
            BeginSequence();
            Flee();
        }

        if (state == States.RUN_LEFT)
        {
            runDir = -1;
            BeginSequence();
            Flee();
        }
    }

    void SetRenderEnabled(bool _enabled)
    {
    }

    public void BeginSequence()
    {
        // A puff-in monster has been waiting at funnyPlace, so it is moved back before Puff plays
        // the sound and particles at its real spot.
        if (puffIn)
        {
            transform.position = originalPosition;
            Puff();
        }

        collider.active = true;
        StartIdleLaughing();

        //start timer
        startTime = Time.time;
    }

    // Update is called once per frame
    void Update()
    {
        // With the game paused, no state advances. The time checks use Time.time, which still
        // runs.
        if(Time.timeScale == 0) return;

        switch (state)
        {
            case States.TURNING:
                // A turn ends only on the frame that equals anim.turn[0]. Flee then finds dir
                // equal to runDir and starts the actual run.
                if (anim.curFrame == anim.turn[0])
                {
                    Flee();
                }
                break;
            case States.READY_FOR_TRIGGER:
                if (monsterTrigger.isTriggered)
                {
                    BeginSequence();
                }
                break;
            case States.IDLE:

                if (idleDir != 0)
                {
                    dir = idleDir;
                }
                
                //if state hasn't changed and it's time to go for iiiit. do the transition
                if (startTime + beforeActionIdleTime < Time.time && !actionStarted)
                {
                    if (actionDir != 0)
                    {
                        dir = actionDir;
                    }
                    else
                    {
                        dir = 1;
                    }
                    
                    StartAction();
                    
                }

                //go after action time and after idle time
                if (startTime + beforeActionIdleTime + animationTime + afterActionIdleTime < Time.time)
                {
                    Flee();
                }

                break;
            case States.KICK:
                OnKick();
                break;
            case States.LOAD_CANNON:
                OnLoadCannon();
                break;
            case States.RUN_LEFT:
                OnFleeState();
                break;
            case States.RUN_RIGHT:
                OnFleeState();
                break;
        }

        //any action state
        if (state == actionState)
        {
            OnActionState();
        }

        prevState = state;
    }

    void StandAndLaugh()
    {
        if (audioScript.audioSource != null)
        {
            audioScript.StopSound();
            
            audioScript.looping = false;
            // Random.Range with int bounds excludes the upper bound, so any clip can be picked.
            // The array needs at least one clip.
            audio.clip = monsterLaughSounds[Random.Range(0, monsterLaughSounds.Length)];
            
            audioScript.PlaySound();
        }
    }

    void StartIdleLaughing()
    {
        // This guard plays the laugh once per entry into IDLE, not on every frame OnActionState
        // calls it.
        if (state != States.IDLE)
        {
            StandAndLaugh();

            state = States.IDLE;

            if (idleDir != 0)
            {
                dir = idleDir;
            }
        }
    }

    void StartAction()
    {
        actionStarted = true;

        state = actionState;
    }

    void StartTurn(int _dir)
    {
        state = States.TURNING;

        dir = _dir;
    }

    public void Flee()
    {


        // A monster facing away from runDir turns first, unless it is kicking. A kicking monster
        // already facing runDir also turns. Either way TURNING sets dir to runDir, and the next
        // Flee call goes on to run.
        if (dir != runDir && state != States.KICK)
        {
            StartTurn(runDir);
            return;
        }
        else if (dir == runDir && state == States.KICK)
        {
            StartTurn(runDir);
            return;
        }

            audio.clip = monsterRunSound;
            audioScript.looping = true;
            
            audioScript.PlaySound();

        if (runDir == 1)
        {
            RunRight();
        }
        else if (runDir == -1)
        {
            RunLeft();
        }

    }

    void OnFleeState()
    {
        // Example: with before 1, animation 2, flee 3 and after 1 from startTime 10, the monster
        // puffs out after 17.
        if (startTime + beforeActionIdleTime + animationTime + fleeTime + afterActionIdleTime < Time.time)
        {
PuffOut();
        }
    }

    public void OnActionState()
    {
        if (startTime + beforeActionIdleTime + animationTime < Time.time)
        {
            StartIdleLaughing();
        }
    }

    public void StopMovement()
    {
        jointDrive.mode = JointDriveMode.Velocity;
        moveJoint.targetVelocity = new Vector3(0, 0, 0);
    }

    public void RunLeft()
    {
        dir = -1;
        state = States.RUN_LEFT;
        jointDrive.mode = JointDriveMode.Velocity;
        // The joint's target velocity drives the body along x only, and its sign follows the run
        // direction.
        moveJoint.targetVelocity = new Vector3(-moveSpeed, 0, 0);

    }

    public void RunRight()
    {
        dir = 1;
        state = States.RUN_RIGHT;
        jointDrive.mode = JointDriveMode.Velocity;
        moveJoint.targetVelocity = new Vector3(moveSpeed, 0, 0);

    }

    //action states
    public void OnKick()
    {
        // Shoots once, on the first frame from kickBallFrame on.
        if (anim.curFrame >= kickBallFrame && !kicked)
        {
            kicked = true;
            if (football != null)
            {
                MonsterFootball f = (MonsterFootball)football.GetComponent(typeof(MonsterFootball));
                f.Shoot();
            }

            if (thingToKick != null)
            {
                thingToKick.rigidbody.velocity = kickVelocity;
                // The kicked object spins about z at the same rate as the z part of kickVelocity.
                thingToKick.rigidbody.angularVelocity = new Vector3(0, 0, kickVelocity.z);
            }
        }
    }

    public void OnLoadCannon()
    {

    }

    public void Reset()
    {
        // The trigger flag is cleared as well. Otherwise READY_FOR_TRIGGER would start the next
        // sequence at once on its first frame.
        monsterTrigger.isTriggered = false;
        actionStarted = false;
        kicked = false;

        state = States.READY_FOR_TRIGGER;
        
        
        gameObject.SetActiveRecursively(true);

    }

    public void PuffOut()
    {
        // DEAD matches no case in Update, so nothing else runs before the object is destroyed.
        state = States.DEAD;

        Puff();
        Destroy(gameObject);
    }
    
    void Puff()
    {
        // The puff sound is played at a world point, so it keeps playing after PuffOut destroys
        // this object.
        AudioSource.PlayClipAtPoint(monsterPuffSound, transform.position, 1.0f);
        
        //instantiate particles
        Instantiate(puffParticlesPrefab, transform.position, transform.rotation);
    }
}
