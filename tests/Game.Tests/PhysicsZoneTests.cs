/*
 * Builds one small scene per test from the base class's helpers (Zone for boxes, Body for bodies,
 * Scenes.Make for plain objects) and then advances the engine with Run or Engine.Step. Trigger and
 * collision callbacks are driven directly with SendMessage or Hit, so no real overlap is needed.
 * Each test then asserts on rigidbody values, component fields or whether objects still exist.
 * Tests that involve Max first call InLevel.Start and enter zones with InLevel.Touch. Every test
 * finishes by calling NoErrors after its assertions.
 */
using System;
using UnityEngine;
using Xunit;

/// <summary>Jobs 21 (physics zones and tweaks) and 22 (breakables and bridges).</summary>
public class PhysicsZoneTests : Host
{
	/// <summary>
	/// Casting null to a reference type succeeds, so a missing component gives null here rather
	/// than an exception, and the failure shows up later at the first field access.
	/// </summary>
	static T Get<T>(GameObject go) where T : Component
	{
		return (T)go.GetComponent(typeof(T));
	}

	// A pool whose top, the water's surface, is at y 0.
	static Water Pool(params Type[] more)
	{
		// A center at y -20 and a height of 40 span y -40 to 0, which puts the top face at 0.
		// Moving the box moves the surface by the same amount.
		GameObject go = Zone("Water", new Vector3(0, -20, 0), new Vector3(100, 40, 10), more);
		return (Water)go.AddComponent(typeof(Water));
	}

	// True when an object of the name is there after one of the next frames.
	static bool Appears(string name, int frames)
	{
		// Each pass steps before it looks, so an object that already exists still costs one frame
		// to be found, and a frames value of 0 returns false without stepping.
		for (int i = 0; i < frames; i++)
		{
			Engine.Step();
			if (GameObject.Find(name) != null)
				return true;
		}
		return false;
	}

	[Fact]
	public void MaxsZonesStartTheCurrentThatCarriesAFloaterTheLiftAndNoCrazyPhysicsAndBumpsResetWhenHeRespawns()
	{
		GameHandler gh = InLevel.Start();
		Water water = Pool();
		// The 3 set here is only read back after Max touches the Current zone, which links to this
		// water through targetWater; the check after Run expects 0 in between.
		water.direction = 3;
		Get<DynamicWater>(Zone("Current", new Vector3(150, 10, 0), new Vector3(10, 20, 10), typeof(DynamicWater))).targetWater = water.gameObject;
		GameObject crate = Body("Crate", null, new Vector3(10, -15, 0), typeof(FloatOnWater));
		// Mass 2 is the value the exit checks expect back. Inside the water the test expects four
		// times as much.
		crate.rigidbody.mass = 2;
		GameObject lift = Body("Lift", null, new Vector3(250, 0, 0), typeof(PhysicsTweaker));
		Get<PhysicsTweaker>(lift).constantLinearVelocity = new Vector2(0, 10);
		PhysicsTweakerTrigger button = Get<PhysicsTweakerTrigger>(Zone("LiftZone", new Vector3(230, 10, 0), new Vector3(10, 20, 10), typeof(PhysicsTweakerTrigger)));
		button.triggerObject = gh.max;
		button.runObjects = new GameObject[] { lift };
		Zone("NoCrazyPhysics", new Vector3(300, 10, 0), new Vector3(10, 20, 10), typeof(NoCrazyPhysicsTrigger));
		SpeedBump bump = Get<SpeedBump>(Scenes.Make("SpeedBump", null, typeof(SpeedBump)));
		bump.resetWhenMaxDies = true;
		// It starts as true so that the last check can show Max's death clearing it.
		bump.alreadyUsed = true;
		Run(0.1f);
		Assert.Equal(0, water.direction); // still until Max comes

		InLevel.Touch("Current");
		Assert.Equal(3, water.direction);
		water.SendMessage("OnTriggerEnter", crate.collider);
		water.SendMessage("OnTriggerStay", crate.collider);
		Assert.Equal(8, crate.rigidbody.mass);
		Assert.Equal(2, crate.rigidbody.drag);
		// With the in-water mass of 8, the expected force is 8 × 3 × 0.1 = 2.4 along x from the
		// current's direction and 8 × 280 = 2240 along y.
		Near(new Vector3(8 * 3 * 0.1f, 8 * 280, 0), crate.constantForce.force);
		water.SendMessage("OnTriggerExit", crate.collider);
		Assert.Equal(2, crate.rigidbody.mass);
		Assert.Equal(0, crate.rigidbody.drag);
		Near(Vector3.zero, crate.constantForce.force);

		Near(Vector3.zero, lift.rigidbody.velocity);
		InLevel.Touch("LiftZone");
		Run(0.1f);
		// Once the LiftZone trigger has started the lift's tweaker, the tweaker's
		// constantLinearVelocity of (0, 10) is what the body moves at.
		Near(new Vector3(0, 10, 0), lift.rigidbody.velocity);

		InLevel.Touch("NoCrazyPhysics");
		Assert.False(gh.maxScript.allowCrazyPhysics);
		// The exit is sent by hand, which shows that leaving the zone alone switches crazy physics
		// back on.
		GameObject.Find("NoCrazyPhysics").SendMessage("OnTriggerExit", gh.max.collider);
		Assert.True(gh.maxScript.allowCrazyPhysics);

		gh.max.SendMessage("OnDeath");
		// The death message is followed by six units of Run before the bump is checked.
		Run(6);
		Assert.False(bump.alreadyUsed);
		NoErrors();
	}

	[Fact]
	public void MaxOnTheBrokenBridgeDropsItThrowsHimUpAndFreezesTheGameAndAFallingPlankDropsTheBuffer()
	{
		GameHandler gh = InLevel.Start();
		// The holder script and the collapse effect share one object, so spawnParticles and
		// bottomBuffer both act on the bridge at x 110.
		GameObject bridge = Scenes.Make("Bridge", null, typeof(BreakingBridgeHolderScript), typeof(CollapsingBridgeEfx));
		bridge.transform.position = new Vector3(110, 0, 0);
		Get<BreakingBridgeHolderScript>(bridge).bottomBuffer = Scenes.Make("BottomBuffer", bridge.transform, typeof(BoxCollider));
		Get<CollapsingBridgeEfx>(bridge).particleSystem = Engine.MakePrefab(Scenes.Make("Dust", null, typeof(ParticleEmitter)));
		GameObject plank = Body("bridge2", null, new Vector3(100, 0, 0), typeof(TurnNonKinematic));
		plank.transform.parent = bridge.transform;
		plank.rigidbody.isKinematic = true;
		TurnNonKinematic turn = Get<TurnNonKinematic>(plank);
		// An empty informArr leaves the parent message as the only notification the plank sends.
		turn.sendMessageToParent = true;
		turn.informArr = new GameObject[0];
		GameObject broken = Body("bridge3", null, new Vector3(110, 0, 0), typeof(BrokenBridge));
		broken.rigidbody.isKinematic = true;
		broken.collider.isTrigger = true;
		GameObject board = Body("Board", null, new Vector3(110, 0, 0));
		board.transform.parent = broken.transform;
		GameObject next = Body("bridge4", null, new Vector3(120, 0, 0), typeof(HingeJoint));
		Run(0.1f);

		// This downward hit from Max is what releases the bridge. Afterwards the plank must be
		// non-kinematic and the holder's bottomBuffer must be gone.
		Hit(plank, gh.max.collider, new Vector3(0, -5, 0));
		bridge.SendMessage("spawnParticles");
		Run(0.6f);
		// The check compares with == rather than using Assert.Null, because UnityEngine.Object
		// overloads == so that a destroyed object equals null while the reference itself is not
		// null.
		Assert.True(Get<BreakingBridgeHolderScript>(bridge).bottomBuffer == null);
		Assert.False(plank.rigidbody.isKinematic);
		// The dust prefab's clone has to appear at the bridge's own position, (110, 0, 0).
		Assert.Equal(bridge.transform.position, GameObject.Find("Dust(Clone)").transform.position);

		// Entering the broken section throws Max up and back to (-10, 70), sends the child board
		// down at 100 and makes the board's collider frictionless.
		broken.SendMessage("OnTriggerEnter", gh.max.collider);
		Near(new Vector3(-10, 70, 0), gh.max.rigidbody.velocity);
		Near(new Vector3(0, -100, 0), board.rigidbody.velocity);
		Assert.Equal(0, board.collider.material.dynamicFriction);
		Run(0.6f);
		// By now both the broken section's collider and the next plank's hinge must be gone.
		Assert.True(broken.collider == null && next.hingeJoint == null);
		// Counting Run time in steps of 0.02, as the step counts in this file's comments do, the
		// two runs of 0.6 since the touch come to 30 steps, which is short of 35, so the game is
		// not frozen yet.
		Assert.False(gh.freezeMode);
		Run(0.2f); // 35 physics steps after the touch
		Assert.True(gh.freezeMode);
		// A time scale of 0 is what confirms the freeze.
		Assert.Equal(0, Time.timeScale);
		NoErrors();
	}

	[Fact]
	public void ATweakerHoldsItsFrozenAxisAndConstantMotionWhileRunningAndLeavesKinematicBodiesAlone()
	{
		GameObject body = Body("Platform", null, new Vector3(10, 20, 0), typeof(PhysicsTweaker));
		PhysicsTweaker pt = Get<PhysicsTweaker>(body);
		pt.freezeMotionX = true;
		pt.impulseLinearVelocity = new Vector2(3, 0);
		pt.constantLinearVelocity = new Vector2(0, 5);
		pt.constantLinearForce = new Vector2(0, 100);
		Run(0.02f);
		Assert.Equal(100, body.rigidbody.mass); // a frozen axis makes it heavy
		Assert.False(body.rigidbody.detectCollisions);
		Near(new Vector3(3, 0, 0), body.rigidbody.velocity); // only the impulse until it runs

		// The body is moved before run is set, so the next check shows the frozen x snapping back
		// to 10 while y keeps the new 30.
		body.transform.position = new Vector3(40, 30, 0);
		pt.run = true;
		Run(0.02f);
		Near(new Vector3(10, 30, 0), body.transform.position);
		// The y velocity is the constant 5 plus the force 100 divided by the mass 100 over one
		// fixed step, so 5 + 1 × fixedDeltaTime, which is 5.02 for a step of 0.02. The x velocity
		// is 0 because that axis is frozen.
		Near(new Vector3(0, 5 + 100 / 100f * Time.fixedDeltaTime, 0), body.rigidbody.velocity);

		// Once the body is kinematic, the tweaker must neither pull x back nor give it any
		// velocity.
		body.rigidbody.isKinematic = true;
		body.transform.position = new Vector3(40, 30, 0);
		body.rigidbody.velocity = Vector3.zero;
		Run(0.02f);
		Near(new Vector3(40, 30, 0), body.transform.position);
		Near(Vector3.zero, body.rigidbody.velocity);
		NoErrors();
	}

	[Fact]
	public void MotionLimitsStopATweakedBodyLeavingThemAlongItsForceOrBelowThemAtAll()
	{
		GameObject body = Body("Elevator", null, Vector3.zero, typeof(PhysicsTweaker));
		PhysicsTweaker pt = Get<PhysicsTweaker>(body);
		pt.run = pt.useMotionLimits = true;
		// The Rect spans x and y from -50 to 50.
		pt.motionLimits = new Rect(-50, -50, 100, 100);
		pt.constantLinearForce = new Vector2(0, 100);
		Run(0.04f);
		Assert.Equal(new Vector2(0, 100), pt.constantLinearForce);
		// At y 60 the body is above the top edge while its force points up (+y), so the force is
		// cleared and the velocity zeroed.
		body.transform.position = new Vector3(0, 60, 0);
		Run(0.02f);
		Assert.Equal(Vector2.zero, pt.constantLinearForce);
		Near(Vector3.zero, body.rigidbody.velocity);

		pt.constantLinearForce = new Vector2(100, 0);
		body.transform.position = new Vector3(60, 0, 0);
		Run(0.02f);
		Assert.Equal(Vector2.zero, pt.constantLinearForce);

		pt.constantLinearForce = new Vector2(100, 0);
		// Below the bottom edge the force is cleared even though it points along x and not down.
		body.transform.position = new Vector3(0, -60, 0);
		Run(0.02f);
		Assert.Equal(Vector2.zero, pt.constantLinearForce);
		NoErrors();
	}

	[Fact]
	public void ATweakerTriggerStartsItsTweakersForItsObjectOrAnyoneAndStopsThemOnExitOnlyWhenToggling()
	{
		PhysicsTweaker pt = Get<PhysicsTweaker>(Body("Platform", null, Vector3.zero, typeof(PhysicsTweaker)));
		GameObject zone = Zone("Zone", Vector3.zero, new Vector3(1, 1, 1), typeof(PhysicsTweakerTrigger));
		// The trigger is set to false here so that the check after Run shows the tweaker trigger
		// making its own collider a trigger.
		zone.collider.isTrigger = false;
		PhysicsTweakerTrigger trigger = Get<PhysicsTweakerTrigger>(zone);
		trigger.runObjects = new GameObject[] { pt.gameObject };
		GameObject ball = Body("Ball", null, Vector3.zero), rock = Body("Rock", null, Vector3.zero);
		Run(0.02f);
		Assert.True(zone.collider.isTrigger);
		// With no triggerObject, any collider starts the runObjects. Without toggle, an exit
		// leaves them running.
		zone.SendMessage("OnTriggerEnter", rock.collider);
		Assert.True(pt.run);
		zone.SendMessage("OnTriggerExit", rock.collider);
		Assert.True(pt.run);

		// With toggle set and ball as the triggerObject, the rock's enters and exits are ignored
		// and only the ball stops and restarts the tweaker.
		trigger.toggle = true;
		trigger.triggerObject = ball;
		zone.SendMessage("OnTriggerExit", rock.collider);
		Assert.True(pt.run);
		zone.SendMessage("OnTriggerExit", ball.collider);
		Assert.False(pt.run);
		zone.SendMessage("OnTriggerEnter", rock.collider);
		Assert.False(pt.run);
		zone.SendMessage("OnTriggerEnter", ball.collider);
		Assert.True(pt.run);
		NoErrors();
	}

	[Fact]
	public void AChangeTriggerCopiesItsSettingsButNotTheImpulsesOntoTheTweakersWhenItsObjectEnters()
	{
		GameObject body = Body("Platform", null, new Vector3(5, 5, 0), typeof(PhysicsTweaker));
		body.rigidbody.isKinematic = true;
		PhysicsTweaker pt = Get<PhysicsTweaker>(body);
		GameObject zone = Zone("Zone", Vector3.zero, new Vector3(1, 1, 1), typeof(ChangePhysicsTweakerTrigger));
		ChangePhysicsTweakerTrigger change = Get<ChangePhysicsTweakerTrigger>(zone);
		GameObject ball = Body("Ball", null, Vector3.zero), rock = Body("Rock", null, Vector3.zero);
		change.triggerObject = ball;
		change.runObjects = new GameObject[] { body };
		// The trigger turns on run, a frozen y axis, copying of the current position into origPos,
		// kinematic handling and stop-on-exit, all in one assignment.
		change.run = change.freezeMotionY = change.changeOrigPos = change.affectKinematicState = change.toggle = true;
		change.constantLinearVelocity = new Vector2(4, 0);
		change.impulseLinearVelocity = new Vector2(9, 9);
		Run(0.02f);
		zone.SendMessage("OnTriggerEnter", rock.collider);
		Assert.False(pt.run);

		// The body is moved before entry so the copy into origPos can be seen. It is (20, 30) and
		// not the body's starting (5, 5).
		body.transform.position = new Vector3(20, 30, 0);
		zone.SendMessage("OnTriggerEnter", ball.collider);
		// The tweaker's field is spelled dectectCollisions. With affectKinematicState set, the
		// body that started kinematic must be dynamic afterwards.
		Assert.True(pt.run && pt.freezeMotionY && pt.dectectCollisions);
		Assert.False(body.rigidbody.isKinematic);
		Assert.Equal(new Vector3(20, 30, 0), pt.origPos);
		// The trigger's impulse of (9, 9) is not copied, so the tweaker's impulse stays zero.
		Assert.Equal(Vector2.zero, pt.impulseLinearVelocity);
		body.transform.position = new Vector3(20, 40, 0);
		Run(0.02f);
		// Moving the body to y 40 is undone because y is frozen at the copied y of 30, and the
		// copied constant velocity of (4, 0) drives it.
		Near(new Vector3(20, 30, 0), body.transform.position);
		Near(new Vector3(4, 0, 0), body.rigidbody.velocity);
		zone.SendMessage("OnTriggerExit", ball.collider);
		Assert.False(pt.run);
		NoErrors();
	}

	[Fact]
	public void NearMaxABodyRunsItsForcePhasesTowardsHimForItsDurationThenRestsBeforeRunningAgain()
	{
		ProximityTrigger max = Get<ProximityTrigger>(Scenes.Make("Max", null, typeof(ProximityTrigger)));
		max.transform.position = new Vector3(100, 0, 0);
		// No PhysicsTweaker type is passed here, yet one is fetched from the body on the next
		// lines, and the asserts read the controller's output from it.
		GameObject body = Body("Gobot", null, Vector3.zero, typeof(ConstantForce), typeof(InteligentPhysicsController));
		InteligentPhysicsController ipc = Get<InteligentPhysicsController>(body);
		PhysicsTweaker pt = Get<PhysicsTweaker>(body);
		ipc.target = max.gameObject;
		ipc.reactToTarget = ipc.approachTargetOnX = ipc.spinTowardsTarget = true;
		ipc.duration = 20;
		ipc.totalSteps = 2;
		ipc.curStep = 1;
		ipc.duration1 = ipc.duration2 = 3;
		ipc.constantLinear1ForceX = 10;
		ipc.constantToque1 = 1;
		ipc.constantLinear2ForceX = 4;
		Run(0.06f);
		Assert.True(ipc.run);
		// The body at x 0 sits left of Max at x 100, so the push towards him is +10. With
		// spinTowardsTarget on, the torque of 1 is expected as -1.
		Assert.Equal(10, pt.constantLinearForce.x);
		Assert.Equal(-1, pt.constantTorque);
		// Phase one lasts 3 + 1 = 4 frames, and the two runs of 0.06 cover 6 steps of 0.02, so
		// phase two's force of 4 is active.
		Run(0.06f); // the first phase lasts duration1 + 1 frames
		Assert.Equal(4, pt.constantLinearForce.x);
		body.transform.position = new Vector3(200, 0, 0);
		Run(0.02f);
		Assert.Equal(-4, pt.constantLinearForce.x); // right of Max, towards him is to the left

		// By this point 22 steps have passed since the start, which exceeds the duration of 20, so
		// the controller stops and zeroes the force and the torque.
		Run(0.3f);
		Assert.False(ipc.run);
		Assert.Equal(Vector2.zero, pt.constantLinearForce);
		Assert.Equal(0, pt.constantTorque);
		Run(0.2f);
		Assert.False(ipc.run); // Max is still near, but the counter drains first
		Run(0.3f);
		Assert.True(ipc.run);
		NoErrors();
	}

	[Fact]
	public void ABodyBelowItsTargetIsPushedUpToApproachIt()
	{
		GameObject target = Scenes.Make("Target", null);
		// The target is 50 above the body, so approaching it on y means a positive y force equal
		// to constantLinear1ForceY.
		target.transform.position = new Vector3(0, 50, 0);
		InteligentPhysicsController ipc = Get<InteligentPhysicsController>(Body("Gobot", null, Vector3.zero, typeof(InteligentPhysicsController)));
		ipc.target = target;
		ipc.run = ipc.reactToTarget = ipc.approachTargetOnY = true;
		ipc.curStep = 1;
		ipc.constantLinear1ForceY = 6;
		Run(0.04f);
		Assert.Equal(6, Get<PhysicsTweaker>(ipc.gameObject).constantLinearForce.y);
		NoErrors();
	}

	[Fact]
	public void ASequencerSwingsItsBodyBackAndForthEasingInAndOutAndLocksWhatItDoesNotMove()
	{
		GameObject body = Body("Swing", null, Vector3.zero, typeof(PhysicsSequencer));
		PhysicsSequencer seq = Get<PhysicsSequencer>(body);
		PhysicsTweaker pt = Get<PhysicsTweaker>(body);
		// Only constantLinearVelocity.x is set, so freezeUnused freezes y and rotation and leaves
		// x free.
		seq.run = seq.pingPong = seq.useVelocityEasing = seq.freezeUnused = true;
		seq.duration = 8;
		seq.constantLinearVelocity = new Vector2(12, 0);
		Run(0.02f);
		Assert.True(pt.freezeMotionY && !pt.freezeMotionX && body.rigidbody.freezeRotation);
		// Easing brings the target of 12 in over time: 10 after one step and 11 after two. After 9
		// steps in all, ping-pong with a duration of 8 has reversed the sign to -10.
		Assert.Equal(10, pt.constantLinearVelocity.x);
		Run(0.02f);
		Assert.Equal(11, pt.constantLinearVelocity.x);
		Run(0.14f);
		Assert.Equal(-10, pt.constantLinearVelocity.x);
		NoErrors();
	}

	[Fact]
	public void WaterSplashesByEntrySpeedWeighsDownWhatFallsInAndPutsItBackOnExitOrWhenSwitchedOff()
	{
		Water water = Pool();
		water.particleSplash = Engine.MakePrefab(Scenes.Make("Splash", null, typeof(ParticleEmitter)));
		GameObject crate = Body("Crate", null, new Vector3(10, -5, 0), typeof(FloatOnWater));
		// The entry speed of 25 downwards is what picks the splash. The test expects an emission
		// of 10 and an upward local velocity of 20 for it.
		crate.rigidbody.velocity = new Vector3(0, -25, 0);
		GameObject stone = Body("Stone", null, new Vector3(20, -5, 0));
		GameObject post = Body("Post", null, new Vector3(30, -5, 0));
		post.rigidbody.isKinematic = true;
		Run(0.02f);
		water.SendMessage("OnTriggerEnter", crate.collider);
		ParticleEmitter splash = GameObject.Find("Splash(Clone)").particleEmitter;
		Assert.True(splash.minEmission == 10 && splash.maxEmission == 10);
		Near(new Vector3(0, 20, 0), splash.localVelocity);
		Near(new Vector3(10, -15, 0), splash.transform.position);
		Assert.True(crate.rigidbody.mass == 4 && crate.rigidbody.drag == 2 && crate.rigidbody.angularDrag == 0.5f);
		water.SendMessage("OnTriggerEnter", stone.collider);
		water.SendMessage("OnTriggerEnter", post.collider);
		// A body without FloatOnWater gets drag 5 only, and the kinematic post is left at drag 0.
		Assert.Equal(5, stone.rigidbody.drag);
		Assert.Equal(0, post.rigidbody.drag);

		water.SendMessage("OnTriggerExit", crate.collider);
		Assert.True(crate.rigidbody.mass == 1 && crate.rigidbody.drag == 0 && crate.rigidbody.angularDrag == 0.05f);
		water.SendMessage("OnTriggerEnter", crate.collider);
		water.SendMessage("OnTriggerEnter", crate.collider);
		Assert.Equal(4, crate.rigidbody.mass); // not stacked
		water.SendMessage("OnTriggerStay", crate.collider);
		// Switching the water off restores the floater and clears its force without any exit
		// message.
		water.gameObject.active = false;
		Assert.True(crate.rigidbody.mass == 1 && crate.rigidbody.drag == 0);
		Near(Vector3.zero, crate.constantForce.force);
		NoErrors();
	}

	[Fact]
	public void UnderwaterAFloaterDriftsWithTheCurrentAndDeeperDownIsLiftedUnlessAlreadyRising()
	{
		Water water = Pool();
		water.transform.position = new Vector3(0, 80, 0); // the surface is the top of the box: y 100
		water.direction = 2;
		GameObject crate = Body("Crate", null, new Vector3(0, 99, 0), typeof(FloatOnWater));
		Run(0.02f);
		water.SendMessage("OnTriggerEnter", crate.collider);
		water.SendMessage("OnTriggerStay", crate.collider);
		// At y 99 the crate is 1 below the surface at 100 and gets only the current's push, 4 × 2
		// × 0.1 = 0.8 along x, with no lift.
		Near(new Vector3(4 * 2 * 0.1f, 0, 0), crate.constantForce.force);
		crate.transform.position = new Vector3(0, 90, 0);
		water.SendMessage("OnTriggerStay", crate.collider);
		// At 10 below the surface, a lift of 4 × 280 = 1120 is added along y.
		Near(new Vector3(4 * 2 * 0.1f, 4 * 280, 0), crate.constantForce.force);
		crate.constantForce.force = Vector3.zero;
		// The force is zeroed first so the next check shows that nothing at all, not even the
		// current, is applied while the body already rises at 5.
		crate.rigidbody.velocity = new Vector3(0, 5, 0);
		water.SendMessage("OnTriggerStay", crate.collider);
		Near(Vector3.zero, crate.constantForce.force);
		NoErrors();
	}

	[Fact]
	public void TheWavesScrollAtTheirSpeedsAndStandStillWhileTheGameIsPaused()
	{
		Water water = Pool(typeof(MeshRenderer));
		water.theRenderer = water.renderer;
		water.renderer.sharedMaterials = new Material[] { new Material("front"), new Material("back"), new Material("third") };
		water.wavespeed_front = 1;
		water.wavespeed_back = -0.5f;
		water.wavespeed_third = 2;
		Run(0.5f);
		Material[] m = water.renderer.materials;
		// After 0.5 time units each offset is its speed times 0.5: 1 → 0.5, -0.5 → -0.25 and 2 →
		// 1. The checks use 3 decimal places.
		Assert.Equal(0.5f, m[0].mainTextureOffset.x, 3);
		Assert.Equal(-0.25f, m[1].mainTextureOffset.x, 3);
		Assert.Equal(1, m[2].mainTextureOffset.x, 3);
		// m keeps the same material objects, so with timeScale 0 the first offset must still be
		// 0.5 after another run.
		Time.timeScale = 0;
		Run(0.5f);
		Assert.Equal(0.5f, m[0].mainTextureOffset.x, 3);
		NoErrors();
	}

	[Fact]
	public void LaunchPadsShootBodiesUpAndSpeedPadsPushAlongTheirRightAxis()
	{
		GameObject geyser = Zone("Geyser", Vector3.zero, new Vector3(1, 1, 1), typeof(ShootupTrigger));
		GameObject ball = Body("Ball", null, Vector3.zero), post = Body("Post", null, Vector3.zero), crate = Body("Crate", null, Vector3.zero);
		GameObject rocket = Body("Rocket", null, Vector3.zero, typeof(Shootup));
		GameObject pad = Zone("SpeedPad", Vector3.zero, new Vector3(1, 1, 1), typeof(Speedup));
		pad.transform.rotation = Quaternion.AngleAxis(90, Vector3.forward);
		Get<Speedup>(pad).power = 100;
		post.rigidbody.isKinematic = true;
		crate.rigidbody.mass = 2;
		Run(0.02f);
		Near(new Vector3(0, 100, 0), rocket.rigidbody.velocity);

		ball.rigidbody.velocity = new Vector3(3, -20, 5);
		geyser.SendMessage("OnTriggerEnter", ball.collider);
		// The entry keeps the ball's x of 3, sets y to 500 and zeroes z.
		Near(new Vector3(3, 500, 0), ball.rigidbody.velocity);
		ball.rigidbody.velocity = new Vector3(3, 200, 0);
		// Staying inside holds the upward speed at 500 even though the ball is already rising at
		// 200.
		geyser.SendMessage("OnTriggerStay", ball.collider);
		Near(new Vector3(3, 500, 0), ball.rigidbody.velocity);
		geyser.SendMessage("OnTriggerEnter", post.collider);
		Near(Vector3.zero, post.rigidbody.velocity);

		pad.SendMessage("OnTriggerStay", crate.collider);
		// Rotating the pad 90° about z turns its right axis to +y. A power of 100 on mass 2 over
		// one step gives a y velocity of 50 × fixedDeltaTime.
		Near(new Vector3(0, 100 / 2f * Time.fixedDeltaTime, 0), crate.rigidbody.velocity);
		NoErrors();
	}

	[Fact]
	public void InAWindZoneGustsBlowAcrossTheViewUntilMaxLeaves()
	{
		GameHandler gh = InLevel.Start();
		GameObject wind = Zone("Wind", new Vector3(100, 10, 0), new Vector3(20, 40, 10), typeof(WindEffect));
		Get<WindEffect>(wind).particle = Engine.MakePrefab(Scenes.Make("Gust", null, typeof(WindEffectParticle)));
		Assert.False(Appears("Gust(Clone)", 60));
		InLevel.Touch("Wind");
		// The first gust appears on exactly the 50th frame after Max enters.
		Assert.False(Appears("Gust(Clone)", 49));
		Assert.True(Appears("Gust(Clone)", 1));
		GameObject gust = GameObject.Find("Gust(Clone)");
		Vector3 center = gh.activityArea.bounds.center;
		// The gust spawns within 1 unit of the activity area's center on both x and y.
		Assert.True(Mathf.Abs(gust.transform.position.x - center.x) < 1 && Mathf.Abs(gust.transform.position.y - center.y) < 1);
		Run(0.06f);
		Assert.True(gust.transform.position.x < center.x - 2);
		Run(0.1f);
		// Over those 8 steps the gust drifts more than 2 to the left and is then gone, and later
		// gusts keep coming while Max stays.
		Assert.True(gust == null);
		Assert.True(Appears("Gust(Clone)", 200));

		wind.SendMessage("OnTriggerExit", gh.max.collider);
		Run(0.2f);
		Assert.False(Appears("Gust(Clone)", 250));
		NoErrors();
	}

	[Fact]
	public void APlankIsSolidOnlyWithinTenDegreesOfLevelEitherWayUp()
	{
		GameObject plank = Scenes.Make("Plank", null, typeof(BoxCollider), typeof(OnlyActiveWhenHorizontal));
		// These angles lie within 10° of 0 or of 180, including the wrapped 351 and 189, so the
		// plank stays solid.
		foreach (float angle in new float[] { 0, 9, 351, 180, 171, 189 })
		{
			plank.transform.rotation = Quaternion.AngleAxis(angle, Vector3.forward);
			Engine.Step();
			Assert.False(plank.collider.isTrigger);
		}
		// Angles just outside that band, such as 11, 169, 191 and 349, turn the collider into a
		// trigger.
		foreach (float angle in new float[] { 11, 90, 169, 191, 270, 349 })
		{
			plank.transform.rotation = Quaternion.AngleAxis(angle, Vector3.forward);
			Engine.Step();
			Assert.True(plank.collider.isTrigger);
		}
		NoErrors();
	}

	[Fact]
	public void ABreakableBreaksAfterItsDelayWhenItsTriggerHitsOrTouchesItAndTakesItsListAlong()
	{
		Scenes.Make("Tools", null, typeof(Tools));
		GameObject boulder = Body("Boulder", null, Vector3.zero), ball = Body("Ball", null, Vector3.zero);
		GameObject wall = Body("Wall", null, new Vector3(20, 5, 0), typeof(Breakable)), gate = Body("Gate", null, Vector3.zero, typeof(Breakable));
		Breakable breakable = Get<Breakable>(wall);
		breakable.destroyTrigger = boulder;
		breakable.delayFromImpact = 0.5f;
		breakable.explosion = Engine.MakePrefab(Scenes.Make("Explosion", null));
		breakable.destroyList = new GameObject[] { Scenes.Make("Rubble", null) };
		Get<Breakable>(gate).destroyTrigger = boulder;
		Get<Breakable>(gate).destroyList = new GameObject[0];
		Run(0.02f);
		// The ball is not the destroyTrigger of either object, so neither the hit nor the entry
		// breaks anything, even after a full run of 1.
		Hit(wall, ball.collider, new Vector3(0, -30, 0));
		gate.SendMessage("OnTriggerEnter", ball.collider);
		Run(1);
		Assert.False(wall == null || gate == null);

		Hit(wall, boulder.collider, new Vector3(0, -30, 0));
		gate.SendMessage("OnTriggerEnter", boulder.collider);
		// The gate goes within 0.4 while the wall waits out its delay of 0.5, so the wall is gone
		// only by 0.6, together with its Rubble, and its explosion clone sits at (20, 5, 0).
		Run(0.4f);
		Assert.True(gate == null);
		Assert.False(wall == null);
		Run(0.2f);
		Assert.True(wall == null && GameObject.Find("Rubble") == null);
		Near(new Vector3(20, 5, 0), GameObject.Find("Explosion(Clone)").transform.position);
		NoErrors();
	}

	[Fact]
	public void HardHitsBreakAVaseAfterItsDeathTimeAndSetOffABoomCrateThatKillsWhatMayExplodeAround()
	{
		Scenes.Make("Tools", null, typeof(Tools));
		GameObject rock = Body("Rock", null, Vector3.zero);
		GameObject vase = Body("Vase", null, Vector3.zero, typeof(BreakOnHardCollision));
		BreakOnHardCollision breaks = Get<BreakOnHardCollision>(vase);
		breaks.force = 50; // the impulse of two bodies of mass 1 is half their relative speed
		breaks.deathTime = 0.2f;
		breaks.spawnParticles = Engine.MakePrefab(Scenes.Make("Shards", null));
		GameObject crate = Body("BoomCrate", null, new Vector3(100, 0, 0), typeof(MeshRenderer), typeof(BoomCrateScript));
		BoomCrateScript boom = Get<BoomCrateScript>(crate);
		boom.renderer = crate.renderer;
		boom.minForceForBoom = 25;
		boom.boomTime = 5;
		boom.boomColor = Color.red;
		GameObject barrel = Body("Barrel", null, new Vector3(150, 0, 0), typeof(ObjectAttributes), typeof(DeathScript));
		GameObject safe = Body("Safe", null, new Vector3(160, 0, 0), typeof(ObjectAttributes), typeof(DeathScript));
		GameObject far = Body("FarBarrel", null, new Vector3(500, 0, 0), typeof(ObjectAttributes), typeof(DeathScript));
		Get<ObjectAttributes>(barrel).explodeable = Get<ObjectAttributes>(far).explodeable = true;
		Run(0.02f);
		// A relative speed of 80 gives an impulse of 40, which is below the vase's force of 50.
		// The crate's hit of 4 also leaves it alone.
		Hit(vase, rock.collider, new Vector3(0, -80, 0));
		Hit(crate, rock.collider, new Vector3(0, -4, 0));
		Run(0.5f);
		Assert.False(vase == null || crate == null);

		// A speed of 120 gives an impulse of 60 and breaks the vase after its deathTime of 0.2,
		// while the crate's hit of 5 sets it off.
		Hit(vase, rock.collider, new Vector3(0, -120, 0));
		Hit(crate, rock.collider, new Vector3(0, -5, 0));
		Run(0.08f);
		// The green channel dropping below 1 shows the crate being tinted towards its red
		// boomColor before it goes.
		Assert.True(crate.renderer.material.color.g < 1);
		Assert.False(vase == null || crate == null || barrel == null);
		Run(0.2f);
		// After 0.28 in all, the vase, the crate and the explodeable barrel 50 away are gone. The
		// Safe beside it is not marked explodeable and survives, and the barrel at 500 is too far
		// away.
		Assert.True(vase == null && crate == null && barrel == null);
		Assert.NotNull(GameObject.Find("Shards(Clone)"));
		Assert.False(safe == null || far == null);
		NoErrors();
	}

	[Fact]
	public void ContactRemovesWhatIsNamedAndADestroyTriggerClearsItsListOnlyForMaxButGoesWithAnyTouch()
	{
		GameHandler gh = InLevel.Start();
		// Only an object named Log is removed by this zone, so the rock passes the grinder
		// untouched.
		Get<DestroyOnContact>(Zone("Grinder", Vector3.zero, new Vector3(1, 1, 1), typeof(DestroyOnContact))).destroySpecific = "Log";
		GameObject log = Body("Log", null, Vector3.zero), rock = Body("Rock", null, Vector3.zero);
		DestroyTrigger collapse = Get<DestroyTrigger>(Zone("Collapse", Vector3.zero, new Vector3(1, 1, 1), typeof(DestroyTrigger)));
		collapse.destroyList = new UnityEngine.Object[] { Scenes.Make("Wall", null), Scenes.Make("Roof", null) };
		DestroyTrigger spent = Get<DestroyTrigger>(Zone("Spent", Vector3.zero, new Vector3(1, 1, 1), typeof(DestroyTrigger)));
		spent.destroyList = new UnityEngine.Object[] { Scenes.Make("Door", null) };
		Run(0.02f);
		GameObject.Find("Grinder").SendMessage("OnTriggerEnter", rock.collider);
		GameObject.Find("Grinder").SendMessage("OnTriggerEnter", log.collider);
		// A rock touching Spent removes the trigger itself but leaves its Door, because the list
		// is only cleared for Max.
		spent.SendMessage("OnTriggerEnter", rock.collider);
		InLevel.Touch("Collapse");
		Run(0.02f);
		Assert.True(log == null && spent == null && collapse == null);
		Assert.False(rock == null || GameObject.Find("Door") == null);
		Assert.True(GameObject.Find("Wall") == null && GameObject.Find("Roof") == null);
		NoErrors();
	}

	[Fact]
	public void TimedThingsGoAfterTheirFramesOrPhysicsStepsAndARemoverWhenItLeavesItsBounds()
	{
		GameObject dust = Scenes.Make("Dust", null, typeof(FakeGravity));
		GameObject trail = Scenes.Make("Trail", null, typeof(TimedDestruction));
		Get<TimedDestruction>(trail).lifeTime = 10;
		GameObject ball = Scenes.Make("Ball", null, typeof(SelfRemover));
		Get<SelfRemover>(ball).bounds = new Rect(-50, -50, 100, 100);
		ball.transform.position = new Vector3(50, -50, 0); // on the edge is inside
		// 0.22 is 11 steps, which is not yet more than lifeTime + 1.
		Run(0.22f);
		Assert.False(trail == null || ball == null);
		Run(0.02f);
		Assert.True(trail == null); // after lifeTime + 1 steps
		// At x 50.1 the ball is just past the right edge of 50.
		ball.transform.position = new Vector3(50.1f, 0, 0);
		Run(0.5f);
		Assert.True(ball == null);
		Assert.False(dust == null);
		Run(0.24f);
		Assert.False(dust == null);
		// The runs before this one add up to 0.98, which is 49 steps, so the dust was still there
		// at the last check.
		Run(0.02f);
		Assert.True(dust == null); // after 50 frames
		NoErrors();
	}

	[Fact]
	public void FakeGravityMovesItsObjectAtItsSlowingStartSpeedAndPullsItDown()
	{
		FakeGravity dust = Add<FakeGravity>("Dust", null);
		dust.startSpeed = new Vector3(1, 0, 0);
		dust.gravity = -0.5f;
		Engine.Step();
		// One step moves the object by 0.95 along x from a start speed of 1 and by the gravity of
		// -0.5 along y.
		Near(new Vector3(0.95f, -0.5f, 0), dust.transform.position);
		NoErrors();
	}
}
