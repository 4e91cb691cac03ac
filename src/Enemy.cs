/*
 * Drives a patrolling enemy through a state machine in FixedUpdate, moving it with a
 * ConfigurableJoint's x velocity drive and sensing walls, ledges, ground and drawings with
 * raycasts. Every raycast goes through DirBlocked, which overwrites the shared hit rh, so a hit
 * read after a call belongs to the latest ray. The child EvilGoboAnimation reads state to pick
 * frames, and the TURNING state waits on that animation's curFrame before flipping dir. A timed
 * hat cycle (put on, protected, take off) interrupts walking. Collisions decide whether max dies,
 * the enemy puts its hat on, or a heavy object from above kills it.
 */
using UnityEngine;

[ExecuteInEditMode]
public class Enemy : MonoBehaviour {
	public enum States {TURNING, LIFTING_DRAWING, WALKING, PUT_ON_HAT, TAKE_OFF_HAT, PROTECTED, IN_JUMP, DEAD};
	public enum Type {SUBURBIA, PIRAT, ROBOT};
	
	LayerMask layerObstacles;
	public bool isKillingMax;
	public bool onGround;
	public bool	upBlocked;
	public Vector3 VectorToMax;
		
	public States state = States.WALKING;
	
	
	public float speed = 20;
	/// <summary>
	/// Facing sign, negated only when a turn completes; probes cast along +dir while the drive's
	/// target velocity is -dir*speed on the joint's x axis.
	/// </summary>
	public int dir = -1;

	public float lookUpTime;
	public float walkTime;
	
	bool isWaitingLookingUp;
	public bool chaseMax;
	
	/// <summary>
	/// Counts fixed steps between re-aims at max; a chasing enemy re-aims on every 100th step by
	/// default, and LiftDrawing resets the count.
	/// </summary>
	public int checkForMaxDir_COUNT_TO = 100;
	public int checkForMaxDir_COUNTER;
	
	RaycastHit rh;
	public int pushForce = 1000000;
	
	public int liftCount;
	public int liftCOUNT_TO;
	public float timeBeforeDuck = 1;
	public float timeDucking=1;
	public bool waitingToDuck;
	
	public float killMagnitude = 60;
	
	public float protectedTime = 2.5f;
	public float putOnHatTime = 1f;
	public float takeOffHatTime = 0.5f;
	public bool neverPutOnHat;
	public float putOnHatCycleTime = 15f;
	/// <summary>
	/// Hat interval for the current cycle, measured from beginPutOnHatTime; with putOnHatCycleTime
	/// 15 it falls between 7.5 and 22.5 seconds.
	/// </summary>
	float putOnHatCycleTimeRandomized;
	public Type type;
	
	Rigidbody groundRb;
	
	int stateDuration;
	
	ConfigurableJoint moveJoint; 
	/// <summary>
	/// JointDrive is a struct copy of moveJoint.xDrive, so mode changes reach the joint only when
	/// FixedUpdate writes it back at the end.
	/// </summary>
	JointDrive jointDrive;
	
	public float maxHorizontalMovement; 
	Vector3 origPos;
	public GameObject deathDustPrefab;	
	public PhysicMaterial groundMaterial;
	public PhysicMaterial airMaterial;
	public PhysicMaterial hardhatMaterial;
	float beginPutOnHatTime;
	
	public GameObject spawnInk;
	public bool spawnInkOnDeath;

	EvilGoboAnimation anim;		
	
	// Use this for initialization
	void Start () {
		
		origPos = transform.position;
		
		anim = (EvilGoboAnimation)GetComponentInChildren(typeof(EvilGoboAnimation));
		
		moveJoint = (ConfigurableJoint)GetComponent(typeof(ConfigurableJoint));
		jointDrive = moveJoint.xDrive;
		
		// Raycasts hit every layer except Triggers and Enemies.
		layerObstacles = ~( 1 << LayerMask.NameToLayer("Triggers") | 1 << LayerMask.NameToLayer("Enemies"));
		
		isWaitingLookingUp = true;
		beginPutOnHatTime = (Random.Range(0,putOnHatCycleTime) + Time.time);
		
		putOnHatCycleTimeRandomized = putOnHatCycleTime + Random.Range(-putOnHatCycleTime/2f,putOnHatCycleTime/2f);
		isStarted = true;
	}
	
	
	bool isStarted;
	
	/// <summary>
	/// Unity calls OnEnable before Start on the first enable, so the guard leaves that first
	/// randomisation to Start and re-randomises only on later re-enables.
	/// </summary>
	void OnEnable(){
		if(!isStarted){			
			return;
		}
		beginPutOnHatTime = (Random.Range(0,putOnHatCycleTime) + Time.time);
		putOnHatCycleTimeRandomized = putOnHatCycleTime + Random.Range(-putOnHatCycleTime/2f,putOnHatCycleTime/2f);		
	}
	
	void OnDisable(){
		StopAllCoroutines();
		state = States.WALKING;
		isWaitingLookingUp = true;
	}
	
	void FixedUpdate(){
		
		bool prevOnGround = onGround;
		// Ground test: two rays start 3 units left and right and 2 units up, and each reaches 7
		// units down; a hit from either counts.
		onGround = (DirBlocked(transform.position + new Vector3(-3,2,0),Vector3.down,7) 
								|| DirBlocked(transform.position + new Vector3(3,2,0),Vector3.down,7));
	
		// Leaving the ground while walking frees the drive (mode None, zero target), so physics
		// alone carries the jump; landing restores WALKING only from IN_JUMP.
		if(!onGround && state == States.WALKING){
			collider.material = airMaterial;
			state = States.IN_JUMP;
			jointDrive.mode = JointDriveMode.None;
			moveJoint.targetVelocity = Vector3.zero;							
		}
		else if(!prevOnGround && onGround && state == States.IN_JUMP){
			collider.material = groundMaterial;
			state = States.WALKING;
		}
		
		// Because of ||, rh comes from the left ray when it hits and from the right one otherwise;
		// if both miss, groundRb keeps its old value.
		if(rh.collider != null){
			groundRb = rh.collider.attachedRigidbody;
		}
		
		// IN_JUMP and DEAD have no case, so they leave the drive as it was last set.
		switch(state){
			case States.TURNING:
				jointDrive.mode = JointDriveMode.Velocity;
				moveJoint.targetVelocity = Vector3.zero;			
				// The turn waits until the run animation shows runCycle[1], then negates dir; the
				// StartTurn argument only decides whether a turn starts.
				if(anim.curFrame == anim.runCycle[1]){
					dir = -dir;
					state = States.WALKING;				
				}
				break;
			case States.LIFTING_DRAWING:
				// Holds still for liftCOUNT_TO fixed steps after LiftDrawing has reset liftCount
				// to 0.
				liftCount++;
				jointDrive.mode = JointDriveMode.Velocity;
				moveJoint.targetVelocity = Vector3.zero;						
				if(liftCount == liftCOUNT_TO){
					state = States.WALKING;				
				}
				break;
			case States.PUT_ON_HAT:
				jointDrive.mode = JointDriveMode.Velocity;
				moveJoint.targetVelocity = Vector3.zero;						
				// Hat timeline from beginPutOnHatTime with the defaults: putting on until 1 s,
				// protected until 3.5 s, taking off until 4 s, then walking.
				if(beginPutOnHatTime + putOnHatTime < Time.time){					
					state = States.PROTECTED;
				}
				break;
			case States.PROTECTED:
				jointDrive.mode = JointDriveMode.Velocity;
				collider.material = hardhatMaterial;

				Vector3 v = rigidbody.velocity;
				if(v.magnitude > 0.1){
					collider.material = airMaterial;
				}
				moveJoint.targetVelocity = Vector3.zero;						
				if(beginPutOnHatTime + putOnHatTime + protectedTime < Time.time){					
					state = States.TAKE_OFF_HAT;
				}
				break;
			case States.TAKE_OFF_HAT:
				collider.material = groundMaterial;
				jointDrive.mode = JointDriveMode.Velocity;
				moveJoint.targetVelocity = Vector3.zero;						
				if(beginPutOnHatTime + putOnHatTime + protectedTime + takeOffHatTime < Time.time){					
					state = States.WALKING;
				}
				break;
			case States.WALKING:
				
				// Starts the hat and returns before the write-back, so PutOnHat's drive change
				// reaches the joint on the next step; each hat draws a new interval.
				if(!neverPutOnHat && beginPutOnHatTime + putOnHatCycleTimeRandomized < Time.time){
					putOnHatCycleTimeRandomized = putOnHatCycleTime + Random.Range(-putOnHatCycleTime/2f,putOnHatCycleTime/2f);				
					PutOnHat();
					return;
				}
				
				// Wall probe reaching 5.5 units ahead, cast from a random height between 1 below
				// and 7 above the position.
				if(DirBlocked(transform.position + new Vector3(0,Random.Range(-1f,7f),0),
							Vector3.right*(float)dir,5.5f)){
					if(rh.rigidbody != null && rh.rigidbody.gameObject == GameHandler.instance.max){
						isKillingMax = true;
					}
					else if(rh.rigidbody != null && rh.rigidbody.gameObject.GetComponent(typeof(Drawing))){
						// A drawing in the way is lifted, unless it is the one the enemy stands
						// on; in that case the enemy turns.
						if(!LiftDrawing()){
							StartTurn(-dir);
						}
					}
					else{
						StartTurn(-dir);
					}

				}
				else if(DirBlocked(transform.position + new Vector3(0,-2,0),
							Vector3.right*(float)dir,2.5f) 
							&& rh.rigidbody != null && rh.rigidbody.gameObject.GetComponent(typeof(Drawing))){
					// A drawing low in front with a clear path at 0.5 below counts as a small
					// step, and 10 upward velocity hops the enemy over it.
					if(!DirBlocked(transform.position + new Vector3(0,-0.5f,0),
							Vector3.right*(float)dir,5)){
						Debug.Log("JUMP!");
						rigidbody.velocity = new Vector3(0,10,0) + rigidbody.velocity;
					}
					
					
				}
				
				// Probes the ground 5 units ahead; with no ground there, a chasing enemy stops
				// for this step while a patrolling one turns back.
				bool stopAtLedge = false;
				if(dir != 0 && !DirBlocked(transform.position + new Vector3(dir*5,0,0),
							Vector3.down,10)){
					if(chaseMax){
						jointDrive.mode = JointDriveMode.Velocity;
						moveJoint.targetVelocity = Vector3.zero;						
						stopAtLedge = true;
					}
					else{
						StartTurn(-dir);
					}
						
				}
				
				checkForMaxDir_COUNTER++;
				if(chaseMax && checkForMaxDir_COUNTER == checkForMaxDir_COUNT_TO){
					VectorToMax = GameHandler.instance.max.transform.position - transform.position;
					checkForMaxDir_COUNTER = 0;
					
					if(VectorToMax.x < 0){
						StartTurn(-1);
					}
					else{
						StartTurn(1);
					}
				}
				
				// Patrol bounds: with origPos.x 50 and maxHorizontalMovement 20, passing x 30
				// turns toward +1 and passing 70 turns toward -1, also while chasing.
				if(transform.position.x < origPos.x-maxHorizontalMovement){
					StartTurn(1);
				}
				if(transform.position.x > origPos.x+maxHorizontalMovement){
					StartTurn(-1);
				}
				
				// A turn requested earlier in this step still leaves the drive moving here; the
				// TURNING case zeroes it from the next step on.
				if(dir != 0 && !stopAtLedge){
					jointDrive.mode = JointDriveMode.Velocity;
					moveJoint.targetVelocity = new Vector3(-dir*speed,0,0);
				}
				
				break;
		}
		moveJoint.xDrive = jointDrive;
	}
	
	bool LiftDrawing(){
		// Refuses the rigidbody the enemy stands on, so the caller turns instead.
		if(rh.rigidbody == groundRb){
			return false;
		}
		liftCount = 0;
		// The upward force scales with weight: pushForce 1000000, mass 2 and gravity -9.81 give
		// 19,620,000, applied at the hit point.
		rh.rigidbody.AddForceAtPosition(new Vector3 (0,pushForce*rh.rigidbody.mass*-Physics.gravity.y,0), rh.point);
		jointDrive.mode = JointDriveMode.Velocity;
		moveJoint.targetVelocity = new Vector3(0,0,0);
		
		checkForMaxDir_COUNTER = 0;
		
		state = States.LIFTING_DRAWING;
		return true;
	}
	
	bool DirBlocked(Vector3 pos, Vector3 dir, float dist){
		
		
		Ray ray = new Ray(pos,dir);
		
		
		Debug.DrawRay(ray.origin,ray.direction*dist,Color.red);
		if(Physics.Raycast(ray,out rh,dist,layerObstacles)){
			
			return true;
		}
		return false;
	}
	
	void PutOnHat(){
		if(neverPutOnHat){
			return;
		}
		// Ignored while the hat is going on or is already on; from TAKE_OFF_HAT it restarts the
		// cycle.
		if(state == States.PUT_ON_HAT || state == States.PROTECTED){
			return;
		}
		jointDrive.mode = JointDriveMode.Velocity;
		moveJoint.targetVelocity = new Vector3(0,0,0);
		state = States.PUT_ON_HAT;	
		beginPutOnHatTime = Time.time;
	}
	
	
	public void OnCollisionEnter(Collision col){	
		if(state == States.DEAD){						
			return;
		}
				
		// With superMax on, touching max kills the enemy; otherwise max is told to die, unless he
		// lands on the head of an enemy without its hat, which then puts the hat on.
		if( col.rigidbody != null && GameHandler.instance.max == col.rigidbody.gameObject
			&& (SettingsHandler.superMax || state == States.PROTECTED || col.contacts[0].point.y <= transform.position.y+1)){
			// Also needs SettingsHandler.instance; with superMax set but no instance, max dies
			// instead.
			if(SettingsHandler.instance != null && SettingsHandler.superMax){
				state = States.DEAD;
				Instantiate(deathDustPrefab,gameObject.transform.position,Quaternion.AngleAxis(0,Vector3.forward));
				return;									
			}
			
			GameHandler.instance.max.SendMessage("OnDeath",SendMessageOptions.DontRequireReceiver);
			return;
		}
		else if(col.rigidbody != null && state != States.PROTECTED && GameHandler.instance.max == col.rigidbody.gameObject){			
			Vector3 contactPoint = col.contacts[0].point;
				if(contactPoint.y > transform.position.y+1){
					PutOnHat();
					return;
				}
		}
		if(col.rigidbody != null && state != States.PROTECTED && state != States.DEAD){
			// An impact force above killMagnitude (60) from above head height kills the enemy and
			// deletes the drawing that hit it, if there is one.
			if(col.impactForceSum.magnitude > killMagnitude){
				if(col.contacts != null){
					Vector3 contactPoint = col.contacts[0].point;
					if(contactPoint.y > transform.position.y+1){
						Drawing d = (Drawing)col.rigidbody.gameObject.GetComponent(typeof(Drawing));
						if(d != null){
							d.Delete(true);
						}
						state = States.DEAD;
						Instantiate(deathDustPrefab,gameObject.transform.position,Quaternion.AngleAxis(0,Vector3.forward));				
						return;
					}
				}
				
			}
		}
		
		// After touching another enemy, the pair stops colliding with each other.
		if(col.gameObject.GetComponent(typeof(Enemy))){
			Debug.Log("4");
			Physics.IgnoreCollision(col.collider,collider);
		}
		
		
		
	}
	
	/// <summary>
	/// Starts a turn only when _dir differs from dir, and stops the drive while TURNING waits on
	/// the animation.
	/// </summary>
	public void StartTurn(int _dir){
		if(dir == _dir){
			return;
		}
		state = States.TURNING;		
		jointDrive.mode = JointDriveMode.Velocity;
		moveJoint.targetVelocity = new Vector3(0,0,0);	
	}
	
	public void OnDeath(){
		state = States.DEAD;
		Instantiate(deathDustPrefab,gameObject.transform.position,Quaternion.AngleAxis(0,Vector3.forward));							
	}
	
	public void OnDrawGizmos(){
		Gizmos.color = Color.blue;
		// During play the line shows the patrol range around the start position; in the editor it
		// is drawn around the current position.
		if(Application.isPlaying){
			Gizmos.DrawLine(origPos-Vector3.right*maxHorizontalMovement,origPos+Vector3.right*maxHorizontalMovement);
		}else{
			Gizmos.DrawLine(transform.position-Vector3.right*maxHorizontalMovement,transform.position+Vector3.right*maxHorizontalMovement);
		}
	}
}
