/*
 * A boss enemy run as a state machine from FixedUpdate. It patrols on a ConfigurableJoint, scans
 * ahead with raycasts for Drawing bodies to pull in and delete, and now and then aims a burp
 * particle stream at the player object held in GameHandler.instance.max. Heavy drawing hits drain
 * health, which stuns it, then triggers a spawn attack and a laugh before it walks again. Every
 * transition goes through ChangeState, which stamps stateStartTime for the timed states. Health
 * thresholds pick a difficulty preset through CheckLevel and ChangeDifficulty. HandleMaxDeath
 * clears gobos and ink and schedules a reset to the start position two seconds later.
 */
using UnityEngine;

public partial class TheMonster : MonoBehaviour
{
	/// <summary>
	/// layerObstacles ignores drawing colliders and is used by DirBlocked; the other mask also hits
	/// drawings and is used by the vacuum scans.
	/// </summary>
	private LayerMask layerObstacles,layerObstaclesIncludeDrawings;
	public float speed = 20;
	public bool killMaxOnCollision = true;
	public bool vulnerableWhenVacuuming = true;
	
	
	private Vector3 startPos;
	
	/// <summary>
	/// Index of the spawner used last; SpawnAttack advances it before spawning, so with three
	/// spawners the order is 1, 2, 0, 1 and so on.
	/// </summary>
	private int curSpawner;
	
	public enum States{VACUM_DRAWING,WALKING,IDLE,BURBING,SPAWN_ATTACK,STUNNED, DEAD, TURNING, DYING, LAUGHING};	
	Vector3 VectorToMax;
	
	
	/// <summary>
	/// Facing sign, +1 or -1, used for ray directions and the patrol drive.
	/// </summary>
	public int dir=-1;
	public float walkTime;
	public bool chaseMax;
	private int checkForMaxDir_COUNTER = 0;
	/// <summary>
	/// Counted in FixedUpdate ticks while walking; LookAtMax rerolls this limit to a value from 200
	/// to 599.
	/// </summary>
	private int checkForMaxDir_COUNT_TO = 200;
	public float turnTime = 1.0f;
	
	
	/// <summary>
	/// Shared hit result written by every raycast here, including DirBlocked, so later reads see
	/// the most recent cast.
	/// </summary>
	RaycastHit rh;
	Rigidbody groundRb;
	GameObject gfx;
	
	ConfigurableJoint moveJoint;
	JointDrive jointDrive;
	
	/// <summary>
	/// Both limits are in FixedUpdate ticks and are overwritten by ChangeDifficulty.
	/// </summary>
	int BURB_COUNT_TO = 10;
	int BURB_DURATION_COUNT_TO = 100;

	//LOOK AROUND
	public float maxHorizontalMovement;
	private Vector3 origPos;
	int curInkRespawner=-1;
	

	//VACUUM
	public float[] vacuumChancePresets = new float[3]{0.01f, 0.1f, 1.0f};
	/// <summary>
	/// Probability per scan that a drawing hit by the random ray gets vacuumed; it stays 0 until a
	/// preset is applied.
	/// </summary>
	private float vacuumChance;
	public float vacuumDistance;         // can suck
	public float vacuumForce;            // power of sucking
	public float vacuumTimeBeforeDestroy;
	public float vacuumStartupTime;
	public float vacuumRandomForce;
	public float vacuumDestroyDistance;  // distance to mouth that will destroy drawing
	private Drawing currentVacuumDrawing;

	// SPAW ATTACK //
	private float stateStartTime;
	public float spawnAttackTime;
	public float laughingTime;
	public float stunnedTime;

	//BURB
	public float hurtImpulseMin;
	private int burbCount = 0;
	private int burbDurCount = 0;
	public float burbSpeed;
	public int[] burpCountPresets = new int[3]{300, 150, 100};
	public int[] burpDurationPresets  = new int[3]{100, 75, 40};
	public GameObject burbParticles;
	private GameObject burb;
	public GameObject inkPrefab;
	public float deletedInk;
	
	//PM for stunn
	public PhysicMaterial normalMaterial,stunnMaterial;

	public GameObject linkedEndZone;

	Object []   linkedSpawners;
	Object []   linkedInkRespawners;

	public GameObject inkSparksPrefab;

	public GameObject deathExplosionPrefab;
	public MonsterAnimation monsterAnimation;

	public float dieTime = 2f;
	public float explodeTime = 1f;

	public float startHealth;
	public float health;
	public GameObject healthBar;
	MonsterHealthBarScript healthBarScript;
	
	public float[] moveSpeedPresets = new float[3]{20, 30, 50};
	/// <summary>
	/// Descending health thresholds; their index selects the preset arrays above, and the last
	/// entry is the floor used by HurtByDrawing.
	/// </summary>
	public float[] difficultyLevelHealth = new float[3]{50000, 25000, 0f};

	public int maximumGobos;
	public bool almostDead = false;

	Pen pen;

	/// <summary>
	/// Assign through ChangeState so that stateStartTime and the burp emitter stay in step; only
	/// ResetToStartPosition sets it directly.
	/// </summary>
	public TheMonster.States state = TheMonster.States.IDLE;

	void Start()
	{
		startPos=transform.position;
		if(linkedEndZone != null)
		{
			linkedEndZone.SetActiveRecursively(false);
		}
		linkedInkRespawners = FindObjectsOfType(typeof(InkRespawnScript));
		linkedSpawners = FindObjectsOfType(typeof(ObjectSpawner));
		health = startHealth;
		
		Message.Instance.Listen("maxDeath",this);
		// The burp emitter is parented half a unit above the monster and starts with emission off.
		burb=(GameObject)Instantiate(burbParticles);
		burb.transform.parent=transform;
		burb.transform.localPosition = Vector3.zero+Vector3.up*0.5f;
		burb.particleEmitter.emit=false;
		origPos=transform.position;
		
		healthBarScript = (MonsterHealthBarScript)healthBar.GetComponent(typeof(MonsterHealthBarScript));
		
		moveJoint=(ConfigurableJoint)GetComponent(typeof(ConfigurableJoint));
		jointDrive=moveJoint.xDrive;
		
		layerObstacles = ~(1<<LayerMask.NameToLayer("Triggers")|1<<LayerMask.NameToLayer("Max")|1<<LayerMask.NameToLayer("DrawingColliders")|1<<LayerMask.NameToLayer("Enemies"));
		layerObstaclesIncludeDrawings = ~(1<<LayerMask.NameToLayer("Triggers")|1<<LayerMask.NameToLayer("Max")|1<<LayerMask.NameToLayer("Enemies"));
		
		gfx = transform.Find("gfx").gameObject;
		
		pen = (Pen)GameHandler.instance.pen.GetComponent(typeof(Pen));
		
		ChangeState(States.IDLE);
		
		CheckLevel();
	}
	
	void FixedUpdate()
	{
		// Uses whatever the last raycast hit, which may come from the previous tick's scans.
		if(rh.collider!=null) groundRb=rh.collider.attachedRigidbody;

		switch(state)
		{
			case States.LAUGHING:
				if(stateStartTime + laughingTime < Time.time)
				{
					ChangeState(States.WALKING);
				}
			break;

			case States.DYING:
				if(stateStartTime + dieTime < Time.time)
				{
					GameHandler.instance.camScroller.ShakeCamera(0.1f, 1.5f);
					// After dieTime the monster swells by 2.7 units per second in x and y while
					// the camera shakes, then explodes explodeTime later.
					gameObject.transform.localScale = new Vector3(gameObject.transform.localScale.x + 2.7f * Time.deltaTime, gameObject.transform.localScale.y + 2.7f * Time.deltaTime, gameObject.transform.localScale.z);
				}
				
				if(stateStartTime + dieTime + explodeTime < Time.time)
				{
					Die();
				}

			break;
			
			case States.IDLE:
				// Wakes only once Max is within 50 units vertically, and refills the health bar as
				// it does.
				if(GameHandler.instance.max != null)
				{
					VectorToMax = GameHandler.instance.max.transform.position - transform.position;
					if(Mathf.Abs(VectorToMax.y) < 50)
					{
						ChangeState(States.WALKING);
						healthBarScript.Fill(1, 1, 2);
					}
				}		
			break;
			
			case States.TURNING:
				moveJoint.targetVelocity = Vector3.zero;
				// Once turnTime has passed, walking resumes; if a drawing is still stored, the
				// vacuum attempt is retried now that the facing is settled.
				if(stateStartTime + turnTime < Time.time)
				{
					if(currentVacuumDrawing != null)
					{
						ChangeState(States.WALKING);
						StartVacuumDrawing(currentVacuumDrawing);
					}
					else
					{
						ChangeState(States.WALKING);
					}
				}
			break;
			
			case States.VACUM_DRAWING:
				VacuumDrawing(currentVacuumDrawing);
			break;
			 
			case States.SPAWN_ATTACK:
				if(stateStartTime + spawnAttackTime < Time.time)
				{
					SpawnAttack();
				}
			break;
			
			case States.STUNNED:
				if(stateStartTime + stunnedTime < Time.time)
				{
					ChangeState(States.SPAWN_ATTACK);
				}
			break;
			
			case States.BURBING:
				// ChangeState zeroes burbDurCount, so this runs on the first burp tick only: it
				// stops, faces Max, and aims the particles at Max with a 0.3 upward bias.
				// StartTurn doesn't enter TURNING here because the state isn't WALKING.
				if(burbDurCount==0)
				{
					moveJoint.targetVelocity = Vector3.zero;
					VectorToMax = GameHandler.instance.max.transform.position - transform.position;
					if(VectorToMax.x<0) StartTurn(-1);
					else StartTurn(1);
					
					Vector3 relocMax = burbSpeed * (VectorToMax.normalized+new Vector3(0,0.3f,0));
					burb.particleEmitter.emit=true;
					burb.particleEmitter.worldVelocity=relocMax;
				}
				burbDurCount++;
				if(burbDurCount == BURB_DURATION_COUNT_TO)
				{
					burb.particleEmitter.emit=false;
					burbDurCount=0;
					ChangeState(States.WALKING);
				}
			break;
			
			case States.WALKING:
				burbCount++;
				if(burbCount >= BURB_COUNT_TO)
				{
					VectorToMax = GameHandler.instance.max.transform.position - transform.position;
					Vector3 relocMax = burbSpeed * (VectorToMax.normalized+new Vector3(0,0.3f,0));
					// burbSpeed cancels in this ratio. With Max level ahead, the normalized vector
					// (1,0,0) becomes (1,0.3), which gives a ratio of 3.3 and a burp. With Max 45
					// degrees up it becomes (0.71,1.01), about 0.7, so the counter keeps running
					// past the limit until Max is more level.
					if(Mathf.Abs(relocMax.x/relocMax.y)>2)
					{
						ChangeState(States.BURBING);
						burbCount=0;
						return;
					}
				}
				  
				for(int i=0; i<1; i++)
				{
					// The integer ranges give a forward ray tilted at most about 50 in 1000 up or
					// down; the loop runs once.
					Vector3 randomPosition = new Vector3(Random.Range(0, 1000)  * dir, Random.Range(-50, 50), 0);

					Ray ray = new Ray(transform.position, randomPosition);
					Debug.DrawRay(ray.origin, ray.direction * vacuumDistance, Color.blue);

					if(Physics.Raycast(ray, out rh, vacuumDistance, layerObstaclesIncludeDrawings))
					{
						if(rh.rigidbody != null)
						{
							Drawing drawing = (Drawing)rh.rigidbody.gameObject.GetComponent(typeof(Drawing));
							if(drawing != null)
							{
								if(Random.Range(0f, 1f) < vacuumChance)
								{
									StartVacuumDrawing(drawing);
									return;
								}
							}
						}
					}
					
					
					for(int j=0;j<6; j++)
					{
						// Six forward rays at heights -10 to +15 in steps of 5, each 35 units
						// long; any drawing they hit that moves slower than 5 is vacuumed without
						// the chance roll.
						Ray myRay = new Ray(transform.position + new Vector3(0, -10 + j * 5), Vector3.right * dir);					
						
						if(Physics.Raycast(myRay, out rh, 35, layerObstaclesIncludeDrawings))
						{
							if(rh.rigidbody != null)
							{
								Drawing drawing = (Drawing)rh.rigidbody.gameObject.GetComponent(typeof(Drawing));
								if(drawing != null)
								{
									Vector3 vel=drawing.rigidbody.velocity;
									if(vel.magnitude<5)
									{
										StartVacuumDrawing(drawing);
										return;
									}
								}
							}
						}
					}
				}


				// Four wall probes 10 units ahead at heights 2, 5, 8 and 11.
				for(int i=0;i<4; i++)
				{
					if(DirBlocked(transform.position + new Vector3(0, 2 + i * 3, 0), Vector3.right * dir, 10) && rh.collider.attachedRigidbody != null && rh.collider.attachedRigidbody != GameHandler.instance.max)
					{
						StartTurn(-dir);
					}
				}
				
				
				if(dir != 0)
				{
					// Ledge check: if nothing lies within 18 units below a point 10 units ahead,
					// turn back instead of walking off.
					if(!DirBlocked(transform.position + new Vector3(dir * 10, 0, 0), Vector3.down, 18))
					{
						StartTurn(-dir);
						jointDrive.mode = JointDriveMode.Velocity;
						moveJoint.targetVelocity = Vector3.zero;
					}
				}
				
				checkForMaxDir_COUNTER++;
				if(chaseMax && checkForMaxDir_COUNTER > checkForMaxDir_COUNT_TO)
				{
					LookAtMax();
				}
				// Keeps the patrol within maxHorizontalMovement of the spawn point.
				if(transform.position.x < origPos.x - maxHorizontalMovement)
				{
					StartTurn(1);
				}
				
				if(transform.position.x > origPos.x + maxHorizontalMovement)
				{
					StartTurn(-1);
				}			

				if(dir != 0)
				{
					jointDrive.mode = JointDriveMode.Velocity;
					// The drive uses -dir, so the joint's x axis runs opposite to the facing sign.
					moveJoint.targetVelocity = new Vector3(-dir * speed, 0, 0);
					if(gameObject.hingeJoint != null)
					{
						Destroy(gameObject.hingeJoint);
					}					
				}		
			break;
		}
	}
	
	private void StartTurn(int _dir)
	{
		// Enters TURNING only from WALKING and only on a real change of direction; dir is updated
		// in every case.
		if(state == States.WALKING)
		{
			if(dir != _dir)
			{
				ChangeState(States.TURNING);
			}
		}
		
		dir = _dir;
	}
	
	private void ChangeDifficulty(int _dif)
	{
		// Indices past the preset arrays are ignored; all five settings come from the same index,
		// and the burp counter restarts.
		if(_dif > vacuumChancePresets.Length - 1)
		{
			return;
		}
		vacuumChance = vacuumChancePresets[_dif];
		BURB_COUNT_TO = burpCountPresets[_dif];
		BURB_DURATION_COUNT_TO =  burpDurationPresets[_dif];
		burbCount = 0;
		speed = moveSpeedPresets[_dif];
	}
	
	private void ChangeState(States _state)
	{
		Debug.Log("CHANGING STATE FROM " + state + " TO " + _state);
		// DYING can only move on to DEAD, and DEAD is final; every refused change also leaves the
		// emitter, counter and timer untouched.
		if(state == States.DYING && _state != States.DEAD)
		{
			return;
		}
		if(state == States.DEAD)
		{
			return;
		}
		
		burb.particleEmitter.emit=false;
		burbDurCount=0;
		stateStartTime = Time.time;
		state = _state;
	}
	
	private void StopMovement()
	{
		moveJoint.targetVelocity = new Vector3(0,0,0);
	}
	

	/// <summary>
	/// The linked spawners take turns, one gobo per attack while fewer than maximumGobos are out,
	/// and the monster laughs after each attack.
	/// </summary>
	private void SpawnAttack()
	{
		if(linkedSpawners.Length > 0 && FindObjectsOfType(typeof(Enemy)).Length < maximumGobos)
		{
			curSpawner = (curSpawner + 1) % linkedSpawners.Length;
			((ObjectSpawner)linkedSpawners[curSpawner]).Spawn();
		}
		StartLaughing();
	}

	private void StartSpawnAttack() // BOSS STUFF
	{
		ChangeState(States.SPAWN_ATTACK);
	}
	
	private void KillAllGobos()
	{
		for(int i=0; i<linkedSpawners.Length; i++)
		{
			((ObjectSpawner)linkedSpawners[i]).KillSpawnedObjects();
		}

	}
	
	private void StartVacuumDrawing(Drawing _drawing)
	{
		// While turning, the call is refused; if the drawing lies on the other side, the monster
		// only turns and the TURNING state retries later.
		if((state == States.VACUM_DRAWING) || (state == States.TURNING))
		{
			return;
		}

		if(_drawing == null)
		{
			return;
		}
		
		if((this.gameObject.transform.position - _drawing.rigidbody.centerOfMass).x < 0)
		{
			if(dir != 1)
			{
				StartTurn(1);
				return;
			}
		}
		else
		{
			if(dir != -1)
			{
				StartTurn(-1);
				return;
			}
		}
		
		jointDrive.mode = JointDriveMode.Velocity;
		
		moveJoint.targetVelocity = new Vector3(0,0,0);
		currentVacuumDrawing = _drawing;
		ChangeState(States.VACUM_DRAWING);

	}

	private void DeleteDrawing(Drawing _drawing)
	{
		_drawing.Delete(true);
	}
	
	private void SuckDrawing(Drawing _drawing)
	{
		_drawing.Delete(false);
	}
	
	private void VacuumDrawing(Drawing _drawing)
	{
		if(_drawing == null)
		{
			ChangeState(States.WALKING);
			return;
		}
		// The drawing is held for vacuumStartupTime, then pulled for vacuumTimeBeforeDestroy. With
		// startup 0.5 and destroy 2, at 1.5 seconds progress is 0.5, so half the pull force is
		// mixed with half the random jitter.
		float time = Time.time - stateStartTime;
		Vector3 dist = this.gameObject.transform.position - _drawing.rigidbody.centerOfMass;
		 
		float progress =  (time - vacuumStartupTime)/vacuumTimeBeforeDestroy;
		if((dist).x < 0)
		{
			dir = 1;
		}
		else
		{
			dir = -1;
		}
		if(time > vacuumStartupTime)
		{
			// Cancels gravity on the drawing so that only the blended force moves it.
			_drawing.rigidbody.AddForce(- _drawing.rigidbody.mass * Physics.gravity);
			Vector3 myForce = dist.normalized * _drawing.rigidbody.mass * vacuumForce;
			
			Vector3 randomVector = new Vector3(Random.RandomRange(-vacuumRandomForce * _drawing.rigidbody.mass,  vacuumRandomForce * _drawing.rigidbody.mass),
			                                   Random.RandomRange(-vacuumRandomForce * _drawing.rigidbody.mass,  vacuumRandomForce * _drawing.rigidbody.mass),
			                                   0);
			myForce = myForce * (1-progress) + randomVector * progress;
			
			_drawing.rigidbody.AddForce(myForce);
			
			
			
			// Close enough to the mouth: deleted at once; otherwise it is deleted when progress
			// reaches 1.
			if(dist.magnitude < vacuumDestroyDistance)
			{
				DeleteDrawing(currentVacuumDrawing);
				currentVacuumDrawing = null;
				ChangeState(States.WALKING);
			}
		}
		
		if(progress >= 1)
		{
			DeleteDrawing(currentVacuumDrawing);
			currentVacuumDrawing = null;
			ChangeState(States.WALKING);
		}
	}
	
	private void RespawnInk()
	{
		Debug.Log("RESPAWN INK!!");
		// With fullMarker set, ink is neither cleared nor respawned.
		if(SettingsHandler.fullMarker)
		{
			return;
		}

		Drawing.Clean(false);
		pen.RemoveAllInk();

		if(linkedInkRespawners != null)
		{
			for(int i=0; i<linkedInkRespawners.Length; i++)
			{
				((InkRespawnScript)linkedInkRespawners[i]).Respawn();			
			}
		}
	}
	
	private void ResetToStartPosition()
	{
		almostDead = false;
		gameObject.SetActiveRecursively(true);
		collider.active = true;
		healthBarScript.Fill(health/startHealth, 1, 1);
		if(linkedEndZone != null)
		{
			linkedEndZone.SetActiveRecursively(false);
		}
		burb.particleEmitter.emit = false;
		burb.particleEmitter.ClearParticles();
		transform.position=startPos;
		// Set directly because ChangeState would refuse to leave DEAD or DYING.
		state=States.IDLE;
		stateStartTime = Time.time;
		health = startHealth;
		CheckLevel();		
		moveJoint.targetVelocity = Vector3.zero;
	}
	
	public void HandleMaxDeath()
	{
		// The reset runs two seconds later by name, so the method name must stay
		// "ResetToStartPosition".
		Tools.Invoke("ResetToStartPosition", 2, gameObject);
		KillAllGobos();

		if(!SettingsHandler.fullMarker)
		{
			Drawing.Clean(false);
			pen.RemoveAllInk();
		}		
	}
	
	private void LookAtMax()
	{
		if(GameHandler.instance.max == null)
		{
			return;
		}
		
		VectorToMax = GameHandler.instance.max.transform.position - transform.position;
		
		// Ignores Max when more than 25 units off vertically; the counter is then not reset, so
		// the check repeats every tick.
		if(Mathf.Abs(VectorToMax.y) > 25)
		{
			return;
		}
		
		checkForMaxDir_COUNTER = 0;
		checkForMaxDir_COUNT_TO =  400 + Random.Range(-200,200);
			
		if(VectorToMax.x < 0)
		{
			StartTurn(-1);
		}
		else
		{
			StartTurn(1);
		}
	}
	
	bool DirBlocked(Vector3 pos, Vector3 dir, float dist)			// ray for obstables forward
	{
		Ray myRay = new Ray(pos, dir);
		Debug.DrawRay(myRay.origin, myRay.direction * dist, Color.red);

		if(Physics.Raycast(myRay, out rh, dist, layerObstacles))
		{
			return true;
		}
		return false;
	}

	
	// SPECIAL //
	
	private void StartLaughing()
	{
		StopMovement();
		ChangeState(States.LAUGHING);
		
	}
	//--------//
	
	public void OnCollisionEnter(Collision col)
	{
		if(col.rigidbody == null)
		{
			return;
		}

		Drawing drawing = (Drawing)col.rigidbody.gameObject.GetComponent(typeof(Drawing));

		// MONSTER COLLIDES WITH DRAWING
		if(drawing != null) 
		{
			Debug.Log("-------------------------------------HIT BY INK: impactForceSum: "+(drawing.rigidbody.mass * col.impactForceSum.magnitude));
			// Damage is the drawing's mass times the collision's summed impact force.
			float impulse = drawing.rigidbody.mass * col.impactForceSum.magnitude;
			// Drawings do nothing during a spawn attack.
			if(state != States.SPAWN_ATTACK)
			{
				if(state != States.VACUM_DRAWING || (vulnerableWhenVacuuming && drawing != currentVacuumDrawing))
				{


					if(impulse > hurtImpulseMin)
					{
						HurtByDrawing(impulse, drawing);
					}
					else
					{
						// A light hit from a drawing falling faster than 3 is bounced back at 90
						// percent speed and makes the monster laugh.
						if(drawing.rigidbody.velocity.y < -3)
						{
							((MonsterSounds)gameObject.GetComponent(typeof(MonsterSounds))).SoftHit();
							drawing.rigidbody.velocity*=-0.9f;
							StartLaughing();
						}
						else if(currentVacuumDrawing == drawing)
						{
							DeleteDrawing(drawing);						
						}
						else
						{
							StartVacuumDrawing(drawing);
						}
					}
				}
				else
				{
					// Drawings that can't hurt the monster during a vacuum lose their collision
					// with it and are deleted.
					if(col.collider.active && collider.active)
					{
						Physics.IgnoreCollision(col.collider, collider);
					}
					DeleteDrawing(drawing);
				}
			}
		}
		// Checked for every collision with a rigidbody, drawing or not; enemies get their
		// collision with the monster turned off for good.
		if(GameHandler.instance.max == col.gameObject && killMaxOnCollision)
		{
			GameHandler.instance.maxScript.OnDeath();
		}
		else if(col.gameObject.GetComponent(typeof(Enemy)))
		{
			Physics.IgnoreCollision(col.collider, collider);
		}
		
	}

	private void HurtByDrawing(float _impulse, Drawing _drawing)
	{
		if(state == States.STUNNED || state == States.SPAWN_ATTACK || state == States.DEAD)
		{
			return;
		}

		
		if(SettingsHandler.fullMarker)
		{
			_drawing.Delete(true);
		}
		else
		{
			_drawing.Delete(false);
		}

		// The first hit that would cross the last threshold is cut to health minus that threshold
		// plus one. With health 100 and a floor of 0, an impulse of 500 becomes 101, and health
		// ends at -1.
		if(health - _impulse < difficultyLevelHealth[difficultyLevelHealth.Length-1])
		{
			if(!almostDead)
			{
				_impulse = health - difficultyLevelHealth[difficultyLevelHealth.Length-1] + 1;
			}
			
			almostDead = true;
		}
		
		// If DrainHealth starts DYING, the stun below is refused by ChangeState, but the ink still
		// respawns.
		DrainHealth(_impulse);
		CheckLevel();
		if(state==States.DEAD) {
			return;
		}
		EnterStateStunned();
		RespawnInk();
	}
	
	private void CheckLevel()
	{
		// Scans thresholds from the last to the first and takes the first one that health is
		// below. With the defaults, health 30000 gives index 0, 10000 gives 1, and below 0 gives
		// 2; at 50000 or more no preset changes.
		for(int i=0; i< difficultyLevelHealth.Length; i++)
		{
			if(health < difficultyLevelHealth[difficultyLevelHealth.Length-1-i])
			{
				ChangeDifficulty(difficultyLevelHealth.Length-1-i);
				break;
			}
		}
	}
	
	private void DrainHealth(float _health)
	{
		float newHealth = health-_health;
		if(newHealth < 0)
		{
			newHealth = 0;
		}
		// The bar animates from the old fraction to the new one, clamped at 0, while health itself
		// may go negative until StartDying sets it to 0.
		healthBarScript.Fill(health/startHealth, newHealth/startHealth, 2);
		health -= _health;
		if(health <= 0)
		{
			StartDying();
		}
	}
	
	private void DeathExplosion()
	{
		((MonsterSounds)gameObject.GetComponent(typeof(MonsterSounds))).OnExplode();

		Instantiate(deathExplosionPrefab, transform.position, transform.rotation);
		// The collider is switched off before the whole object is deactivated; the end zone
		// appears 10 units above the death spot.
		collider.active = false;
		if(linkedEndZone != null) // END OF ZONE - bonus artefact place
		{
			linkedEndZone.SetActiveRecursively(true);
			linkedEndZone.transform.position = transform.position + new Vector3(0, 10, 0);
		}
		gameObject.SetActiveRecursively(false);
	}

	private void StartDying()
	{
		ChangeState(States.DYING);
		health  = 0;
		jointDrive.mode = JointDriveMode.Velocity;
		moveJoint.targetVelocity = Vector3.zero;
		KillAllGobos();
	}
	
	private void Die()
	{
		// DEAD is set first, so any later state change is refused.
		ChangeState(States.DEAD);
		KillAllGobos();
		DeathExplosion();
		Drawing.Clean(true);
	}
	
	private void EnterStateStunned()
	{
		ChangeState(States.STUNNED);
		StopMovement();
	}

	void OnDisable()
	{
		StopAllCoroutines();
	}

	public void OnDrawGizmos()
	{
		Gizmos.color = Color.blue;
		// Shows the patrol limits around origPos that the walking state enforces.
		Gizmos.DrawLine(origPos-Vector3.right*maxHorizontalMovement,origPos+Vector3.right*maxHorizontalMovement);
	}
}
