/*
 * Runs the first level's gameplay objects through short simulated runs: walking enemies and
 * gobots, cannons, spawners, launchers, re-instantiators, friendly gobos and proximity helpers.
 * Every test starts the level through InLevel, then builds its objects with the static helpers
 * here. These helpers fill in the fields a level would hold, and time is advanced with Run, Stay
 * or RunUntil. Collisions and trigger events are delivered by hand through Hit and SendMessage, so
 * each test chooses their order. Tweaked reads GameHandler.instance.max, so it can only be used
 * after a level has started.
 */
using System;
using UnityEngine;
using Xunit;

/// <summary>Jobs 23 (spawners, launchers, cannons) and 24 (gobots: enemies and friends walk, react
/// to Max, die), built into the loaded first level as a level holds them.</summary>
public class GobotTests : Host
{
	// A new object at the position with the given components; returns its T.
	static T Make<T>(string name, Vector3 position, params Type[] components) where T : Component
	{
		// No parent is passed, so every object made here is a root.
		GameObject go = Scenes.Make(name, null, components);
		go.transform.position = position;
		return Of<T>(go);
	}

	static T Of<T>(Component c) where T : Component
	{
		return (T)c.GetComponent(typeof(T));
	}

	static T Of<T>(GameObject go) where T : Component
	{
		return (T)go.GetComponent(typeof(T));
	}

	// A box in the way: a wall, a shelf.
	static GameObject Solid(string name, Vector3 position, Vector3 size)
	{
		BoxCollider box = Make<BoxCollider>(name, position, typeof(BoxCollider));
		box.size = size;
		return box.gameObject;
	}

	/// <summary>
	/// Advances in 0.02 s steps and checks done before each step. It stops as soon as the condition
	/// holds or once the time is spent, so callers still assert afterwards.
	/// </summary>
	static void RunUntil(Func<bool> done, float seconds)
	{
		for (float t = 0; t < seconds && !done(); t += 0.02f)
			Engine.Step();
	}

	/// <summary>
	/// Counts live objects by exact name, which is how the tests count clones named "Name(Clone)".
	/// </summary>
	static int Count(string name)
	{
		int n = 0;
		foreach (GameObject go in UnityEngine.Object.FindObjectsOfType(typeof(GameObject)))
			if (go.name == name)
				n++;
		return n;
	}

	/// <summary>
	/// The joint's target velocity is the walking drive; the tests read zero while an enemy turns,
	/// stands at a ledge or is in the air.
	/// </summary>
	static Vector3 Drive(Component c)
	{
		return Of<ConfigurableJoint>(c).targetVelocity;
	}

	// An evil gobo: a body on the Enemies layer that its joint drives along x, with its sounds and
	// its sprite pane as a child.
	static Enemy Gobo(Vector3 position)
	{
		GameObject go = Body("Gobo", null, position, typeof(ConfigurableJoint), typeof(AudioSource), typeof(Audio), typeof(Enemy), typeof(EvilGoboSounds));
		go.layer = LayerMask.NameToLayer("Enemies");
		((BoxCollider)go.collider).size = new Vector3(6, 8, 6);
		Scenes.Make("Pane", go.transform, typeof(MeshRenderer), typeof(EvilGoboAnimation));
		Enemy enemy = Of<Enemy>(go);
		// The three materials are separate instances, so the tests can tell by reference which one
		// is on the collider.
		enemy.maxHorizontalMovement = 100;
		enemy.deathDustPrefab = Prefab("DeathDust");
		enemy.groundMaterial = new PhysicMaterial();
		enemy.airMaterial = new PhysicMaterial();
		enemy.hardhatMaterial = new PhysicMaterial();
		EvilGoboSounds sounds = Of<EvilGoboSounds>(go);
		sounds.goboWalk = new AudioClip("goboWalk", 1);
		sounds.goboDie = new AudioClip("goboDie", 1);
		sounds.goboYell = new AudioClip[] { new AudioClip("goboYell", 1) };
		return enemy;
	}

	// A stroke of the pen: a Drawing body that leaves an ink splash when deleted.
	static GameObject Stroke(Vector3 position)
	{
		GameObject go = Body("Stroke", null, position, typeof(Drawing));
		Of<Drawing>(go).deleteEffect = Prefab("InkSplash");
		return go;
	}

	[Fact]
	public void AnEnemyWalksTurnsAtAWallKillsMaxByTouchAndIsCrushedByAFallingStroke()
	{
		GameHandler gh = InLevel.Start();
		Enemy gobo = Gobo(new Vector3(100, 4, 0));
		EvilGoboSounds sounds = Of<EvilGoboSounds>(gobo);
		Run(0.4f);
		Assert.Equal(Enemy.States.WALKING, gobo.state);
		Assert.Equal(new Vector3(20, 0, 0), Drive(gobo)); // the joint drives against dir
		Assert.True(Played(sounds.goboWalk));

		// The 2-wide wall at x 94 stands just left of the gobo at x 100, in its path.
		Solid("Wall", new Vector3(94, 15, 0), new Vector3(2, 30, 20));
		Run(0.06f);
		Assert.Equal(Enemy.States.TURNING, gobo.state);
		Assert.Equal(Vector3.zero, Drive(gobo));
		Run(0.7f); // the turn ends when the pane reaches the last run frame
		Assert.Equal(1, gobo.dir);
		Assert.Equal(new Vector3(-20, 0, 0), Drive(gobo));

		// A touch from Max at speed 10 kills him, so he starts respawning.
		Hit(gobo.gameObject, gh.max.collider, Vector3.right * 10);
		Assert.True(gh.maxScript.isReSpawning);

		GameObject stroke = Stroke(new Vector3(100, 14, 0));
		Run(0.1f);
		// A stroke landing at 200 downward crushes the gobo. A tenth of a second later both the
		// gobo and the stroke are gone, the die sound has played and the death dust exists.
		Hit(gobo.gameObject, stroke.collider, Vector3.down * 200);
		Run(0.1f);
		Assert.True(gobo == null);
		Assert.True(stroke == null);
		Assert.True(Played(sounds.goboDie));
		Assert.NotNull(GameObject.Find("DeathDust(Clone)"));
		NoErrors();
	}

	// A ball as the cannon fires it: it whistles in flight and explodes on impact after its fuse.
	static GameObject Ball()
	{
		CannonBall ball = Make<CannonBall>("CannonBall", Vector3.zero, typeof(Rigidbody), typeof(SphereCollider), typeof(AudioSource), typeof(CannonBall));
		ball.audio.clip = new AudioClip("whistle", 1);
		// The whistle must not start on creation; the test expects it to have played only after
		// the shot.
		ball.audio.playOnAwake = false;
		ball.fuseTime = 0.5f;
		ball.explosion = Prefab("Explosion");
		ball.explosionSound = new AudioClip("boom", 1);
		// The spawner clones this prefab, and its copies are found as "CannonBall(Clone)".
		return Engine.MakePrefab(ball.gameObject);
	}

	// A cannon: its trigger mouth with the fuse sound, and the fuse that burns toward the barrel.
	static Cannon MakeCannon(Vector3 position)
	{
		Cannon cannon = Make<Cannon>("Cannon", position, typeof(BoxCollider), typeof(AudioSource), typeof(Audio), typeof(Cannon));
		// The mouth is a trigger on the Triggers layer, as a level sets it.
		cannon.gameObject.layer = LayerMask.NameToLayer("Triggers");
		cannon.collider.isTrigger = true;
		((BoxCollider)cannon.collider).size = new Vector3(10, 10, 10);
		// With COUNT_TO 10 the tenth Stay step fires, which the first cannon test relies on.
		cannon.COUNT_TO = 10;
		cannon.bang = new AudioClip("bang", 1);
		cannon.fuse = new AudioClip("fuse", 1);
		cannon.particleSmoke = Prefab("Smoke");
		cannon.fuseGo = Scenes.Make("Fuse", cannon.transform);
		// (6, -4, 0) is the fuse's rest position, where the tests expect it after every reset.
		cannon.fuseGo.transform.localPosition = new Vector3(6, -4, 0);
		return cannon;
	}

	// The physics keeps the body in the trigger for the given number of steps.
	static void Stay(Component trigger, Collider body, int steps)
	{
		// Sends one OnTriggerStay before each physics step.
		for (int i = 0; i < steps; i++)
		{
			trigger.SendMessage("OnTriggerStay", body);
			Engine.Step();
		}
	}

	[Fact]
	public void ASpawnedBallIsCaughtByTheCannonFiredAlongItsBarrelAndExplodesOnImpact()
	{
		InLevel.Start();
		ObjectSpawner spawner = Make<ObjectSpawner>("Spawner", new Vector3(200, 30, 0), typeof(ObjectSpawner));
		spawner.spawnObject = Ball();
		spawner.autoSpawn = true;
		spawner.spawnInterval = 5;
		spawner.spawnVelocity = Vector3.down * 20;
		Cannon cannon = MakeCannon(new Vector3(200, 10, 0));
		// The spawner sits above the cannon at the same x. By 0.2 s its first ball is falling at
		// 20.
		Run(0.2f);
		GameObject ball = GameObject.Find("CannonBall(Clone)");
		Assert.Equal(Vector3.down * 20, ball.rigidbody.velocity);

		// Entering the mouth stops the ball dead.
		cannon.SendMessage("OnTriggerEnter", ball.collider);
		Assert.Equal(Vector3.zero, ball.rigidbody.velocity);
		// A hit against the cannon itself must not release the ball before the fuse is out.
		Hit(ball, cannon.collider, Vector3.down * 20); // inside the cannon, before the fuse is out
		// After nine of the ten counts the ball is still held, the fuse has moved in from x 6 and
		// its sound has played.
		Stay(cannon, ball.collider, 9);
		Assert.Equal(Vector3.zero, ball.rigidbody.velocity);
		Assert.True(cannon.fuseGo.transform.localPosition.x < 6);
		Assert.True(Played(cannon.fuse));
		// The tenth count fires the ball straight up at 350 along the unturned barrel.
		Stay(cannon, ball.collider, 1);
		Assert.Equal(0, ball.rigidbody.velocity.x, 3);
		Assert.Equal(350, ball.rigidbody.velocity.y, 3);
		// Leaving the mouth puts the fuse back at its rest position.
		cannon.SendMessage("OnTriggerExit", ball.collider);
		Assert.Equal(new Vector3(6, -4, 0), cannon.fuseGo.transform.localPosition);
		Run(0.5f);
		Assert.True(Played(cannon.bang));
		Assert.True(Played(ball.audio.clip));
		Assert.NotNull(GameObject.Find("Smoke(Clone)"));

		// The rock lies in the ball's upward path; after the 0.5 s fuse, the explosion is expected
		// at the rock's position.
		GameObject rock = Solid("Rock", new Vector3(200, 80, 0), new Vector3(4, 4, 4));
		Hit(ball, rock.collider, Vector3.up * 350);
		Run(0.5f);
		Assert.True(ball == null);
		Assert.Equal(rock.transform.position, GameObject.Find("Explosion(Clone)").transform.position);
		Assert.True(Played(Of<CannonBall>(spawner.spawnObject).explosionSound)); // on the beat
		NoErrors();
	}

	[Fact]
	public void ACannonAimsWhileTheFuseBurnsIgnoresHeldBodiesAndResetsItselfASecondAfterTheShot()
	{
		InLevel.Start();
		// The pivot is the cannon's parent, so aiming turns the pivot, which is what the test
		// reads.
		Transform pivot = Scenes.Make("CannonPivot", null).transform;
		Cannon cannon = MakeCannon(new Vector3(100, 10, 0));
		cannon.transform.parent = pivot;
		cannon.rotateBeforeShot = true;
		cannon.rotation = -90;
		cannon.COUNT_TO = 60;
		GameObject held = Body("Held", null, new Vector3(100, 10, 0));
		// A kinematic body counts as held: sixty steps in the mouth leave the fuse and pivot
		// untouched.
		held.rigidbody.isKinematic = true;
		GameObject ball = Body("Ball", null, new Vector3(100, 10, 0));
		Run(0.1f);
		cannon.SendMessage("OnTriggerEnter", held.collider);
		Stay(cannon, held.collider, 60);
		Assert.Equal(new Vector3(6, -4, 0), cannon.fuseGo.transform.localPosition);
		Assert.Equal(0, pivot.rotation.eulerAngles.z, 3);

		cannon.SendMessage("OnTriggerEnter", ball.collider);
		Stay(cannon, ball.collider, 60); // the barrel swings to its aim in a second, then fires
		// The aim of -90 reads back as 270, since eulerAngles lie between 0 and 360.
		Assert.Equal(270, pivot.rotation.eulerAngles.z, 1);
		Assert.Equal(-350, ball.rigidbody.velocity.x, 1);
		Assert.Equal(0, ball.rigidbody.velocity.y, 1);
		UnityEngine.Object.Destroy(ball); // it bursts in the mouth: no exit from the trigger
		// Even without an exit message, the cannon stops aiming and resets its fuse within 1.1 s,
		// and the pivot is back at 0 one second later.
		Run(1.1f);
		Assert.False(cannon.aiming);
		Assert.Equal(new Vector3(6, -4, 0), cannon.fuseGo.transform.localPosition);
		Run(1);
		Assert.Equal(0, pivot.rotation.eulerAngles.z, 1);
		NoErrors();
	}

	[Fact]
	public void AnAutoSpawnerCuesItsListenerAheadOfEachSpawnAndTellsEarlierSpawnsToDieAtTheActiveLimit()
	{
		InLevel.Start();
		Friend thrower = GoodGobo(new Vector3(80, 5, 0), false);
		ObjectSpawner spawner = Make<ObjectSpawner>("CrateDrop", new Vector3(100, 50, 0), typeof(ObjectSpawner));
		spawner.spawnObject = Prefab("Crate", typeof(Rigidbody), typeof(BoxCollider), typeof(DeathScript));
		spawner.autoSpawn = true;
		spawner.numberOfSpawns = 0;
		spawner.spawnInterval = 10;
		// With interval 10 and offset 4, the cue reaches the listener at count 10 - 4 = 6, ahead
		// of the spawn at count 10.
		spawner.offsetMessage = 4;
		spawner.maxActiveSpawnsRunning = 2;
		spawner.spawnListener = thrower.gameObject;
		Run(0.14f); // seven physics steps: the cue comes at count 6
		Assert.Equal(Friend.States.THROWING, thrower.state);
		Assert.Equal(0, Count("Crate(Clone)"));
		// Four more steps pass count 10: one crate.
		Run(0.08f);
		Assert.Equal(1, Count("Crate(Clone)"));
		Run(0.44f); // the third spawn finds two running: they are told to die
		Assert.Equal(1, Count("Crate(Clone)"));
		Assert.Equal(1, spawner.numSpawned);
		NoErrors();
	}

	[Fact]
	public void ABurstSpawnerFiresAVolleyWithScatteredVelocitiesThenWaitsForTheNext()
	{
		InLevel.Start();
		BurstObjectSpawner burst = Make<BurstObjectSpawner>("Fountain", new Vector3(100, 50, 0), typeof(BurstObjectSpawner));
		burst.spawnObject = Prefab("Drop", typeof(Rigidbody));
		burst.spawnVelocity = Vector3.up * 50;
		burst.burstAmount = 2;
		burst.individualDelay = 1;
		burst.volleyDelay = 1;
		burst.sound = new AudioClip("splash", 0.5f);
		Run(0.3f);
		Assert.Equal(3, Count("Drop(Clone)")); // burstAmount + 1, one every third frame
		foreach (Rigidbody drop in UnityEngine.Object.FindObjectsOfType(typeof(Rigidbody)))
			if (drop.name == "Drop(Clone)")
			{
				// The scatter stays within 5 of spawnVelocity (0, 50).
				Assert.InRange(drop.velocity.x, -5, 5);
				Assert.InRange(drop.velocity.y, 45, 55);
			}
		// The volley delay holds back new drops for at least half a second, though the splash
		// sound has played.
		Run(0.5f);
		Assert.True(Played(burst.sound));
		Assert.Equal(3, Count("Drop(Clone)"));
		// A second volley of three brings the total to six.
		Run(1);
		Assert.Equal(6, Count("Drop(Clone)"));
		NoErrors();
	}

	[Fact]
	public void OnlyMaxSetsOffALauncherOnceOrMakesAnInstantiatorSpawnACopyWhereItStands()
	{
		GameHandler gh = InLevel.Start();
		GameObject boulder = Body("Boulder", null, new Vector3(100, 60, 0));
		TriggerdObjectLauncher launcher = Make<TriggerdObjectLauncher>("Launcher", new Vector3(80, 5, 0), typeof(BoxCollider), typeof(TriggerdObjectLauncher));
		launcher.projectile = boulder;
		launcher.launchVelocity = new Vector3(-50, 20, 0);
		launcher.addSpin = true;
		launcher.spinVelocity = 3;
		InstantiateOnCollision spot = Make<InstantiateOnCollision>("Instantiator", new Vector3(120, 5, 0), typeof(BoxCollider), typeof(InstantiateOnCollision));
		spot.gameObj = Prefab("Balloon", typeof(Rigidbody));
		Run(0.1f);
		// The boulder entering the launcher or the instantiator does nothing, because only Max
		// counts.
		launcher.SendMessage("OnTriggerEnter", boulder.collider);
		spot.SendMessage("OnTriggerEnter", boulder.collider);
		Assert.Equal(Vector3.zero, boulder.rigidbody.velocity);
		Assert.Equal(0, Count("Balloon(Clone)"));

		// Max sets the launcher off: the boulder takes launchVelocity and a spin of 3 about z.
		launcher.SendMessage("OnTriggerEnter", gh.max.collider);
		Assert.Equal(new Vector3(-50, 20, 0), boulder.rigidbody.velocity);
		Assert.Equal(new Vector3(0, 0, 3), boulder.rigidbody.angularVelocity);
		spot.SendMessage("OnTriggerEnter", gh.max.collider);
		// Max's trigger entry and his collision each spawn a copy, giving two balloons at the
		// instantiator's position.
		Hit(spot.gameObject, gh.max.collider, Vector3.right);
		Run(0.1f);
		// The launcher destroys itself after firing, so it can fire only once.
		Assert.True(launcher == null);
		Assert.Equal(2, Count("Balloon(Clone)"));
		Assert.Equal(spot.transform.position, GameObject.Find("Balloon(Clone)").transform.position);
		NoErrors();
	}

	// Max walks away until the camera's activity area has left x 100, and back.
	static void AwayAndBack()
	{
		InLevel.Walk(450);
		Engine.Run(2, 0.02f);
		InLevel.Walk(100);
		Engine.Run(2, 0.02f);
	}

	[Fact]
	public void AReInstantiatorKeepsAWholeCopyReplacesABrokenOneOnReentryAndRemakesALostOneWhenMaxRespawns()
	{
		GameHandler gh = InLevel.Start();
		GameObject crate = Body("Crate", null, new Vector3(100, 5, 0));
		Scenes.Make("Lid", crate.transform);
		ReInstatiate re = Make<ReInstatiate>("CrateSpot", new Vector3(100, 5, 0), typeof(BoxCollider), typeof(ReInstatiate));
		re.target = crate;
		// The original crate is switched off and a clone, Lid included, takes its place.
		re.instatiateOnAwake = re.onlyWhenTargetIsDestroyed = true;
		Run(0.1f);
		Assert.False(crate.active);
		GameObject copy = GameObject.Find("Crate(Clone)");
		Assert.True(copy.active && copy.transform.Find("Lid").gameObject.active);

		AwayAndBack();
		// A whole copy survives the trip away and back.
		Assert.Same(copy, GameObject.Find("Crate(Clone)"));
		UnityEngine.Object.Destroy(copy.transform.Find("Lid").gameObject);
		AwayAndBack();
		// With its Lid destroyed, the copy is replaced on return by a new clone that has a Lid.
		Assert.True(copy == null);
		copy = GameObject.Find("Crate(Clone)");
		Assert.NotNull(copy.transform.Find("Lid"));

		// Time alone does not remake a destroyed copy; Max's death and respawn bring it back
		// within 8 s.
		UnityEngine.Object.Destroy(copy);
		Run(0.1f);
		Assert.Equal(0, Count("Crate(Clone)"));
		gh.max.SendMessage("OnDeath");
		RunUntil(() => Count("Crate(Clone)") == 1, 8); // his respawn makes it anew
		Assert.Equal(1, Count("Crate(Clone)"));
		NoErrors();
	}

	[Fact]
	public void OnlyAHardHitFromAboveCrushesAnEnemyEnemiesStopCollidingAndSuperMaxKillsByTouch()
	{
		Scenes.Register();
		SettingsHandler.superMax = true;
		// superMax is set before the level starts from the start-up scene.
		GameHandler gh = InLevel.StartFromStartUp(0.3f);
		Enemy gobo = Gobo(new Vector3(100, 4, 0));
		Enemy other = Gobo(new Vector3(130, 4, 0));
		GameObject stroke = Stroke(new Vector3(100, 14, 0));
		Run(0.1f);
		// 100 downward is too soft, where 200 crushed in the first test. A hit from below with the
		// stroke under the gobo does not crush it at all.
		Hit(gobo.gameObject, stroke.collider, Vector3.down * 100); // too soft
		stroke.transform.position = new Vector3(100, -1, 0);
		Hit(gobo.gameObject, stroke.collider, Vector3.up * 200); // from below
		Assert.Equal(Enemy.States.WALKING, gobo.state);
		// One gobo bumping another makes the physics ignore that pair from then on.
		Hit(gobo.gameObject, other.collider, Vector3.right * 5);
		Assert.True(Physics.Ignores(gobo.collider, other.collider));
		// With superMax, Max's touch kills the gobo instead of him. The gobo is DEAD and gone a
		// tenth of a second later, and Max is not respawning, while the stroke that failed to
		// crush it remains.
		Hit(gobo.gameObject, gh.max.collider, Vector3.right * 10);
		Assert.Equal(Enemy.States.DEAD, gobo.state);
		Run(0.1f);
		Assert.True(gobo == null);
		Assert.True(stroke != null);
		Assert.False(gh.maxScript.isReSpawning);
		NoErrors();
	}

	[Fact]
	public void AnEnemyPutsOnItsHatInCyclesYellsAndCannotBeCrushedWhileProtected()
	{
		InLevel.Start();
		Enemy gobo = Gobo(new Vector3(100, 4, 0));
		gobo.type = Enemy.Type.ROBOT;
		// With a 1 s hat cycle, the test waits up to 3 s for PUT_ON_HAT, and the drive is off
		// meanwhile.
		gobo.putOnHatCycleTime = 1;
		EvilGoboAnimation pane = (EvilGoboAnimation)gobo.GetComponentInChildren(typeof(EvilGoboAnimation));
		GameObject stroke = Stroke(new Vector3(100, 14, 0));
		RunUntil(() => gobo.state == Enemy.States.PUT_ON_HAT, 3);
		Assert.Equal(Enemy.States.PUT_ON_HAT, gobo.state);
		Assert.Equal(Vector3.zero, Drive(gobo));
		Run(1.2f);
		Assert.Equal(Enemy.States.PROTECTED, gobo.state);
		// Once protected, the collider carries the hardhat material and the yell has played.
		Assert.Same(gobo.hardhatMaterial, gobo.collider.sharedMaterial);
		Assert.InRange(pane.curFrame, 51, 53); // the robot's hat frames
		Assert.True(Played(Of<EvilGoboSounds>(gobo).goboYell[0]));
		// A 200 downward stroke, which crushes an unprotected gobo, leaves this one protected.
		Hit(gobo.gameObject, stroke.collider, Vector3.down * 200);
		Assert.Equal(Enemy.States.PROTECTED, gobo.state);
		// After 2.5 s more it takes the hat off, on frames 53 to 57.
		Run(2.5f);
		Assert.Equal(Enemy.States.TAKE_OFF_HAT, gobo.state);
		Assert.InRange(pane.curFrame, 53, 57);
		NoErrors();
	}

	[Fact]
	public void AnEnemyThatNeverPutsOnItsHatStillTurnsAtAWallAfterItsHatCycle()
	{
		InLevel.Start();
		Enemy gobo = Gobo(new Vector3(100, 4, 0));
		gobo.neverPutOnHat = true;
		gobo.putOnHatCycleTime = 0.5f;
		// With a 0.5 s cycle, 1.5 s covers three hat cycles, yet the wall still makes it turn.
		Run(1.5f);
		Solid("Wall", new Vector3(94, 15, 0), new Vector3(2, 30, 20));
		Run(0.06f);
		Assert.Equal(Enemy.States.TURNING, gobo.state);
		NoErrors();
	}

	[Fact]
	public void MaxLandingOnAnEnemysHeadMakesItPutOnItsHatAndLives()
	{
		GameHandler gh = InLevel.Start();
		Enemy gobo = Gobo(new Vector3(100, 4, 0));
		Run(0.1f);
		// Max, placed above the gobo, lands at 10 downward: the gobo puts its hat on and Max
		// survives.
		gh.max.transform.position = new Vector3(100, 14, 0);
		Hit(gobo.gameObject, gh.max.collider, Vector3.down * 10);
		Assert.Equal(Enemy.States.PUT_ON_HAT, gobo.state);
		Assert.False(gh.maxScript.isReSpawning);
		NoErrors();
	}

	[Fact]
	public void AnEnemyInTheAirHasItsJointDriveOffUntilItLands()
	{
		InLevel.Start();
		Enemy gobo = Gobo(new Vector3(100, 4, 0));
		ConfigurableJoint joint = Of<ConfigurableJoint>(gobo);
		Run(0.1f);
		// Lifted to y 200 it is airborne: IN_JUMP, with the x drive mode None. Put back on the
		// ground, the drive returns to Velocity.
		gobo.transform.position = new Vector3(100, 200, 0);
		Run(0.06f);
		Assert.Equal(Enemy.States.IN_JUMP, gobo.state);
		Assert.Equal(JointDriveMode.None, joint.xDrive.mode);
		gobo.transform.position = new Vector3(100, 4, 0);
		Run(0.06f);
		Assert.Equal(JointDriveMode.Velocity, joint.xDrive.mode);
		NoErrors();
	}

	[Fact]
	public void AtALedgeAPatrollingEnemyTurnsBackWhileAChasingOneTurnsOnlyTowardMax()
	{
		InLevel.Start();
		// The shelves are 20 wide at x 100 and 140, so they span 90 to 110 and 130 to 150. The
		// patrol at 94 stands near the first shelf's left end, and the chaser at 146 near the
		// second's right end.
		Solid("Shelf1", new Vector3(100, 30, 0), new Vector3(20, 2, 20));
		Solid("Shelf2", new Vector3(140, 30, 0), new Vector3(20, 2, 20));
		Enemy patrol = Gobo(new Vector3(94, 35, 0)); // the ledge is on its left
		// The model child carries EvilGoboAnimator; after the turn it plays "run" and its local y
		// rotation reads 90.
		Transform model = Scenes.Make("Model", patrol.transform, typeof(Animation), typeof(EvilGoboAnimator)).transform;
		model.animation.clip = new AnimationClip("gobo", 4);
		Enemy chaser = Gobo(new Vector3(146, 35, 0));
		chaser.dir = 1; // away from Max, the ledge on its right
		chaser.chaseMax = true;
		chaser.checkForMaxDir_COUNT_TO = 10;
		Run(0.06f);
		Assert.Equal(Enemy.States.TURNING, patrol.state);
		Assert.Equal(Enemy.States.WALKING, chaser.state);
		Assert.Equal(Vector3.zero, Drive(chaser)); // stands at the ledge
		Run(1);
		Assert.Equal(1, patrol.dir);
		Assert.True(model.animation.IsPlaying("run"));
		Assert.Equal(90, model.localRotation.eulerAngles.y, 1);
		// Within the second the chaser's periodic check turns it toward Max: dir -1 and a drive of
		// 20.
		Assert.Equal(-1, chaser.dir);
		Assert.Equal(new Vector3(20, 0, 0), Drive(chaser));
		NoErrors();
	}

	[Fact]
	public void AnEnemyLiftsAStrokeInItsWayButTurnsAtTheStrokeItStandsOn()
	{
		InLevel.Start();
		Enemy lifter = Gobo(new Vector3(100, 4, 0));
		lifter.liftCOUNT_TO = 5;
		lifter.pushForce = 100;
		// The stroke at x 95, 2 wide and 12 tall, stands in the lifter's way.
		GameObject stroke = Stroke(new Vector3(95, 6, 0));
		((BoxCollider)stroke.collider).size = new Vector3(2, 12, 4);
		GameObject floor = Stroke(new Vector3(160, 1, 0));
		((BoxCollider)floor.collider).size = new Vector3(40, 2, 20);
		// The bump sits at local -6 on the floor stroke at 160, so at x 154 in the turner's way.
		// The turner stands on that floor stroke, so it turns and the floor stays still.
		GameObject bump = Scenes.Make("Bump", floor.transform, typeof(BoxCollider));
		bump.transform.localPosition = new Vector3(-6, 5, 0);
		((BoxCollider)bump.collider).size = new Vector3(2, 12, 4);
		Enemy turner = Gobo(new Vector3(160, 6, 0));
		Run(0.06f);
		Assert.Equal(Enemy.States.LIFTING_DRAWING, lifter.state);
		Assert.True(stroke.rigidbody.velocity.y > 0);
		Assert.Equal(Enemy.States.TURNING, turner.state);
		Assert.Equal(Vector3.zero, floor.rigidbody.velocity);
		// Once the stroke is out of reach, the lifter goes back to walking.
		stroke.transform.position += Vector3.up * 50; // the push carries it off
		Run(0.1f);
		Assert.Equal(Enemy.States.WALKING, lifter.state);
		NoErrors();
	}

	[Fact]
	public void AGobotWalksTurnsAtALedgeAndFallsAndLandsWithItsMaterials()
	{
		InLevel.Start();
		Solid("Shelf", new Vector3(100, 30, 0), new Vector3(20, 2, 20));
		Gobot gobot = Of<Gobot>(Body("Gobot", null, new Vector3(94, 35, 0), typeof(ConfigurableJoint), typeof(Gobot)));
		gobot.gameObject.layer = LayerMask.NameToLayer("Enemies");
		gobot.groundMaterial = new PhysicMaterial();
		gobot.airMaterial = new PhysicMaterial();
		Run(0.06f);
		Assert.Equal(1, gobot.dir);
		// Having turned at the ledge near x 90, it drives against dir, as the gobo does, at 10
		// rather than 20.
		Assert.Equal(new Vector3(-10, 0, 0), Drive(gobot));
		// Off the shelf it is IN_JUMP with the air material and no drive. Landing at y 4 restores
		// walking and the ground material.
		gobot.transform.position = new Vector3(130, 50, 0); // off the shelf
		Run(0.06f);
		Assert.Equal(Gobot.States.IN_JUMP, gobot.state);
		Assert.Same(gobot.airMaterial, gobot.collider.sharedMaterial);
		Assert.Equal(Vector3.zero, Drive(gobot));
		gobot.transform.position = new Vector3(130, 4, 0);
		Run(0.06f);
		Assert.Equal(Gobot.States.WALKING, gobot.state);
		Assert.Same(gobot.groundMaterial, gobot.collider.sharedMaterial);
		NoErrors();
	}

	[Fact]
	public void ALaserSendsARobotInItsBeamBackToItsStartAndIsSwitchedOffOnceTheRobotIsPastTheEnd()
	{
		InLevel.Start();
		OnOffLaser laser = Make<OnOffLaser>("Laser", new Vector3(20, 60, 0), typeof(OnOffLaser));
		laser.laserGraphic = Scenes.Make("Beam", laser.transform).transform;
		laser.laserTarget = Scenes.Make("Target", laser.transform).transform;
		laser.laserSparks = Scenes.Make("Sparks", laser.transform).transform;
		GameObject robot = Body("Robot", null, new Vector3(60, 60, 0), typeof(GobotDeathScript));
		Of<GobotDeathScript>(robot).laser = laser;
		// The robot stands at (60, 60) during this first run, which is where the beam later sends
		// it back.
		Run(0.1f);
		robot.transform.position = new Vector3(80, 60, 0);
		// Inside the beam at x 80 with a 30 degree tilt, it is back at x 60 with rotation 0 after
		// 0.06 s.
		robot.transform.rotation = Quaternion.AngleAxis(30, Vector3.forward);
		Run(0.06f);
		Assert.Equal(new Vector3(60, 60, 0), robot.transform.position);
		Assert.Equal(0, robot.transform.rotation.eulerAngles.z, 3);
		// At x -600, past the beam's end, the laser stops shooting and its beam graphic is
		// switched off.
		robot.transform.position = new Vector3(-600, 60, 0);
		Run(0.06f);
		Assert.False(laser.shoot);
		Assert.False(laser.laserGraphic.gameObject.active);
		NoErrors();
	}

	// A good gobo: its sprite pane and sounds, and the pause plane and hint bubble it makes from
	// prefabs (the bubble is authored hidden).
	static Friend GoodGobo(Vector3 position, bool hint)
	{
		Friend friend = Make<Friend>("GoodGobo", position, typeof(MeshRenderer), typeof(AudioSource), typeof(Audio), typeof(GoodGoboAnimation), typeof(GoodGoboSounds), typeof(Friend));
		friend.audio.playOnAwake = false;
		friend.hintGobo = hint;
		friend.state = Friend.States.IDLE;
		friend.pausePlane = Prefab("PausePlane", typeof(MeshRenderer));
		GameObject bubble = Scenes.Make("HintBubble", null, typeof(MeshRenderer), typeof(ScaleTween));
		// The bubble is hidden before it becomes the prefab, so the clone starts hidden.
		bubble.renderer.enabled = false;
		friend.hintPrefab = Engine.MakePrefab(bubble);
		friend.hintBoxSound = new AudioClip("hintBox", 0.5f);
		Of<GoodGoboSounds>(friend).goboYell = new AudioClip[] { new AudioClip("goodYell", 1) };
		return friend;
	}

	[Fact]
	public void AHintGoboExplainsWhileMaxIsNearThrowsOnTheSpawnersCueAndHidesTheHintWhenMaxLeavesOrDies()
	{
		GameHandler gh = InLevel.Start();
		Friend friend = GoodGobo(new Vector3(100, 5, 0), true);
		// A hint gobo makes its collider a trigger on the Triggers layer and clones the hint
		// bubble, still hidden.
		Run(0.1f);
		Assert.True(friend.collider.isTrigger); // its hint zone
		Assert.Equal(LayerMask.NameToLayer("Triggers"), friend.gameObject.layer);
		Renderer bubble = GameObject.Find("HintBubble(Clone)").renderer;
		Assert.False(bubble.enabled);

		// Half a second after Max enters, it is explaining on frames 10 to 23, the bubble shows,
		// and the hint sound and yell have played.
		friend.SendMessage("OnTriggerEnter", gh.max.collider);
		Run(0.5f);
		Assert.Equal(Friend.States.EXPLAINING, friend.state);
		Assert.True(bubble.enabled);
		Assert.InRange(Of<GoodGoboAnimation>(friend).curFrame, 10, 23);
		Assert.True(Played(friend.hintBoxSound));
		Assert.True(Played(Of<GoodGoboSounds>(friend).goboYell[0]));
		// Leaving drops it to HAND_UP and hides the bubble at once, without a step.
		friend.SendMessage("OnTriggerExit", gh.max.collider);
		Assert.Equal(Friend.States.HAND_UP, friend.state);
		Assert.False(bubble.enabled);

		ObjectSpawner spawner = Make<ObjectSpawner>("BallDrop", new Vector3(100, 50, 0), typeof(ObjectSpawner));
		spawner.spawnObject = Prefab("Ball", typeof(Rigidbody));
		spawner.autoSpawn = true;
		spawner.spawnInterval = 10;
		// With interval 10 and offset 5, the throw cue comes at count 5, well inside 0.2 s.
		spawner.offsetMessage = 5;
		spawner.spawnListener = friend.gameObject;
		Run(0.2f);
		Assert.Equal(Friend.States.THROWING, friend.state);
		Run(2); // the throw holds a second on its wind-up frame
		Assert.Equal(Friend.States.IDLE, friend.state);

		friend.SendMessage("OnTriggerEnter", gh.max.collider);
		// Max dying while inside the zone hides the hint at once.
		gh.max.SendMessage("OnDeath");
		Assert.False(friend.hintShowing);
		Assert.False(bubble.enabled);
		NoErrors();
	}

	[Fact]
	public void ABalloonBlowerSpawnsOneBalloonEachBlowAndBlowsAgainWithItsSound()
	{
		InLevel.Start();
		Friend friend = GoodGobo(new Vector3(100, 5, 0), false);
		GoodGoboAnimation anim = Of<GoodGoboAnimation>(friend);
		friend.state = Friend.States.BALLOON_BLOWING;
		// The balloon is spawned when the pane reaches frame 50.
		friend.spawnFrame = 50;
		friend.audio.clip = new AudioClip("blow", 1);
		// The blower spawns through the ObjectSpawner on the Nozzle child of balloonSpawner.
		friend.balloonSpawner = Scenes.Make("BalloonSpawner", null);
		ObjectSpawner nozzle = Of<ObjectSpawner>(Scenes.Make("Nozzle", friend.balloonSpawner.transform, typeof(ObjectSpawner)));
		nozzle.spawnObject = Prefab("Balloon", typeof(Rigidbody));
		nozzle.numberOfSpawns = 0;
		Run(1.5f); // a frame every 0.1 s from 41: past 50
		Assert.Equal(1, Count("Balloon(Clone)"));
		// Once the blow sound plays, the pane is back on the balloon cycle's first frame; 1.2 s
		// later comes the second balloon.
		RunUntil(() => Played(friend.audio.clip), 1.5f);
		Assert.Equal(anim.balloonCycle[0], anim.curFrame);
		Run(1.2f);
		Assert.Equal(2, Count("Balloon(Clone)"));
		NoErrors();
	}

	[Fact]
	public void AHangingGoboLooksUpWithASoundAfterAWaitAndBackDownAfterAnother()
	{
		InLevel.Start();
		HangingGoboAnimation gobo = Make<HangingGoboAnimation>("HangingGobo", new Vector3(100, 60, 0), typeof(MeshRenderer), typeof(AudioSource), typeof(HangingGoboAnimation));
		gobo.audio.playOnAwake = false;
		for (int i = 0; i < 4; i++)
			gobo.goboSounds[i] = new AudioClip("hang" + i, 3);
		Run(2.5f);
		Assert.False(gobo.audio.isPlaying); // the wait is 3 to 14 seconds
		RunUntil(() => gobo.audio.isPlaying, 15);
		Assert.Contains(gobo.audio.clip, gobo.goboSounds);
		Run(0.4f); // from frame 36 up to 40 of the 16 by 8 sheet, a frame each 0.05 s
		// Frame 40 is column 40 mod 16 = 8, so x is 8/16 = 0.5. Frame 36 is column 4, so x is
		// 0.25. Both frames are in the same row, so y stays 0.625.
		Assert.Equal(new Vector2(0.5f, 0.625f), gobo.renderer.material.mainTextureOffset);
		RunUntil(() => gobo.renderer.material.mainTextureOffset.x == 0.25f, 15); // down to frame 36
		Assert.Equal(new Vector2(0.25f, 0.625f), gobo.renderer.material.mainTextureOffset);
		NoErrors();
	}

	[Fact]
	public void AnIntelligentSpriteFacesMaxAllowingForItsOwnRotationButNotWhilePaused()
	{
		GameHandler gh = InLevel.Start();
		InteligentAnimationController eye = Make<InteligentAnimationController>("Eye", new Vector3(50, 5, 0), typeof(MeshRenderer), typeof(PaneAnimation), typeof(InteligentAnimationController));
		eye.run = eye.reactToTarget = true; // Max is on its left
		PaneAnimation pane = Of<PaneAnimation>(eye);
		Run(0.06f);
		// The target picked up is Max's object.
		Assert.Same(gh.max, eye.target);
		Assert.Same(eye.leftCycle, pane.animationCycle);
		// Turning the sprite 90 degrees about z puts Max, still to its left, above it in its own
		// frame, so the top cycle plays.
		eye.transform.rotation = Quaternion.AngleAxis(90, Vector3.forward);
		Run(0.06f);
		Assert.Same(eye.topCycle, pane.animationCycle);

		// While paused, turning it back leaves the top cycle in place; unpausing brings the left
		// cycle back.
		InLevel.Press("Pause");
		eye.transform.rotation = Quaternion.identity;
		Run(0.06f);
		Assert.Same(eye.topCycle, pane.animationCycle);
		InLevel.Press("Pause");
		Run(0.06f);
		Assert.Same(eye.leftCycle, pane.animationCycle);
		eye.transform.position = new Vector3(0, 60, 0); // Max is below
		Run(0.06f);
		Assert.Same(eye.bottomCycle, pane.animationCycle);
		NoErrors();
	}

	// A body that InteligentPhysicsController drives once Max is near.
	static InteligentPhysicsController Tweaked(GameObject go)
	{
		go.AddComponent(typeof(PhysicsTweaker));
		InteligentPhysicsController ipc = (InteligentPhysicsController)go.AddComponent(typeof(InteligentPhysicsController));
		// The target comes from GameHandler.instance, so the level must have started first.
		ipc.target = GameHandler.instance.max;
		return ipc;
	}

	[Fact]
	public void BodiesNearMaxAreToldHeIsCloseAndThingsHiddenFromHimDoNotCollideWithHim()
	{
		GameHandler gh = InLevel.Start();
		// The proximity trigger is a child of Max with a range of 40.
		Of<ProximityTrigger>(Scenes.Make("Proximity", gh.max.transform, typeof(ProximityTrigger))).triggerRange = 40;
		InteligentPhysicsController near = Tweaked(Body("Near", null, new Vector3(30, 5, 0)));
		// The crane has a rigidbody but no collider of its own; its Arm child carries the box,
		// placed at x -30.
		InteligentPhysicsController crane = Tweaked(Scenes.Make("Crane", null, typeof(Rigidbody)));
		Scenes.Make("Arm", crane.transform, typeof(BoxCollider)).transform.position = new Vector3(-30, 5, 0);
		InteligentPhysicsController far = Tweaked(Body("Far", null, new Vector3(100, 5, 0)));
		// The HideFromMax object ends up with its collider ignored against Max's.
		GameObject ghost = Scenes.Make("Ghost", null, typeof(BoxCollider), typeof(HideFromMax));
		Run(0.06f);
		Assert.True(near.run);
		Assert.True(crane.run); // through the arm, its collider
		Assert.False(far.run);
		Assert.True(Physics.Ignores(ghost.collider, gh.max.collider));
		NoErrors();
	}
}
