/*
 * Checks the level's trigger scripts by sending them OnTriggerEnter, OnTriggerExit and
 * OnTriggerStay with chosen colliders, or by moving Max into them with InLevel.Touch. Zone makes a
 * box trigger on the Triggers layer. Laser makes an OnOffLaser whose shoot flag shows whether a
 * trigger pressed, released or toggled it. Hints are read from the GUI calls recorded for the
 * frame. Activity sections are tested with InLevel.Walk to x 450 and back to 0, checking which
 * objects are switched off and on.
 */
using System;
using UnityEngine;
using Xunit;

/// <summary>Hints (job 16), activity areas (job 18), triggers and timing (job 29).</summary>
public class TriggerTests : Host
{
	// A box trigger on the Triggers layer with the given script, as the level holds its zones.
	static Component Zone(string name, Type script)
	{
		GameObject go = Scenes.Make(name, null, typeof(BoxCollider));
		go.layer = LayerMask.NameToLayer("Triggers");
		// isTrigger makes it a zone that objects pass into rather than a solid box.
		go.collider.isTrigger = true;
		return go.AddComponent(script);
	}

	// A laser high above the level, off: OnBtnDown turns it on, OnBtnUp off, OnActivate toggles it.
	static OnOffLaser Laser(string name)
	{
		GameObject go = Scenes.Make(name, null, typeof(OnOffLaser));
		go.transform.position = new Vector3(0, 500, 0);
		OnOffLaser laser = (OnOffLaser)go.GetComponent(typeof(OnOffLaser));
		// The laser starts off, so any later true value of shoot comes from a trigger.
		laser.shoot = false;
		// The laser's beam, target and sparks are plain child objects.
		laser.laserGraphic = Scenes.Make("Beam", go.transform).transform;
		laser.laserTarget = Scenes.Make("Target", go.transform).transform;
		laser.laserSparks = Scenes.Make("Sparks", go.transform).transform;
		return laser;
	}

	static void Enter(Component zone, GameObject other)
	{
		zone.SendMessage("OnTriggerEnter", other.collider);
	}

	static void Exit(Component zone, GameObject other)
	{
		zone.SendMessage("OnTriggerExit", other.collider);
	}

	static bool Drawn(string text)
	{
		// Text hints are drawn with GUI.TextField, and the jump hint draws an empty one beside its
		// icon.
		return GUI.calls.Exists(c => c.method == "TextField" && c.text == text);
	}

	static GUI.Call Icon()
	{
		// The key icon is a DrawTexture call with arrowUp. This returns null when the frame drew
		// none.
		return GUI.calls.Find(c => c.method == "DrawTexture" && c.image == Hints.instance.arrowUp);
	}

	static HintTrigger HintZone(string name, HintTrigger.ButtonHint hint)
	{
		HintTrigger zone = (HintTrigger)Zone(name, typeof(HintTrigger));
		zone.hint = hint;
		return zone;
	}

	[Fact]
	public void EnteringAHintZoneShowsItsHintAndLeavingHidesIt()
	{
		GameHandler gh = InLevel.Start();
		HintTrigger zone = HintZone("DrawHintZone", HintTrigger.ButtonHint.DRAW);
		Run(0.1f);
		Assert.False(Drawn(Hints.instance.drawHint));
		// Touch moves Max into the zone, so the hint shows for the player.
		InLevel.Touch("DrawHintZone");
		Run(0.1f);
		Assert.True(Drawn(Hints.instance.drawHint));
		Exit(zone, gh.max);
		Run(0.1f);
		Assert.False(Drawn(Hints.instance.drawHint));
		NoErrors();
	}

	[Fact]
	public void HintsShowOnlyThePlayersHintsOneAtATimeTheKeysAsPulsingIconsAndOnlyInPlay()
	{
		GameHandler gh = InLevel.Start();
		HintTrigger draw = HintZone("DrawZone", HintTrigger.ButtonHint.DRAW);
		HintTrigger jump = HintZone("JumpZone", HintTrigger.ButtonHint.JUMP);
		Run(0.1f);
		// A box entering the jump zone brings no icon, because only the player counts.
		Enter(jump, Body("Box", null, Vector3.zero));
		InLevel.Touch("DrawZone");
		Run(0.1f);
		Assert.Null(Icon());
		Assert.True(Drawn(Hints.instance.drawHint));

		// Jump goes before draw: its key is drawn as an icon that pulses every half second, with no text.
		InLevel.Touch("JumpZone");
		// With the jump zone entered, its icon replaces the draw text and the text field is drawn
		// empty.
		Engine.Step();
		float size = Icon().position.width;
		Assert.False(Drawn(Hints.instance.drawHint));
		Assert.True(Drawn(""));
		// Half a second later the icon has a different width, which shows that it pulses.
		Run(0.5f);
		Assert.NotEqual(size, Icon().position.width);

		// Leaving one zone clears every hint, but the zone still entered shows its own again.
		Exit(jump, gh.max);
		// After the exit no icon is drawn. The draw hint, whose zone Max is still in, shows again.
		Engine.Step();
		Assert.Null(Icon());
		Assert.True(Drawn(Hints.instance.drawHint));

		// Escape opens the menu, and hints stop being drawn.
		InLevel.Key(KeyCode.Escape);
		Run(1.5f);
		Assert.False(Drawn(Hints.instance.drawHint));
		NoErrors();
	}

	[Fact]
	public void AHintSignShowsItsTextInTheChosenLanguageThenHidesAfterItsTime()
	{
		// Language 3 picks index 3 of Consts.hint_aToDFraw.
		PlayerPrefs.SetString("language", "3");
		Scenes.Register();
		InLevel.StartFromStartUp(0.3f);
		GoboHint sign = (GoboHint)Scenes.Make("HintSign", null, typeof(GoboHint)).GetComponent(typeof(GoboHint));
		sign.hideAfterSecs = 2;
		GameObject text = Scenes.Make("HintText", sign.transform, typeof(TextMesh), typeof(MeshRenderer), typeof(ChangeText));
		ChangeText change = (ChangeText)text.GetComponent(typeof(ChangeText));
		change.hint = ChangeText.Hints.hint_aToDFraw;
		change.autoMultiLine = false;
		Run(0.1f);
		// The text stays hidden until ShowHint is sent.
		Assert.False(text.active);
		sign.SendMessage("ShowHint");
		Run(1);
		Assert.True(text.active);
		Assert.Equal(Consts.hint_aToDFraw[3], ((TextMesh)text.GetComponent(typeof(TextMesh))).text);
		// With hideAfterSecs set to 2, the text is gone 2.2 seconds after ShowHint.
		Run(1.2f);
		Assert.False(text.active);
		NoErrors();
	}

	[Fact]
	public void ASectionIsSwitchedOnNearTheCameraAndOffFarAway()
	{
		InLevel.Start();
		GameObject pickup = GameObject.Find("Pickup1");
		// Pickup1 belongs to a section that is switched off with the view at x 450 and switched on
		// again back at 0.
		InLevel.Walk(450);
		Run(2);
		Assert.False(pickup.active);
		InLevel.Walk(0);
		Run(2);
		Assert.True(pickup.active);
		NoErrors();
	}

	[Fact]
	public void ASectionSizedFromItsCollidersSwitchesItsJointsAndLinkedObjectsButLeavesANestedSection()
	{
		ActivityHandler handler = null, loose = null;
		GameObject door = null, chain = null;
		GameHandler gh = InLevel.StartWith(delegate
		{
			Transform section = Scenes.Make("Section2", null).transform;
			handler = (ActivityHandler)Body("Handler", section, Vector3.zero, typeof(ActivityHandler)).GetComponent(typeof(ActivityHandler));
			handler.collider.isTrigger = true;
			handler.setSizeFromContainingColliders = true;
			((BoxCollider)Body("Wall", section, new Vector3(400, 10, 0)).collider).size = new Vector3(10, 20, 10);
			door = Body("Door", section, new Vector3(450, 10, 0), typeof(HingeJoint));
			((BoxCollider)door.collider).size = new Vector3(10, 20, 10);
			((Joint)door.GetComponent(typeof(HingeJoint))).connectedBody = GameObject.Find("Wall").rigidbody;
			chain = Scenes.Make("Chain", null);
			((CopyActivity)Scenes.Make("Lever", section, typeof(CopyActivity)).GetComponent(typeof(CopyActivity))).gameObjectToHandle = chain;
			Transform sub = Scenes.Make("Sub", section).transform;
			Body("SubHandler", sub, new Vector3(425, 10, 0), typeof(ActivityHandler)).collider.isTrigger = true;
			Scenes.Make("SubCrate", sub);
			loose = (ActivityHandler)Body("Loose", null, Vector3.zero, typeof(ActivityHandler)).GetComponent(typeof(ActivityHandler));
		});
		Joint hinge = (Joint)door.GetComponent(typeof(HingeJoint));
		// Wall spans x 395–405 and Door spans 445–455, so the box around both is centred at x 425.
		Assert.Equal(new Vector3(425, 10, 0), handler.transform.position);
		// SubCrate belongs to the nested Sub section, which has its own handler, so Section2's
		// handler does not list it.
		Assert.DoesNotContain(GameObject.Find("SubCrate"), handler.gos);
		Assert.Contains(door, handler.gos);
		// A handler with no section around it manages nothing and is never asked.
		Assert.False(gh.activtityHandlers.Contains(loose));

		InLevel.Walk(450);
		Run(2);
		InLevel.Walk(0);
		Run(2);
		Assert.False(door.active);
		// Switching the door off clears its hinge's connectedBody, and switching it on restores
		// the Wall's rigidbody.
		Assert.Null(hinge.connectedBody);
		// The Lever's CopyActivity passes the section's state on to Chain, even though Chain lies
		// outside the section.
		Assert.False(chain.active);
		// GameObject.Find finds only active objects, so SubCrate is not active here.
		Assert.True(GameObject.Find("SubCrate") == null);
		InLevel.Walk(450);
		Run(2);
		Assert.True(door.active);
		Assert.Same(GameObject.Find("Wall").rigidbody, hinge.connectedBody);
		Assert.True(chain.active);
		NoErrors();
	}

	[Fact]
	public void AHandlerUnderASecretSwitchesTheSecretsOtherChildrenButNotTheSecret()
	{
		GameObject secret = null, sparkle = null;
		InLevel.StartWith(delegate
		{
			secret = Body("Secret2", null, new Vector3(450, 10, 0), typeof(PickupSecret));
			Body("Handler", secret.transform, new Vector3(450, 10, 0), typeof(ActivityHandler)).collider.isTrigger = true;
			sparkle = Scenes.Make("Sparkle", secret.transform);
		});
		InLevel.Walk(450);
		Run(2);
		InLevel.Walk(0);
		Run(2);
		// Only the secret's other children are switched off, and the secret object itself stays
		// active.
		Assert.False(sparkle.active);
		Assert.True(secret.active);
		NoErrors();
	}

	[Fact]
	public void AtARespawnTheSectionsAroundTheSpawnPointAreSwitchedOnBeforePlayResumes()
	{
		GameObject crate = null;
		GameHandler gh = InLevel.StartWith(delegate
		{
			Transform section = Scenes.Make("Section3", null).transform;
			GameObject handler = Body("Handler", section, new Vector3(50, 20, 0), typeof(ActivityHandler));
			((BoxCollider)handler.collider).size = new Vector3(200, 100, 10);
			crate = Body("Crate", section, new Vector3(50, 5, 0));
		});
		InLevel.Walk(450);
		Run(2);
		Assert.False(crate.active);
		gh.max.SendMessage("OnDeath");
		// Steps until the crate is back on, for at most 200 steps.
		for (int i = 0; i < 200 && !crate.active; i++)
			Engine.Step();
		Assert.True(crate.active);
		// Controls are still locked when the crate comes on, so the sections wake before play
		// resumes.
		Assert.True(gh.lockControls);
		NoErrors();
	}

	[Fact]
	public void ASensorAddsTheNamedScriptAndPrefabWhenItsObjectEntersAndRemovesThemOnExit()
	{
		GameHandler gh = InLevel.Start();
		GameObject target = Body("Crate", null, new Vector3(100, 10, 0));
		Sensor sensor = (Sensor)Zone("Sensor", typeof(Sensor));
		sensor.triggerGameObject = gh.max;
		sensor.targetGameObject = target;
		// monoScript is the name of the component type that is added to the target.
		sensor.monoScript = "HintTexts";
		sensor.prefabToCreate = Engine.MakePrefab(Scenes.Make("Splash", null));
		sensor.removeOnExit = true;
		Run(0.1f);
		InLevel.Touch("Sensor");
		Run(0.1f);
		Assert.NotNull(target.GetComponent(typeof(HintTexts)));
		// A clone of the prefab is made on entry, and with removeOnExit both it and the script go
		// on exit.
		Assert.NotNull(GameObject.Find("Splash(Clone)"));
		Exit(sensor, gh.max);
		Run(0.1f);
		Assert.Null(target.GetComponent(typeof(HintTexts)));
		Assert.Null(GameObject.Find("Splash(Clone)"));
		NoErrors();
	}

	[Fact]
	public void ASensorTakesAChildColliderForItsParentAndFiresOncePerStay()
	{
		GameObject cart = Scenes.Make("Cart", null, typeof(Rigidbody));
		GameObject front = Scenes.Make("Front", cart.transform, typeof(BoxCollider));
		GameObject back = Scenes.Make("Back", cart.transform, typeof(BoxCollider));
		Sensor sensor = (Sensor)Zone("Sensor", typeof(Sensor));
		sensor.prefabToCreate = Engine.MakePrefab(Scenes.Make("Splash", null, typeof(ParticleEmitter)));
		Engine.Step();
		Enter(sensor, front);
		Enter(sensor, back);
		// Front and back are children of one Rigidbody and count as the cart, so their two entries
		// make only one emitter.
		Assert.Single(UnityEngine.Object.FindObjectsOfType(typeof(ParticleEmitter)));
		// Without removeOnExit what was made stays, and the next entry makes another.
		Exit(sensor, front);
		// Front's exit ends the stay, so back's entry starts a new one, and a second emitter stays
		// beside the first.
		Enter(sensor, back);
		Engine.Step();
		Assert.Equal(2, UnityEngine.Object.FindObjectsOfType(typeof(ParticleEmitter)).Length);
		NoErrors();
	}

	[Fact]
	public void ATriggerPressesItsTargetForThePlayerOnlyOnceIfSoAndNotWhileTheTargetIsOff()
	{
		InLevel.Start();
		OnOffLaser laser = Laser("Laser");
		TriggerScript trigger = (TriggerScript)Zone("Trigger", typeof(TriggerScript));
		trigger.thingToActivate = laser.gameObject;
		trigger.oneTime = true;
		trigger.sound = new AudioClip("click", 0.2f);
		Run(0.1f);
		// A box is not the player, so the laser is not pressed.
		Enter(trigger, Body("Box", null, Vector3.zero));
		laser.gameObject.active = false;
		InLevel.Touch("Trigger");
		// While the laser was inactive the touch did nothing, and it did not use up oneTime.
		laser.gameObject.active = true;
		Assert.False(laser.shoot);
		InLevel.Touch("Trigger");
		Assert.True(laser.shoot);
		laser.shoot = false;
		// Because oneTime is set, a further press from the player is ignored.
		InLevel.Touch("Trigger");
		Assert.False(laser.shoot);
		Run(0.5f);
		// The click sound played only for the one press.
		Assert.Single(AudioSource.played.FindAll(s => s.clip == trigger.sound));
		NoErrors();
	}

	[Fact]
	public void ATriggerForAnAssignedObjectAnswersItsExitTooSwappedOrAsAToggle()
	{
		InLevel.Start();
		OnOffLaser laser = Laser("Laser");
		laser.shoot = true;
		GameObject ball = Body("Ball", null, Vector3.zero);
		TriggerScript trigger = (TriggerScript)Zone("Trigger", typeof(TriggerScript));
		trigger.thingToActivate = laser.gameObject;
		trigger.whatShouldTriggerMe = ball;
		trigger.swapOnOff = trigger.triggerAgainOnExit = true;
		Run(0.1f);
		// With whatShouldTriggerMe set, Max's touch does nothing.
		InLevel.Touch("Trigger");
		Assert.True(laser.shoot);
		Enter(trigger, ball);
		// swapOnOff makes entry turn the laser off, and triggerAgainOnExit makes exit turn it back
		// on.
		Assert.False(laser.shoot);
		Exit(trigger, ball);
		Assert.True(laser.shoot);
		trigger.useOnActivate = true;
		// With useOnActivate set, entry and exit each toggle the laser, so it ends where it
		// started.
		Enter(trigger, ball);
		Assert.False(laser.shoot);
		Exit(trigger, ball);
		Assert.True(laser.shoot);
		NoErrors();
	}

	[Fact]
	public void AStayTriggerSendsItsMessageOnceEnoughLooseObjectsRestInIt()
	{
		InLevel.Start();
		OnOffLaser laser = Laser("Laser");
		StayTriggerScript stay = (StayTriggerScript)Zone("Scale", typeof(StayTriggerScript));
		stay.triggerThreshold = 2;
		stay.sendMessageOnTrigger = true;
		stay.messageReciever = laser;
		stay.messageString = "OnBtnDown";
		GameObject pinned = Body("Pinned", null, Vector3.zero, typeof(ObjectAttributes));
		pinned.rigidbody.isKinematic = true;
		Run(0.1f);
		// The kinematic object and the plain one do not count toward the threshold. Only the loose
		// ObjectAttributes box does, giving 1 of 2.
		Enter(stay, pinned);
		Enter(stay, Body("Plain", null, Vector3.zero));
		GameObject box = Body("Box", null, Vector3.zero, typeof(ObjectAttributes));
		Enter(stay, box);
		stay.SendMessage("OnTriggerStay", box.collider);
		Run(0.1f);
		Assert.False(laser.shoot);
		// Box2 brings the count to 2, and the next stay sends OnBtnDown to the laser.
		Enter(stay, Body("Box2", null, Vector3.zero, typeof(ObjectAttributes)));
		stay.SendMessage("OnTriggerStay", box.collider);
		Run(0.1f);
		Assert.True(laser.shoot);
		NoErrors();
	}

	[Fact]
	public void AStayTriggerCountsItsTargetAndTakesOffOnlyWhatItCounted()
	{
		StayTriggerScript forTarget = (StayTriggerScript)Zone("ForTarget", typeof(StayTriggerScript));
		StayTriggerScript loose = (StayTriggerScript)Zone("Loose", typeof(StayTriggerScript));
		GameObject ball = Body("Ball", null, Vector3.zero), pinned = Body("Pinned", null, Vector3.zero);
		forTarget.useTarget = true;
		forTarget.target = ball.transform;
		pinned.rigidbody.isKinematic = true;
		Run(0.1f);
		Enter(forTarget, ball);
		forTarget.SendMessage("OnTriggerStay", ball.collider);
		// With useTarget set, only the ball counts, and its entry and stay activate forTarget.
		Assert.True(forTarget.activated);
		Enter(loose, pinned);
		// The pinned object was never counted, so its exit does not lower the count, and the box
		// alone then activates loose.
		Exit(loose, pinned);
		GameObject box = Body("Box", null, Vector3.zero, typeof(ObjectAttributes));
		Enter(loose, box);
		loose.SendMessage("OnTriggerStay", box.collider);
		Assert.True(loose.activated);
		NoErrors();
	}

	[Fact]
	public void TwoTimedTriggersHitWithinTheirTimeTurnTheObjectIntoTheSecret()
	{
		InLevel.Start();
		GameObject ball = Body("Ball", null, new Vector3(300, 50, 0));
		TimedTrigger first = (TimedTrigger)Zone("Timed1", typeof(TimedTrigger));
		TimedTrigger second = (TimedTrigger)Zone("Timed2", typeof(TimedTrigger));
		first.triggerObject = second.triggerObject = ball;
		first.triggerResetTime = second.triggerResetTime = 1;
		TimedTriggerListener listener = (TimedTriggerListener)Scenes.Make("Listener", null, typeof(TimedTriggerListener)).GetComponent(typeof(TimedTriggerListener));
		listener.trigger1 = first;
		listener.trigger2 = second;
		listener.target = ball;
		GameObject secret = listener.replacer = Body("Secret", null, Vector3.zero);
		listener.particles = Engine.MakePrefab(Scenes.Make("Sparkle", null, typeof(ParticleEmitter)));
		Run(0.1f);
		Assert.False(secret.active);
		Enter(first, ball);
		// 1.5 seconds is past the 1-second reset, so this pair of hits does not count.
		Run(1.5f);
		Enter(second, ball);
		Run(0.1f);
		Assert.False(secret.active);
		// This hit comes 0.1 seconds after the second trigger's hit, within both resets.
		Enter(first, ball);
		ball.rigidbody.velocity = new Vector3(5, 0, 0);
		Run(0.1f);
		Assert.True(secret.active);
		// The secret takes the ball's place and velocity, and the ball, the first trigger and the
		// listener are destroyed.
		Assert.Equal(new Vector3(300, 50, 0), secret.transform.position);
		Assert.Equal(new Vector3(5, 0, 0), secret.rigidbody.velocity);
		Assert.NotNull(UnityEngine.Object.FindObjectOfType(typeof(ParticleEmitter)));
		Assert.True(ball == null && first == null && listener == null);
		NoErrors();
	}

	[Fact]
	public void AToggleRunTriggerSwitchesTheTweakersWhileItsTargetIsInsideOrSlowsAndSwitchesTheTarget()
	{
		GameObject ball = Body("Ball", null, Vector3.zero, typeof(PhysicsTweaker));
		PhysicsTweaker wheel = (PhysicsTweaker)Body("Wheel", null, Vector3.zero, typeof(PhysicsTweaker)).GetComponent(typeof(PhysicsTweaker));
		ToggleRunTrigger toggle = (ToggleRunTrigger)Zone("Toggle", typeof(ToggleRunTrigger));
		toggle.target = ball;
		toggle.toggle = true;
		toggle.runObjects = new GameObject[] { wheel.gameObject };
		ToggleRunTrigger slow = (ToggleRunTrigger)Zone("Slow", typeof(ToggleRunTrigger));
		slow.target = ball;
		slow.runObjects = new GameObject[0];
		Engine.Step();
		// The wheel is not the target, so its entry changes nothing.
		Enter(toggle, wheel.gameObject);
		Assert.False(wheel.run);
		Enter(toggle, ball);
		// With toggle set, the wheel runs only while the ball is inside.
		Assert.True(wheel.run);
		Exit(toggle, ball);
		Assert.False(wheel.run);
		ball.rigidbody.velocity = new Vector3(40, 0, 0);
		Enter(slow, ball);
		// Without toggle, entry cuts the ball's speed from 40 to 10 and sets the ball's own
		// tweaker running.
		Assert.Equal(new Vector3(10, 0, 0), ball.rigidbody.velocity);
		Assert.True(((PhysicsTweaker)ball.GetComponent(typeof(PhysicsTweaker))).run);
		NoErrors();
	}

	[Fact]
	public void ADelayedCallWaitsOnRealTimeOrOnGameTimeAndIsDroppedForAnInactiveTarget()
	{
		InLevel.Start();
		OnOffLaser real = Laser("Real"), game = Laser("Game"), off = Laser("Off");
		Run(0.1f);
		InLevel.Press("Pause");
		// With true the call waits on real time and fires while paused, and with false it waits on
		// game time.
		Tools.Invoke("OnBtnDown", 0.5f, real.gameObject, true);
		Tools.Invoke("OnBtnDown", 0.5f, game.gameObject, false);
		Tools.Invoke("OnBtnDown", 0.5f, off.gameObject);
		off.gameObject.active = false;
		Run(1);
		Assert.True(real.shoot);
		Assert.False(game.shoot);
		off.gameObject.active = true;
		InLevel.Press("Pause");
		Run(1);
		Assert.True(game.shoot);
		// The call for Off was dropped because its target was inactive when it came due, even
		// though that target is active again now.
		Assert.False(off.shoot);
		// No DelayedCall is left on Tools.instance once all three calls are done or dropped.
		Assert.Null(Tools.instance.GetComponent(typeof(DelayedCall)));
		NoErrors();
	}

	[Fact]
	public void ASoundTriggerPlaysOnceForItsObjectUntilMaxDiesAndAResetTriggerResetsItsDoorForMax()
	{
		GameHandler gh = InLevel.Start();
		SoundTrigger sound = (SoundTrigger)Zone("SoundZone", typeof(SoundTrigger));
		sound.TriggerObject = "Max";
		sound.sound = new AudioClip("gong", 1);
		LerpBoDoorScript door = (LerpBoDoorScript)Scenes.Make("Door", Scenes.Make("DoorFrame", null).transform, typeof(LerpBoDoorScript)).GetComponent(typeof(LerpBoDoorScript));
		door.openPosition1 = new Vector3(0, 30, 0);
		door.posResetOnEnable = true;
		ResetTriggerScript_VIP_LVL15 reset = (ResetTriggerScript_VIP_LVL15)Zone("ResetZone", typeof(ResetTriggerScript_VIP_LVL15));
		reset.gooToReset = door;
		Run(0.1f);
		door.SendMessage("OnBtnDown");
		Run(1);
		Enter(reset, Body("Box", null, Vector3.zero));
		// A box in the reset zone or the sound zone changes nothing.
		Enter(sound, GameObject.Find("Box"));
		Assert.NotEqual(Vector3.zero, door.transform.localPosition);
		InLevel.Touch("ResetZone");
		// Max in the reset zone puts the opened door back at local zero and closes it.
		Assert.Equal(Vector3.zero, door.transform.localPosition);
		Assert.False(door.open);

		InLevel.Touch("SoundZone");
		Run(0.5f);
		InLevel.Touch("SoundZone");
		Run(0.5f);
		// Two touches half a second apart play the gong only once.
		Assert.Single(AudioSource.played.FindAll(s => s.clip == sound.sound));
		gh.max.SendMessage("OnDeath");
		Run(0.1f);
		InLevel.Touch("SoundZone");
		Run(0.5f);
		// After Max dies the trigger plays again.
		Assert.Equal(2, AudioSource.played.FindAll(s => s.clip == sound.sound).Count);
		NoErrors();
	}
}
