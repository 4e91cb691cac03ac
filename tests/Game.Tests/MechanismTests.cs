/*
 * Builds level gimmicks in code and checks how they move and what messages they send as time
 * advances. Buttons, doors, lasers, lifts, movers, belts, triggers, bridges, scales and trails are
 * covered. Helpers make box colliders, spring-plate buttons and lasers, and they stand in for the
 * physics. Weigh moves a button's plate, Touch builds a Collision, and the tests send OnTrigger
 * and OnCollision messages themselves. Each test either starts the level or builds on an empty
 * scene, sets public fields, and runs time with Run, Engine.Step or Engine.Run. Receiver objects
 * log the button messages they get, in order, for the string checks.
 */
using System;
using UnityEngine;
using Xunit;

/// <summary>Jobs 19 and 20: buttons, doors and lasers; movers and platforms. The gimmicks are
/// built into the first level (or an empty scene where they need nothing of it) as its sections
/// hold them; the physics' part (a stroke weighing a button's plate down, Max touching) is given
/// as the engine gives it.</summary>
public class MechanismTests : Host
{
	/// <summary>Records the button messages its object gets: D(own), U(p), A(ctivate), 2 (OnActivate2).</summary>
	public class Receiver : MonoBehaviour
	{
		/// <summary>
		/// Appended to in the order the messages arrive, so "DU" means down then up.
		/// </summary>
		public string got = "";

		void OnBtnDown() { got += "D"; }
		void OnBtnUp() { got += "U"; }
		void OnActivate() { got += "A"; }
		void OnActivate2() { got += "2"; }
	}

	static Receiver Target()
	{
		// Each call adds a new Receiver object named Target with no parent.
		return Add<Receiver>("Target", null);
	}

	// A box collider with the given scripts at the local position under parent.
	static GameObject Box(string name, Transform parent, Vector3 position, params Type[] scripts)
	{
		// The collider comes from Scenes.Make; the scripts are added afterward, so they see it
		// once they are attached.
		GameObject go = Scenes.Make(name, parent, typeof(BoxCollider));
		go.transform.localPosition = position;
		foreach (Type t in scripts)
			go.AddComponent(t);
		return go;
	}

	// A button of the given script whose plate (a body on a spring) counts as pressed 1 unit down.
	static Component Button(Type script, Vector3 position)
	{
		// The fields are set by reflection so one helper serves every button type. Each type must
		// have public fields with exactly these names, or GetField returns null and SetValue
		// throws.
		Component button = Box("Button", null, position, script).GetComponent(script);
		Transform plate = Box("Plate", button.transform, Vector3.zero, typeof(Rigidbody)).transform;
		script.GetField("targetButton").SetValue(button, plate);
		// The button counts as pressed once the plate sits 1 unit below its rest position, so
		// Weigh's drop of 2 passes that line and a plate at 0 does not.
		script.GetField("activePOS").SetValue(button, -1f);
		script.GetField("activateSound").SetValue(button, new AudioClip("click", 0.2f));
		return button;
	}

	static VerticalButtonScript Button(GameObject target)
	{
		// All buttons made this way sit at x -60, the multi and otmb buttons in the second test
		// being placed with the other overload.
		VerticalButtonScript button = (VerticalButtonScript)Button(typeof(VerticalButtonScript), new Vector3(-60, 0, 0));
		button.activationTarget = target;
		return button;
	}

	// The weight on the plate pushes it down, or lets it spring back up.
	static void Weigh(Component button, bool down)
	{
		// Sets the plate directly, in place of a body weighing it down against its spring.
		button.transform.Find("Plate").localPosition = new Vector3(0, down ? -2 : 0, 0);
	}

	// A laser shooting along its local x.
	static OnOffLaser Laser(Vector3 position, float range)
	{
		OnOffLaser laser = Add<OnOffLaser>("Laser", null);
		laser.transform.position = position;
		laser.laserRange = range;
		// The beam, target and sparks are empty children; the checks read the beam's x scale and
		// whether its objects are active.
		laser.laserGraphic = Scenes.Make("Beam", laser.transform).transform;
		laser.laserTarget = Scenes.Make("LaserTarget", laser.transform).transform;
		laser.laserSparks = Scenes.Make("Sparks", laser.transform).transform;
		return laser;
	}

	static Collision Touch(Component thisOne, GameObject other)
	{
		// Builds the collision message the engine would send when the two colliders meet.
		return new Collision(thisOne.collider, other.collider, Vector3.zero);
	}

	[Fact]
	public void TheDoorAStrokeOnTheButtonPopsOutShieldsMaxFromTheLaserHisTriggerSwitchesOnUntilItSinks()
	{
		GameHandler gh = InLevel.Start();
		// The laser starts off at x -40 with range 60; Max entering the zone is what switches it
		// on.
		OnOffLaser laser = Laser(new Vector3(-40, 5, 0), 60);
		laser.shoot = false;
		LaserOnOffTrigger zone = (LaserOnOffTrigger)Box("LaserZone", null, new Vector3(-10, 5, 0)).AddComponent(typeof(LaserOnOffTrigger));
		zone.gameObject.layer = LayerMask.NameToLayer("Triggers");
		zone.collider.isTrigger = true;
		zone.activationTrigger = gh.max;
		zone.activationTarget = laser.gameObject;
		// The frame is at y -20 and the door is 20 tall, so closed it spans y -30 to -10, below
		// the beam at y 5.
		GameObject door = Box("Door", Scenes.Make("DoorFrame", null).transform, Vector3.zero, typeof(LerpBoDoorScript));
		door.transform.parent.position = new Vector3(-20, -20, 0);
		((BoxCollider)door.collider).size = new Vector3(4, 20, 10);
		LerpBoDoorScript lerp = (LerpBoDoorScript)door.GetComponent(typeof(LerpBoDoorScript));
		lerp.openPosition1 = new Vector3(0, 25, 0);
		lerp.speed = 0.5f;
		VerticalButtonScript button = Button(door);
		Run(0.2f);

		Weigh(button, true);
		// With openPosition1 at (0,25,0), the door ends at y -20 + 25 = 5 and covers the beam's
		// line.
		Run(2.5f);
		Assert.True(Played(button.activateSound));
		Assert.Equal(5, door.transform.position.y, 2);
		zone.SendMessage("OnTriggerEnter", gh.max.collider);
		Run(0.1f);
		Assert.True(laser.laserGraphic.gameObject.active);
		// The door's near face is at x -22, 18 units from the laser at -40; going by these checks,
		// the scale is the beam length over ten (see 1.95 below).
		Assert.Equal(1.8f, laser.laserGraphic.localScale.x, 3); // the beam stops at the door, 18 away
		Assert.False(gh.maxScript.isReSpawning);

		// Released, the door sinks below the beam, which then reaches 38 units and sets Max
		// respawning.
		Weigh(button, false);
		Run(2.5f);
		Assert.True(door.transform.position.y < -5); // below the beam
		Assert.Equal(3.8f, laser.laserGraphic.localScale.x, 3);
		Assert.True(gh.maxScript.isReSpawning);
		NoErrors();
	}

	[Fact]
	public void ButtonsSendOneMessageOnPressAndOneOnReleaseAsTheirModeSays()
	{
		InLevel.Start();
		Receiver plain = Target(), reversed = Target(), toggle = Target(), alt = Target(), off = Target();
		// The button aimed at an inactive target must send nothing and leave the target off.
		off.gameObject.active = false;
		VerticalButtonScript[] buttons = { Button(plain.gameObject), Button(reversed.gameObject), Button(toggle.gameObject), Button(alt.gameObject), Button(off.gameObject) };
		buttons[1].reverseOnOff = true;
		// useOnActivate sends OnActivate on both press and release, and useAlt sends OnActivate2
		// instead, so those targets log "AA" and "22".
		buttons[2].useOnActivate = buttons[3].useOnActivate = buttons[3].useAlt = true;
		Run(0.1f);
		foreach (VerticalButtonScript b in buttons)
			Weigh(b, true);
		// Holding the plate down for 0.3 s adds nothing after the first message.
		Run(0.3f);
		Assert.Equal("D", plain.got); // held: nothing more
		foreach (VerticalButtonScript b in buttons)
			Weigh(b, false);
		Run(0.1f);
		Assert.Equal("DU", plain.got);
		// reverseOnOff swaps the order, so the press sends up and the release sends down.
		Assert.Equal("UD", reversed.got);
		Assert.Equal("AA", toggle.got);
		Assert.Equal("22", alt.got);
		Assert.Equal("", off.got);
		Assert.False(off.gameObject.active);

		// The multi button passes over a target that is off; the otmb one switches its target on.
		Receiver first = Target(), sleeper = Target(), last = Target(), woken = Target();
		sleeper.gameObject.active = woken.gameObject.active = false;
		// Made at x 0 and x 20, apart from the other buttons at -60.
		VerticalButtonScript_Multi multi = (VerticalButtonScript_Multi)Button(typeof(VerticalButtonScript_Multi), Vector3.zero);
		multi.activationTargets = new GameObject[] { first.gameObject, sleeper.gameObject, last.gameObject };
		VerticalButtonScript_otmb otmb = (VerticalButtonScript_otmb)Button(typeof(VerticalButtonScript_otmb), new Vector3(20, 0, 0));
		otmb.activationTarget = woken.gameObject;
		Run(0.1f);
		Weigh(multi, true);
		Weigh(otmb, true);
		Run(0.1f);
		Assert.Equal("D", first.got);
		Assert.Equal("D", last.got);
		// The otmb button activates its inactive target before messaging it, so the target both
		// wakes and logs D.
		Assert.True(woken.gameObject.active);
		Assert.Equal("D", woken.got);
		Run(0.1f);
		Weigh(multi, false);
		Weigh(otmb, false);
		Run(0.1f);
		Assert.Equal("DU", first.got);
		Assert.Equal("", sleeper.got);
		Assert.Equal("DU", last.got);
		Assert.Equal("DU", woken.got);
		NoErrors();
	}

	[Fact]
	public void TheBoDoorTogglesToEitherOpeningIsBlockedInUseAndClosesWhenMaxRespawns()
	{
		InLevel.Start();
		GameObject door = Box("Door", Scenes.Make("DoorFrame", null).transform, Vector3.zero, typeof(LerpBoDoorScript));
		LerpBoDoorScript lerp = (LerpBoDoorScript)door.GetComponent(typeof(LerpBoDoorScript));
		// Two open positions: OnActivate2 moves the door to the second, and OnActivate toggles
		// between closed and the first.
		lerp.openPosition1 = new Vector3(0, 30, 0);
		lerp.openPosition2 = new Vector3(20, 0, 0);
		lerp.speed = 0.5f;
		lerp.resetWhenMaxDies = lerp.posResetOnEnable = true;
		Run(0.1f);
		door.SendMessage("OnActivate2");
		Run(2.5f);
		Assert.Equal(new Vector3(20, 0, 0), door.transform.localPosition);
		// From the second open position, OnActivate closes the door rather than going to the
		// first.
		door.SendMessage("OnActivate");
		Run(1.5f);
		Assert.Equal(Vector3.zero, door.transform.localPosition);
		door.SendMessage("OnActivate");
		Run(2.5f);
		Assert.Equal(new Vector3(0, 30, 0), door.transform.localPosition);
		// With useStat set to 2, OnBtnUp leaves the open door where it is.
		lerp.useStat = 2;
		door.SendMessage("OnBtnUp");
		Run(1);
		Assert.Equal(new Vector3(0, 30, 0), door.transform.localPosition);
		// With resetWhenMaxDies set, the maxDeath broadcast puts the door back at zero and clears
		// open right away.
		Message.Instance.Send("maxDeath", "HandleMaxSpawn");
		Run(0.1f);
		Assert.Equal(Vector3.zero, door.transform.localPosition);
		Assert.False(lerp.open);
		NoErrors();
	}

	[Fact]
	public void DoorsSlideToTheirOpenPositionOnTheirOwnMessageAndBack()
	{
		InLevel.Start();
		VerticalDoorScript vertical = (VerticalDoorScript)Box("VerticalDoor", Scenes.Make("Frame", null).transform, Vector3.zero).AddComponent(typeof(VerticalDoorScript));
		vertical.openPOS = 30;
		vertical.doorSound = new AudioClip("door", 0.5f);
		HorizontalDoorScript horizontal = (HorizontalDoorScript)Box("HorizontalDoor", Scenes.Make("Frame", null).transform, Vector3.zero).AddComponent(typeof(HorizontalDoorScript));
		horizontal.openPOS = -20;
		horizontal.doorSound = new AudioClip("door", 0.5f);
		GameObject lerpDoor = Box("LerpDoor", Scenes.Make("Frame", null).transform, Vector3.zero, typeof(Rigidbody), typeof(LerpDoorScript));
		lerpDoor.transform.parent.position = new Vector3(100, 0, 0);
		((LerpDoorScript)lerpDoor.GetComponent(typeof(LerpDoorScript))).openPos = 20;
		Run(0.1f);
		// Each door answers its own message: the vertical door moves on OnActivate and the
		// horizontal one ignores it, so it stays at zero until OnActivateHorizontal.
		foreach (Component door in new Component[] { vertical, horizontal, lerpDoor.transform })
			door.SendMessage("OnActivate");
		Run(0.2f);
		// The door sound plays while the door is moving and has stopped by the time the door is
		// open.
		Assert.True(vertical.audio.isPlaying);
		Run(2.8f);
		Assert.False(vertical.audio.isPlaying);
		Near(new Vector3(0, 30, 0), vertical.transform.localPosition, 0.01f);
		Assert.Equal(Vector3.zero, horizontal.transform.localPosition);
		Near(new Vector3(100, 20, 0), lerpDoor.transform.position, 0.01f);
		// The vertical door ignores OnActivateHorizontal and stays open, while the lerp door goes
		// back down on a second OnActivate.
		horizontal.SendMessage("OnActivateHorizontal");
		vertical.SendMessage("OnActivateHorizontal");
		lerpDoor.SendMessage("OnActivate");
		Run(3);
		Near(new Vector3(-20, 0, 0), horizontal.transform.localPosition, 0.01f);
		Near(new Vector3(0, 30, 0), vertical.transform.localPosition, 0.01f);
		Near(new Vector3(100, 0, 0), lerpDoor.transform.position, 0.01f);
		NoErrors();
	}

	[Fact]
	public void TheLanbeniaDoorRisesOrSinksWithTheButtonAndGoesBackWhenSwitchedOffUnlessVip()
	{
		GameObject go = Scenes.Make("Lanbenia", null, typeof(Rigidbody), typeof(LanbeniaDoorMover));
		LanbeniaDoorMover mover = (LanbeniaDoorMover)go.GetComponent(typeof(LanbeniaDoorMover));
		Run(0.1f);
		// With no button message yet, the mover rises at 200. OnBtnUp sends it down at 100.
		Assert.Equal(new Vector3(0, 200, 0), go.rigidbody.velocity);
		go.SendMessage("OnBtnUp");
		Run(0.1f);
		Assert.Equal(new Vector3(0, -100, 0), go.rigidbody.velocity);
		go.transform.localPosition = new Vector3(0, -30, 0); // where the physics took it
		// Deactivating puts the door back at zero and sets it to go up again.
		go.active = false;
		Assert.Equal(Vector3.zero, go.transform.localPosition);
		Assert.True(mover.goingUp);
		// With doNotResetVIP set, deactivating leaves it where it was, and horizontalMovement
		// moves it along -x instead.
		mover.horizontalMovement = mover.doNotResetVIP = true;
		go.active = true;
		go.SendMessage("OnBtnUp");
		Run(0.1f);
		Assert.Equal(new Vector3(-100, 0, 0), go.rigidbody.velocity);
		go.transform.localPosition = new Vector3(-30, 0, 0);
		go.active = false;
		Assert.Equal(new Vector3(-30, 0, 0), go.transform.localPosition);
		NoErrors();
	}

	[Fact]
	public void TheLaserDeletesAStrokeInItsBeamStopsAtFixedThingsAndFollowsItsPattern()
	{
		GameHandler gh = InLevel.Start();
		// A drag of three 20-pixel steps with the mouse held draws one stroke.
		Input.mousePosition = new Vector3(500, 600, 0);
		Input.SetMouseButton(0, true);
		Engine.Step();
		for (int i = 1; i <= 3; i++)
		{
			Input.mousePosition = new Vector3(500 + 20 * i, 600, 0);
			Engine.Step();
		}
		Input.SetMouseButton(0, false);
		Engine.Step();
		Drawing stroke = Drawing.lastDrawn;
		// The ink used, less the stroke's own ink, is what should remain once the laser deletes
		// the stroke.
		float ink = gh.penScript.inkUsed - stroke.inkAmount;
		Bounds b = ((Collider)stroke.GetComponentInChildren(typeof(Collider))).bounds;
		// The laser sits 10 units left of the stroke at its middle height, with range 30, so the
		// beam crosses the stroke.
		OnOffLaser laser = Laser(new Vector3(b.min.x - 10, b.center.y, 0), 30);
		GameObject wall = Box("Wall", null, new Vector3(b.min.x - 10, b.center.y + 30, 0), typeof(Rigidbody));
		wall.rigidbody.isKinematic = true;
		// The kinematic wall's near face is 19.5 units from this laser (a default box being 1
		// wide), which gives the 1.95 scale.
		OnOffLaser blocked = Laser(new Vector3(b.min.x - 30, b.center.y + 30, 0), 30);
		Run(1.5f);
		Assert.True(stroke == null);
		Assert.Equal(ink, gh.penScript.inkUsed, 2);
		Assert.Equal(1.95f, blocked.laserGraphic.localScale.x, 3);

		// Switched by a pattern, toggled, and as it was when switched off and on.
		laser.usePattern = true;
		laser.onOffPattern = new bool[] { true, false };
		laser.stateDuration = 0.5f;
		Run(0.1f);
		Assert.False(laser.laserSparks.gameObject.active);
		Run(0.5f);
		Assert.True(laser.laserSparks.gameObject.active);
		laser.usePattern = false;
		// With the pattern off, OnActivate toggles the beam off.
		laser.SendMessage("OnActivate");
		Run(0.1f);
		Assert.False(laser.laserGraphic.gameObject.active);
		laser.SendMessage("OnBtnUp");
		// Disabling after these messages leaves shoot true.
		laser.gameObject.active = false;
		Assert.True(laser.shoot);
		NoErrors();
	}

	[Fact]
	public void TheLaserRotaterSwingsUpToItsLimitAndBackToWhereItStarted()
	{
		LaserRotater rotater = Add<LaserRotater>("Rotater", null);
		// Starts at 10 degrees with a limit of 30 and 60 degrees per second, so the first swing
		// tops out near 40, plus at most one step's overshoot.
		rotater.transform.eulerAngles = new Vector3(0, 0, 10);
		rotater.maxRotation = 30;
		rotater.rotationSpeed = 60;
		Run(0.1f);
		rotater.SendMessage("OnActivate");
		Run(1);
		float top = rotater.transform.eulerAngles.z;
		Assert.InRange(top, 40, 41.3f);
		rotater.SendMessage("OnActivate");
		Run(0.2f);
		// Swinging back for 0.2 s loses 12 degrees, then reversing for 0.1 s gains 6, leaving top
		// - 6.
		rotater.SendMessage("OnActivate"); // reversed mid-swing
		Run(0.1f);
		Assert.Equal(top - 6, rotater.transform.eulerAngles.z, 2);
		// The last swing returns to about the start angle, 10.
		rotater.SendMessage("OnActivate");
		Run(1);
		Assert.InRange(rotater.transform.eulerAngles.z, 8.7f, 10);
		NoErrors();
	}

	[Fact]
	public void TheLaserRotaterStoppedPastItsLimitTurnsBackOnShorterFrames()
	{
		LaserRotater rotater = Add<LaserRotater>("Rotater", null);
		rotater.maxRotation = 30;
		rotater.rotationSpeed = 70;
		Run(0.1f);
		rotater.SendMessage("OnActivate");
		Run(1); // steps of 1.4 pass 30
		rotater.SendMessage("OnActivate");
		// The expected 23 is the 30 limit less 0.1 s at 70 degrees a second. Checked to one
		// decimal, it shows the swing back is measured from the limit, not from the overshoot.
		Engine.Run(0.1f, 0.005f);
		Assert.Equal(23, rotater.transform.eulerAngles.z, 1);
		NoErrors();
	}

	[Fact]
	public void AGroupIsOnWhileMaxTouchesAndOffAWhileAfterHeLeaves()
	{
		GameHandler gh = InLevel.Start();
		GameObject group = Scenes.Make("Group", null);
		ObjectSpawner spawner = Add<ObjectSpawner>("Spawner", group.transform);
		// The spawner spawns on its own every 2 s, but only while its group is active.
		spawner.spawnObject = Engine.MakePrefab(Scenes.Make("Ball", null));
		spawner.autoSpawn = true;
		spawner.spawnInterval = 2;
		ActivateGOWhenMaxInCollision floor = (ActivateGOWhenMaxInCollision)Box("Floor", null, new Vector3(200, 0, 0)).AddComponent(typeof(ActivateGOWhenMaxInCollision));
		floor.GoToActivate = group;
		// The group switches off once 0.5 s has passed since Max left the floor.
		floor.delayDeActivateTime = 0.5f;
		GameObject crate = Box("Crate", null, new Vector3(210, 5, 0));
		Run(0.1f);
		Assert.False(group.active);
		Assert.False(spawner.gameObject.active);

		floor.SendMessage("OnCollisionEnter", Touch(floor, gh.max));
		Run(0.2f);
		Assert.True(spawner.gameObject.active);
		Assert.True(spawner.numSpawned > 0);
		floor.SendMessage("OnCollisionExit", Touch(floor, gh.max));
		Run(0.2f);
		// Max coming back within the delay keeps the group on.
		floor.SendMessage("OnCollisionEnter", Touch(floor, gh.max)); // back within the delay
		Run(0.5f);
		Assert.True(group.active);
		floor.SendMessage("OnCollisionExit", Touch(floor, gh.max));
		floor.SendMessage("OnCollisionExit", Touch(floor, crate)); // the last to leave is not Max
		Run(0.7f);
		Assert.True(group.active);
		// Max leaving a final time switches the group off after 0.7 s, past the 0.5 s delay, and
		// resets the spawn count to 0.
		floor.SendMessage("OnCollisionExit", Touch(floor, gh.max));
		Run(0.7f);
		Assert.False(group.active);
		Assert.False(spawner.gameObject.active);
		Assert.Equal(0, spawner.numSpawned);
		NoErrors();
	}

	[Fact]
	public void HoldingTheButtonRunsTheLiftAlongItsPathWaitingAtTheEndsAndReleasingStopsItAndMaxsDeathResetsIt()
	{
		GameHandler gh = InLevel.Start();
		LerpMovementScript lift = (LerpMovementScript)Box("Lift", null, new Vector3(100, 0, 0), typeof(Rigidbody)).AddComponent(typeof(LerpMovementScript));
		lift.rigidbody.isKinematic = true;
		// Set by hand to the forward direction, as a saved level would set it.
		lift.i = 1; // the direction, as the level saves it
		lift.pathPositions = new Vector3[] { new Vector3(100, 0, 0), new Vector3(100, 40, 0), new Vector3(140, 40, 0) };
		lift.sectionVelocities = new float[] { 1, 2, 1 };
		// The lift waits at each end of the path before turning back.
		lift.endPause = 50;
		lift.resetWhenMaxDies = true;
		VerticalButtonScript button = Button(lift.gameObject);
		Run(0.5f);
		Assert.Equal(new Vector3(100, 0, 0), lift.transform.position);
		Weigh(button, true);
		Run(0.5f);
		// Within 0.5 s of pressing, the lift is partway up the first section.
		Assert.InRange(lift.transform.position.y, 15, 25);
		Run(1.2f);
		Near(new Vector3(140, 40, 0), lift.transform.position, 0.5f);
		Vector3 end = lift.transform.position;
		Run(0.3f);
		Assert.Equal(end, lift.transform.position); // waits at the end
		Run(0.8f);
		Assert.InRange(lift.transform.position.x, 110, 125);
		// Releasing the button freezes the lift where it is until Max's death sends it back to the
		// start.
		Weigh(button, false);
		Run(0.1f);
		Vector3 stopped = lift.transform.position;
		Run(0.5f);
		Assert.Equal(stopped, lift.transform.position);
		gh.max.SendMessage("OnDeath");
		Run(6);
		Assert.Equal(new Vector3(100, 0, 0), lift.transform.position);
		NoErrors();
	}

	[Fact]
	public void TheLiftTellsItsTargetAtEachPointTogglesAndAVipLiftStartsOverWhenSwitchedOn()
	{
		InLevel.Start();
		Receiver target = Target();
		GameObject go = Scenes.Make("Lift", Scenes.Make("Holder", null).transform, typeof(LerpMovementScript));
		LerpMovementScript lift = (LerpMovementScript)go.GetComponent(typeof(LerpMovementScript));
		lift.i = 1;
		lift.pathPositions = new Vector3[] { Vector3.zero, new Vector3(0, 20, 0), new Vector3(20, 20, 0) };
		lift.sectionVelocities = new float[] { 2, 2 };
		// Local positions are relative to the Holder; the lift sends OnActivate to its target at
		// each path point it reaches, and the VIP flag resets it on re-enable.
		lift.useLocalPOS = lift.forBoOnlyVIP = lift.sendOutActivateMessageOnPathChange = true;
		lift.messageTarget = target.gameObject;
		Run(0.1f);
		go.SendMessage("OnActivate");
		Run(1.2f);
		// Two messages in 1.2 s, one for each point reached after the start.
		Assert.Equal("AA", target.got);
		go.active = false;
		// Re-enabling puts the lift back at the start and stops it.
		go.active = true;
		Engine.Step();
		Assert.Equal(Vector3.zero, go.transform.localPosition);
		Assert.False(lift.run);
		Run(0.2f);
		Assert.Equal(Vector3.zero, go.transform.localPosition);
		NoErrors();
	}

	[Fact]
	public void ALiftLeftAtItsDefaultDirectionRunsForward()
	{
		InLevel.Start();
		LerpMovementScript lift = Add<LerpMovementScript>("Lift", null);
		// i is left unset here, and the lift still runs forward from the first point.
		lift.pathPositions = new Vector3[] { Vector3.zero, new Vector3(0, 20, 0) };
		lift.sectionVelocities = new float[] { 1 };
		lift.run = true;
		Run(0.5f);
		Assert.InRange(lift.transform.position.y, 8, 12);
		NoErrors();
	}

	[Fact]
	public void MoversMoveAndTurnEachStepAndReverseAtTheirIntervals()
	{
		KinematicMover slider = Add<KinematicMover>("Slider", null);
		slider.objectMovementX = 1;
		slider.reverseMovement = true;
		slider.reverseMovementInterval = 3;
		KinematicMover turner = Add<KinematicMover>("Turner", null);
		turner.objectRotation = 5;
		turner.reverseRotation = true;
		turner.reverseRotationInterval = 2;
		DynamicMover body = Add<DynamicMover>("Body", null);
		body.objectMovementX = 3;
		body.reverseRotation = true;
		DynamicMover drifter = Add<DynamicMover>("Drifter", null);
		drifter.objectMovementY = 4;
		drifter.objectRotation = 0;
		drifter.reverseMovement = true;
		drifter.reverseMovementInterval = 2;
		// Run(0.06) is three steps; the slider's x of 3 shows it moves 1 per step, not per second.
		Run(0.06f);
		Assert.Equal(new Vector3(3, 0, 0), slider.transform.position);
		Assert.Equal(new Vector3(0, -4, 0), drifter.rigidbody.velocity);
		Assert.Equal(new Vector3(3, 0, 0), body.rigidbody.velocity);
		Assert.Equal(new Vector3(0, 0, -5), body.rigidbody.angularVelocity);
		Engine.Step();
		// The slider reverses after three steps and so moves back to 2.
		Assert.Equal(new Vector3(2, 0, 0), slider.transform.position);
		// The turner turns +5 twice, then -5 twice, ending at 0.
		Assert.Equal(0, turner.transform.rotation.z, 3);
		// reverseRotation with no interval set flips the body's spin after the first steps.
		Assert.Equal(new Vector3(0, 0, 5), body.rigidbody.angularVelocity);
		NoErrors();
	}

	[Fact]
	public void APistonDrivesUpThenDownForItsTimesAndALineFollowerGoesToAndFro()
	{
		PistonMover piston = Add<PistonMover>("Piston", null, typeof(Rigidbody));
		piston.timeGoingUp = 0.5f;
		piston.timeGoingDown = 0.3f;
		PistonMover side = Add<PistonMover>("Side", null, typeof(Rigidbody));
		side.horizontalMovement = true;
		TransformRotationScript follower = Add<TransformRotationScript>("Follower", Scenes.Make("Holder", null).transform);
		follower.transform.parent.position = new Vector3(50, 0, 0);
		follower.pathPositions = new Vector3[] { Vector3.zero, new Vector3(10, 0, 0), new Vector3(10, 10, 0) };
		follower.sectionVelocities = new float[] { 2, 4 };
		follower.useLocalPOS = true;
		Run(0.3f);
		// At 0.3 s both pistons are still in their up phase at 200; after 0.7 s the first has
		// passed its 0.5 s up time.
		Assert.Equal(new Vector3(0, 200, 0), piston.rigidbody.velocity);
		Assert.Equal(new Vector3(200, 0, 0), side.rigidbody.velocity);
		// The follower has gone 6 units along its first 10-unit section at velocity 2.
		Near(new Vector3(56, 0, 0), follower.transform.position, 0.05f);
		Run(0.4f);
		Assert.Equal(new Vector3(0, -100, 0), piston.rigidbody.velocity);
		Near(new Vector3(60, 8, 0), follower.transform.position, 0.05f);
		Run(0.2f);
		// The first piston's cycle is 0.8 s, so at 0.9 s it is going up again.
		Assert.Equal(new Vector3(0, 200, 0), piston.rigidbody.velocity);
		Near(new Vector3(60, 4.4f, 0), follower.transform.position, 0.05f); // on the way back
		NoErrors();
	}

	[Fact]
	public void TheBeltCarriesItsPartsAndWrapsThemAtItsEnds()
	{
		WalkBelt belt = Add<WalkBelt>("Belt", null);
		belt.transform.position = new Vector3(100, 0, 0);
		belt.speed = 1;
		belt.length = 10;
		belt.parts = new GameObject[] { Scenes.Make("Part0", belt.transform, typeof(Rigidbody)), Scenes.Make("Part1", belt.transform, typeof(Rigidbody)) };
		belt.parts[0].transform.localPosition = Vector3.zero;
		belt.parts[1].transform.localPosition = new Vector3(8, 0, 0);
		Run(0.1f);
		Assert.Equal(0, belt.parts[0].transform.localPosition.x);
		belt.started = true;
		Run(0.06f);
		// Three steps at speed 1 move each part 3 units.
		Assert.Equal(new Vector3(103, 0, 0), belt.parts[0].transform.position);
		// Part1 would reach 11, past the belt's length of 10, so it wraps to 0.
		Assert.Equal(0, belt.parts[1].transform.localPosition.x); // 11 is past the end
		belt.speed = -2;
		// At speed -2 the part at 0 wraps round to 10, and part0 moves from 3 back to 1.
		Engine.Step();
		Assert.Equal(new Vector3(10, 0, 0), belt.parts[1].transform.localPosition);
		Assert.Equal(new Vector3(101, 0, 0), belt.parts[0].transform.position);
		NoErrors();
	}

	[Fact]
	public void KinematicTriggersFreeOrHoldTheirBodyForWhatEntersThem()
	{
		GameHandler gh = InLevel.Start();
		GameObject crate = Box("Crate", null, new Vector3(300, 50, 0));
		GameObject[] bodies = new GameObject[3];
		for (int i = 0; i < 3; i++)
		{
			bodies[i] = Box("Platform" + i, null, new Vector3(300, 100 + 10 * i, 0), typeof(Rigidbody));
			bodies[i].rigidbody.isKinematic = true;
		}
		KinematicTrigger timed = (KinematicTrigger)Box("Timed", null, new Vector3(300, 80, 0)).AddComponent(typeof(KinematicTrigger));
		timed.targetName1 = "Crate";
		timed.kinematicGameObject = bodies[0];
		// The body is freed after the crate has been in the trigger for 3 steps, and held again 2
		// steps after it leaves.
		timed.releaseVal = 3;
		timed.holdVal = 2;
		KinematicTriggerNew flip = (KinematicTriggerNew)Box("Flip", null, new Vector3(310, 80, 0)).AddComponent(typeof(KinematicTriggerNew));
		flip.kinematicGameObject = bodies[1];
		KinematicTriggerOneTime once = (KinematicTriggerOneTime)Box("Once", null, new Vector3(320, 80, 0)).AddComponent(typeof(KinematicTriggerOneTime));
		once.kinematicGameObject = bodies[2];
		once.target = crate;
		Run(0.1f);

		foreach (Component trigger in new Component[] { timed, flip, once })
			trigger.SendMessage("OnTriggerEnter", gh.max.collider);
		Run(0.1f);
		// Max entering changes nothing for the timed trigger, which only answers its named target.
		// The flip trigger frees its body on Max.
		Assert.True(bodies[0].rigidbody.isKinematic); // only the crate frees it
		Assert.False(bodies[1].rigidbody.isKinematic);
		Assert.True(bodies[2].rigidbody.isKinematic);
		foreach (Component trigger in new Component[] { timed, flip, once })
			trigger.SendMessage("OnTriggerEnter", crate.collider);
		// 0.04 s is two steps, one short of the release value of 3, so the body is still kinematic
		// until the next step.
		Run(0.04f);
		Assert.True(bodies[0].rigidbody.isKinematic);
		Engine.Step();
		Assert.False(bodies[0].rigidbody.isKinematic);
		Assert.False(bodies[1].rigidbody.isKinematic); // not Max, not its target
		Assert.False(bodies[2].rigidbody.isKinematic);
		// Max entering again flips the body back. The one-time trigger stays freed after a second
		// entry, and the timed body is held again within 2 steps of the crate leaving.
		flip.SendMessage("OnTriggerEnter", gh.max.collider);
		once.SendMessage("OnTriggerEnter", crate.collider);
		timed.SendMessage("OnTriggerExit", crate.collider);
		Run(0.04f);
		Assert.True(bodies[0].rigidbody.isKinematic);
		Assert.True(bodies[1].rigidbody.isKinematic);
		Assert.False(bodies[2].rigidbody.isKinematic);
		NoErrors();
	}

	[Fact]
	public void ABridgePieceMaxHitsDropsAfterItsDelayTakesItsLinkAlongAndGoes()
	{
		GameHandler gh = InLevel.Start();
		BreakingBridgeHolderScript holder = Add<BreakingBridgeHolderScript>("Bridge", null);
		holder.bottomBuffer = Box("Buffer", holder.transform, new Vector3(0, -10, 0));
		TurnNonKinematic[] pieces = new TurnNonKinematic[2];
		for (int i = 0; i < 2; i++)
		{
			pieces[i] = (TurnNonKinematic)Box("Piece" + i, holder.transform, new Vector3(200 + 10 * i, 0, 0), typeof(Rigidbody)).AddComponent(typeof(TurnNonKinematic));
			pieces[i].rigidbody.isKinematic = true;
			// Each piece needs a non-null list of pieces to inform; piece1's list is empty.
			pieces[i].informArr = new GameObject[0];
		}
		pieces[0].sendMessageToParent = true;
		pieces[0].informArr = new GameObject[] { pieces[1].gameObject };
		Run(0.1f);
		// A touch from the other piece does nothing; only a touch from Max breaks a piece.
		pieces[0].SendMessage("OnCollisionEnter", Touch(pieces[0], pieces[1].gameObject));
		Run(0.7f);
		Assert.True(pieces[0].rigidbody.isKinematic); // only Max breaks it
		pieces[0].SendMessage("OnCollisionEnter", Touch(pieces[0], gh.max));
		Run(0.1f);
		// Max's touch removes the buffer at once, but the piece only drops after a delay.
		Assert.True(holder.bottomBuffer == null);
		Assert.True(pieces[0].rigidbody.isKinematic);
		Run(0.5f);
		Assert.False(pieces[0].rigidbody.isKinematic);
		// The informed piece drops some time after the first. Each piece is destroyed after it
		// falls, in the same order.
		Assert.True(pieces[1].rigidbody.isKinematic);
		Run(0.5f);
		Assert.False(pieces[1].rigidbody.isKinematic);
		Run(0.4f);
		Assert.True(pieces[0] == null);
		Assert.True(pieces[1] != null);
		Run(0.6f);
		Assert.True(pieces[1] == null);
		NoErrors();
	}

	[Fact]
	public void RemoveRigidbodyTakesTheJointOffThenTheBody()
	{
		GameObject go = Scenes.Make("Part", null, typeof(Rigidbody), typeof(ConfigurableJoint), typeof(RemoveRigidbody));
		// The first step turns off gravity and collisions and removes the joint, but the body
		// remains.
		Engine.Step();
		Assert.False(go.rigidbody.useGravity);
		Assert.False(go.rigidbody.detectCollisions);
		Assert.Null(go.GetComponent(typeof(ConfigurableJoint)));
		Assert.NotNull(go.rigidbody);
		// The second step removes the body and then the script itself.
		Engine.Step();
		Assert.Null(go.rigidbody);
		Assert.Null(go.GetComponent(typeof(RemoveRigidbody)));
		NoErrors();
	}

	[Fact]
	public void TheScaleTipsTowardTheHeavierPanAndBalancesAgainWhenUnloaded()
	{
		ScaleHandler scale = Add<ScaleHandler>("Scale", null);
		scale.LS = Scenes.Make("LeftArm", scale.transform).transform;
		scale.RS = Scenes.Make("RightArm", scale.transform).transform;
		scale.leftScale = Add<WeightHandler>("LeftPan", scale.LS);
		scale.rightScale = Add<WeightHandler>("RightPan", scale.RS);
		scale.returnToCenter = true;
		Run(0.1f);
		// A pan offset of 0.2 is under the threshold, so the arm stays level.
		scale.leftScale.transform.localPosition = new Vector3(0, -0.2f, 0); // within the threshold
		Run(0.2f);
		Assert.Equal(0, scale.LS.position.y);
		scale.leftScale.transform.localPosition = new Vector3(0, -1, 0); // a stroke on the left pan
		Run(0.6f);
		Assert.InRange(scale.LS.position.y, -5, -3);
		// The arms mirror each other, with the right one raised by as much as the left one falls.
		Assert.Equal(-scale.LS.position.y, scale.RS.position.y, 4);
		float y = scale.LS.position.y;
		Engine.Step();
		// At full speed an arm moves 0.2 per step.
		Assert.Equal(y - 0.2f, scale.LS.position.y, 4); // at full speed
		scale.leftScale.transform.localPosition = Vector3.zero;
		// Once unloaded, returnToCenter brings both arms back near 0.
		Run(1.5f);
		Assert.InRange(scale.LS.position.y, -0.5f, 0.5f);
		Assert.Equal(-scale.LS.position.y, scale.RS.position.y, 4);
		NoErrors();
	}

	[Fact]
	public void ThePathTrailFollowsItsTargetAndLaysANodePastTheMinimumDistance()
	{
		ObjectPathTrail trail = Add<ObjectPathTrail>("Trail", null);
		trail.trailNode = Engine.MakePrefab(Scenes.Make("Node", null));
		trail.target = Scenes.Make("Ball", null).transform;
		Run(0.1f);
		trail.target.position = new Vector3(4, 4, 0);
		Run(0.1f);
		// The trail moves to its target every step.
		Assert.Equal(trail.target.position, trail.transform.position);
		Assert.Null(GameObject.Find("Node(Clone)"));
		// A move to (4,4) lays no node, but the further move to (10,4) lays one. The node takes
		// the target's position and its z rotation of 90.
		trail.target.position = new Vector3(10, 4, 0);
		trail.target.eulerAngles = new Vector3(0, 0, 90);
		Run(0.1f);
		GameObject node = GameObject.Find("Node(Clone)");
		Assert.Equal(new Vector3(10, 4, 0), node.transform.position);
		Assert.Equal(90, node.transform.eulerAngles.z, 3);
		Assert.Single(UnityEngine.Object.FindObjectsOfType(typeof(Transform)), t => t.name == "Node(Clone)");
		NoErrors();
	}
}
