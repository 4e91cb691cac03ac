/*
 * Moves a walker along x by setting a ConfigurableJoint's velocity drive, and uses downward
 * raycasts both to detect the ground and to turn around at ledges. Each physics step first updates
 * onGround and switches between the WALKING and IN_JUMP states, changing the physics material to
 * match. It then drives the joint only while walking. Gizmos mark the horizontal range around the
 * start position.
 */
using UnityEngine;
[ExecuteInEditMode]
public class Gobot : MonoBehaviour
{
	public enum States
	{
		LIFTING_DRAWING,
		WALKING,
		LOOKING_UP,
		DUCKING,
		IN_JUMP,
		DEAD
	}
	private LayerMask layerObstacles;
	public float speed = 20f;
	public int dir = -1;
	public bool isKillingMax;
	public bool onGround;
	public bool upBlocked;
	public Vector3 VectorToMax;
	public float lookUpTime;
	public float walkTime;
	private bool isWaitingLookingUp;
	public bool chaseMax;
	public int checkForMaxDir_COUNT_TO = 100;
	public int checkForMaxDir_COUNTER;
	private RaycastHit rh;
	public int liftCount;
	public int liftCOUNT_TO;
	public bool waitingToDuck;
	public int pushForce = 1000000;
	private Rigidbody groundRb;
	public float timeBeforeDuck = 1f;
	public float timeDucking = 1f;
	public float killMagnitude = 60f;
	public States state = States.WALKING;
	private int stateDuration;
	private ConfigurableJoint moveJoint;
	private JointDrive jointDrive;
	public float maxHorizontalMovement;
	private Vector3 origPos;
	public GameObject deathDustPrefab;
	public PhysicMaterial groundMaterial;
	public PhysicMaterial airMaterial;
	private void Start()
	{
		origPos = transform.position;
		moveJoint = (ConfigurableJoint)GetComponent(typeof(ConfigurableJoint));
		jointDrive = moveJoint.xDrive;
		// Raycasts hit every layer except Triggers and Enemies.
		layerObstacles = ~(1 << LayerMask.NameToLayer("Triggers") | 1 << LayerMask.NameToLayer("Enemies"));
	}
	private void OnDisable()
	{
		StopAllCoroutines();
		state = States.WALKING;
	}
	private void FixedUpdate()
	{
		bool wasOnGround = onGround;
		// The walker counts as grounded when either ray hits. Each ray starts 3 units left or
		// right of centre and 2 up, and reaches 7 units down.
		onGround = (DirBlocked(transform.position + new Vector3(-3f, 2f, 0f), Vector3.down, 7f) || DirBlocked(transform.position + new Vector3(3f, 2f, 0f), Vector3.down, 7f));
		// Leaving the ground while walking turns the drive off and zeroes the target velocity, so
		// the joint stops pushing in the air.
		if (!onGround && state == States.WALKING)
		{
			collider.material = airMaterial;
			state = States.IN_JUMP;
			jointDrive.mode = JointDriveMode.None;
			moveJoint.targetVelocity = Vector3.zero;
		}
		else if (!wasOnGround && onGround && state == States.IN_JUMP)
		{
			// Landing is detected only on the step where onGround turns true.
			collider.material = groundMaterial;
			state = States.WALKING;
		}
		// rh holds the hit of the last DirBlocked call, here the ground check. A miss leaves
		// rh.collider null, and groundRb keeps its old value.
		if (rh.collider != null)
		{
			groundRb = rh.collider.attachedRigidbody;
		}
		switch (state)
		{
		case States.LIFTING_DRAWING:
			break;
		case States.LOOKING_UP:
			break;
		case States.DUCKING:
			break;
		case States.WALKING:
			// Ledge check: a 10-unit ray cast down from 5 units ahead in dir. No hit means no
			// floor ahead, so the direction flips.
			if (dir != 0 && !DirBlocked(transform.position + new Vector3(dir * 5, 0f, 0f), Vector3.down, 10f))
			{
				dir = -dir;
			}
			if (dir != 0)
			{
				jointDrive.mode = JointDriveMode.Velocity;
				// The target x velocity is -dir × 10, so dir -1 gives +10.
				moveJoint.targetVelocity = new Vector3(-dir * 10, 0f, 0f);
			}
			break;
		}
		// JointDrive is a struct, so changes to jointDrive reach the joint only through this
		// assignment.
		moveJoint.xDrive = jointDrive;
	}
	private void LiftDrawing()
	{
	}
	/// <summary>
	/// Every call overwrites the shared rh field with its hit.
	/// </summary>
	private bool DirBlocked(Vector3 pos, Vector3 dir, float dist)
	{
		Ray ray = new Ray(pos, dir);
		Debug.DrawRay(ray.origin, ray.direction * dist, Color.red);
		if (Physics.Raycast(ray, out rh, dist, layerObstacles))
		{
			return true;
		}
		return false;
	}
	public void OnCollisionEnter(Collision col)
	{
	}
	public void OnDrawGizmos()
	{
		Gizmos.color = Color.blue;
		// In play mode the line is drawn around the stored start position; in the editor it
		// follows the current position.
		if (Application.isPlaying)
		{
			Gizmos.DrawLine(origPos - Vector3.right * maxHorizontalMovement, origPos + Vector3.right * maxHorizontalMovement);
		}
		else
		{
			Gizmos.DrawLine(transform.position - Vector3.right * maxHorizontalMovement, transform.position + Vector3.right * maxHorizontalMovement);
		}
	}
}
