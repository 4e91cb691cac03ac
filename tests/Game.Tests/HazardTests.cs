/*
 * Tests for the level's hazards: volcano, falling rocks, sinking ship, pirate ship, flying saucer,
 * cauldron, lava, toxic waste, steam and rain. Each test first starts the level through
 * InLevel.Start. It then builds its fixtures with Scenes.Make and the helpers here, advances game
 * time in 20 ms frames with Run, and asserts on emitters, camera targets, played clips and
 * transforms. Most tests end with NoErrors, so a script exception fails them even when every
 * assertion holds. The asserted times add up along each test, so changing one Run changes what the
 * later checks see.
 */
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

public class HazardTests : Host
{
	static ParticleEmitter Emitter(string name, Transform parent)
	{
		return (ParticleEmitter)Scenes.Make(name, parent, typeof(ParticleEmitter)).GetComponent(typeof(ParticleEmitter));
	}

	static Object[] Rocks()
	{
		// Counts only VolcanoStone objects in the scene. The tests rely on the rock prefab not
		// being counted, because Assert.Empty passes while the prefab already exists.
		return Object.FindObjectsOfType(typeof(VolcanoStone));
	}

	// The volcano of the level: its eruption sound, three emitters, a rock prefab that breaks on its
	// second hit, and the camera rig it pans.
	static Volcano MakeVolcano()
	{
		// GameHandler.instance is read further down, so a level must already be started before
		// this is called.
		GameObject go = Scenes.Make("Volcano", null, typeof(AudioSource), typeof(Audio), typeof(Volcano));
		go.transform.position = new Vector3(200, 20, 0);
		go.audio.clip = new AudioClip("eruption", 3);
		// Without playOnAwake, Played on this clip turns true only after an eruption has started.
		go.audio.playOnAwake = false;
		Audio sound = (Audio)go.GetComponent(typeof(Audio));
		sound.looping = false;
		sound.externalControl = true;
		Volcano volcano = (Volcano)go.GetComponent(typeof(Volcano));
		volcano.particleBeam = Emitter("Beam", go.transform).gameObject;
		volcano.particleBeamSmall = Emitter("BeamSmall", go.transform).gameObject;
		volcano.particleDebris = Emitter("Debris", go.transform).gameObject;
		volcano.camera = GameHandler.instance.camScroller.gameObject;
		volcano.eruptInterval = 10;
		volcano.numberOfRocks = 3;
		volcano.RockLife = 2;
		volcano.spawnVelocity = new Vector3(0, 100, 0);
		volcano.velocityDeviation = 20;
		// Only the prefab made from this object goes to the volcano, so erupted rocks are copies
		// that carry these clips and the explosion prefab.
		GameObject rock = Scenes.Make("Rock", null, typeof(Rigidbody), typeof(BoxCollider), typeof(AudioSource), typeof(VolcanoStone));
		VolcanoStone stone = (VolcanoStone)rock.GetComponent(typeof(VolcanoStone));
		rock.audio.clip = new AudioClip("rockFall", 2);
		rock.audio.playOnAwake = false;
		stone.rockCol = new AudioClip("rockHit", 0.5f);
		stone.rockDestroy = new AudioClip("rockBreak", 0.5f);
		stone.explosion = Engine.MakePrefab(new GameObject("RockExplosion"));
		volcano.rock = Engine.MakePrefab(rock);
		return volcano;
	}

	static VolcanoTrigger Trigger(Volcano volcano)
	{
		// Every trigger is a box collider set as a trigger, pointing back at the volcano it
		// starts.
		VolcanoTrigger trigger = (VolcanoTrigger)Scenes.Make("VolcanoTrigger", null, typeof(BoxCollider), typeof(VolcanoTrigger)).GetComponent(typeof(VolcanoTrigger));
		trigger.collider.isTrigger = true;
		trigger.parentGO = volcano.gameObject;
		return trigger;
	}

	[Fact]
	public void MaxAtTheVolcanoPansTheCameraAndItEruptsRocks()
	{
		GameHandler gh = InLevel.Start();
		Volcano volcano = MakeVolcano();
		VolcanoTrigger trigger = Trigger(volcano);
		// Waiting 0.3 s first shows that the volcano does nothing until Max reaches the trigger.
		Run(0.3f);
		Assert.False(volcano.particleBeam.particleEmitter.emit || Played(volcano.audio.clip));
		trigger.SendMessage("OnTriggerEnter", gh.max.collider);
		Run(0.1f);
		Assert.Same(volcano.transform, gh.camScroller.target);
		Assert.True(Played(volcano.audio.clip));
		// Time since entry is now 1.6 s: both beams emit, but there is no debris and there are no
		// rocks yet.
		Run(1.5f);
		Assert.True(volcano.particleBeam.particleEmitter.emit && volcano.particleBeamSmall.particleEmitter.emit);
		Assert.False(volcano.particleDebris.particleEmitter.emit);
		Assert.Empty(Rocks());
		// At 2.2 s the three rocks (numberOfRocks) have spawned at the volcano's x of 200.
		Run(0.6f);
		Object[] rocks = Rocks();
		Assert.Equal(3, rocks.Length);
		foreach (VolcanoStone rock in rocks)
		{
			Assert.Equal(200, rock.transform.position.x);
			// The test accepts a vertical speed of 90 to 110 around the 100 of spawnVelocity.
			Assert.InRange(rock.rigidbody.velocity.y, 90, 110);
			Assert.Equal(2, rock.rockLife);
		}
		Assert.False(volcano.particleDebris.particleEmitter.emit);
		// Debris starts later than the rocks, between 2.2 s and 2.4 s.
		Run(0.2f);
		Assert.True(volcano.particleDebris.particleEmitter.emit);
		// By 3.6 s the eruption is over: the camera is back on Max and no emitters run.
		Run(1.2f);
		Assert.Same(gh.max.transform, gh.camScroller.target);
		Assert.False(volcano.particleBeam.particleEmitter.emit || volcano.particleDebris.particleEmitter.emit);
		NoErrors();
	}

	[Fact]
	public void TheVolcanoWaitsToBeActiveStartsOnceAndRepeatsFromTheCraterUntilSwitchedOff()
	{
		GameHandler gh = InLevel.Start();
		Volcano volcano = MakeVolcano();
		// With an interval of 4 s, two eruptions fit into the 4 s run below.
		volcano.eruptInterval = 4;
		VolcanoTrigger trigger = Trigger(volcano);
		Run(0.1f);
		volcano.gameObject.active = false;
		// This entry happens while the volcano is inactive, and the next one comes from the
		// Ledge's collider rather than Max's, so neither starts an eruption, as the empty rock
		// list after 2.5 s shows.
		trigger.SendMessage("OnTriggerEnter", gh.max.collider);
		volcano.gameObject.active = true;
		trigger.SendMessage("OnTriggerEnter", GameObject.Find("Ledge").collider);
		Run(2.5f);
		Assert.Empty(Rocks());
		trigger.SendMessage("OnTriggerEnter", gh.max.collider);
		Run(2.1f);
		// A second entry 2.1 s after the first does not start a new cycle.
		trigger.SendMessage("OnTriggerEnter", gh.max.collider);
		Run(4);
		Object[] rocks = Rocks();
		// Six rocks means exactly two eruptions of three.
		Assert.Equal(6, rocks.Length);
		foreach (VolcanoStone rock in rocks)
			Assert.Contains(rock.transform.position.y, new float[] { 20, 30, 40 });
		Assert.True(volcano.particleBeam.particleEmitter.emit);
		volcano.gameObject.active = false;
		// Deactivating the volcano stops both beams right away, and the 5 s that follow add no
		// rocks.
		Assert.False(volcano.particleBeam.particleEmitter.emit || volcano.particleBeamSmall.particleEmitter.emit);
		Run(5);
		Assert.Equal(6, Rocks().Length);
		NoErrors();
	}

	[Fact]
	public void AFallingRockSoundsAndBreaksOnItsLastHit()
	{
		GameHandler gh = InLevel.Start();
		Volcano volcano = MakeVolcano();
		GameObject rock = (GameObject)Object.Instantiate(volcano.rock);
		VolcanoStone stone = (VolcanoStone)rock.GetComponent(typeof(VolcanoStone));
		stone.rockLife = 2;
		// At a fall speed of 40 the rock stays quiet; at 60 its falling clip plays, and only once
		// over the next two frames.
		rock.rigidbody.velocity = new Vector3(0, -40, 0);
		Run(0.1f);
		Assert.False(rock.audio.isPlaying);
		rock.rigidbody.velocity = new Vector3(0, -60, 0);
		Run(0.2f);
		Assert.Equal(1, AudioSource.played.FindAll(s => s.clip == rock.audio.clip).Count);
		Collision hit = new Collision(rock.collider, GameObject.Find("Ground").collider, new Vector3(0, -60, 0));
		// rockLife 2 means the first hit only plays rockCol and the rock survives, and the second
		// hit destroys it.
		rock.SendMessage("OnCollisionEnter", hit);
		Run(0.4f);
		Assert.True(Played(stone.rockCol));
		// The comparisons with null use Unity's overloaded equality, which is true once the object
		// has been destroyed.
		Assert.True(rock != null);
		rock.SendMessage("OnCollisionEnter", hit);
		Run(0.4f);
		Assert.True(rock == null);
		// Instantiate names copies with the "(Clone)" suffix, which is how the explosion is found.
		Assert.NotNull(GameObject.Find("RockExplosion(Clone)"));
		Assert.True(Played(stone.rockDestroy));
		NoErrors();
	}

	// A monster dummy that laughs, loads the cannon, runs off right and puffs away 12 s after its start.
	static GameObject MonsterDummy()
	{
		GameObject go = Scenes.Make("MonsterDummy", null, typeof(Rigidbody), typeof(BoxCollider), typeof(ConfigurableJoint), typeof(AudioSource), typeof(Audio), typeof(MonsterDummyScript));
		Scenes.Make("MonsterTrigger", go.transform, typeof(BoxCollider), typeof(MonsterTrigger));
		MonsterDummyScript dummy = (MonsterDummyScript)go.GetComponent(typeof(MonsterDummyScript));
		dummy.monsterLaughSounds = new AudioClip[] { new AudioClip("laugh", 1) };
		dummy.monsterRunSound = new AudioClip("monsterRun", 1);
		dummy.puffParticlesPrefab = Engine.MakePrefab(new GameObject("Puff"));
		dummy.actionState = MonsterDummyScript.States.LOAD_CANNON;
		dummy.beforeActionIdleTime = dummy.animationTime = dummy.afterActionIdleTime = 1;
		dummy.fleeTime = 9;
		dummy.runDir = 1;
		return go;
	}

	[Fact]
	public void MaxAtTheShipFiresTheCannonSinksTheShipAndGetsTheCameraBack()
	{
		GameHandler gh = InLevel.Start();
		ShipSinker sinker = (ShipSinker)Scenes.Make("ShipSinker", null, typeof(BoxCollider), typeof(CameraTargetAttributes), typeof(ShipSinker)).GetComponent(typeof(ShipSinker));
		sinker.monster = MonsterDummy();
		sinker.sinkingShip = Scenes.Make("Ship", null);
		sinker.cannonBall = Scenes.Make("CannonBall", null);
		// The cannon ball starts inactive so that the firing shows up as its activation.
		sinker.cannonBall.active = false;
		sinker.watchSinkingShip = Scenes.Make("WatchShip", null, typeof(CameraTargetAttributes));
		sinker.sinkingShipSound = new AudioClip("shipSinking", 4);
		sinker.sinkRotation = -30;
		sinker.rotationTime = 2;
		sinker.pickupHolder = Scenes.Make("ShipPickups", null);
		GameObject pickup = Scenes.Make("Pickup", sinker.pickupHolder.transform);
		Transform ship = sinker.sinkingShip.transform;
		Run(0.1f);
		sinker.SendMessage("OnTriggerEnter", gh.max.collider);
		Run(0.1f);
		Assert.Same(sinker.cannonBall.transform, gh.camScroller.target);
		// After 3.1 s the cannon has fired and the ship's pickups are hidden.
		Run(3);
		Assert.True(sinker.cannonBall.active);
		Assert.False(pickup.active);
		// Five seconds later the camera watches the ship and the sinking sound has played.
		Run(5);
		Assert.Same(sinker.watchSinkingShip.transform, gh.camScroller.target);
		Assert.True(Played(sinker.sinkingShipSound));
		Run(2.2f);
		// A sinkRotation of -30 reads back as about 330, because eulerAngles reports angles in the
		// range 0 to 360.
		Assert.InRange(ship.eulerAngles.z, 329, 331);
		Assert.Same(sinker.monster.transform, gh.camScroller.target);
		Assert.True(pickup.active);
		Run(2);
		// Within the next 2 s the sinker has destroyed itself. One second later the camera is back
		// on Max and the ship keeps its sunk angle.
		Assert.True(sinker == null);
		Run(1);
		Assert.Same(gh.max.transform, gh.camScroller.target);
		Assert.InRange(ship.eulerAngles.z, 329, 331);
		NoErrors();
	}

	[Fact]
	public void ThePirateShipRocksASmallAngleEitherWayAndHoldsWhileFrozen()
	{
		GameHandler gh = InLevel.Start();
		PirateShip ship = (PirateShip)Scenes.Make("PirateShip", null, typeof(PirateShip)).GetComponent(typeof(PirateShip));
		ship.rotSpeed = 0.005f;
		float low = 0, high = 0;
		// Steps single 20 ms frames for one second, so the extremes are sampled every frame.
		for (int i = 0; i < 50; i++)
		{
			Engine.Step(0.02f);
			// rotation.z is a quaternion component, not an angle. Limits of ±0.02 to ±0.023 match
			// a tilt of about 2.3 to 2.6 degrees each way.
			low = Mathf.Min(low, ship.transform.rotation.z);
			high = Mathf.Max(high, ship.transform.rotation.z);
		}
		Assert.InRange(low, -0.023f, -0.02f);
		Assert.InRange(high, 0.02f, 0.023f);
		// The first Freeze call freezes the game, and the rotation must then stay exactly the
		// same.
		gh.Freeze();
		Quaternion held = ship.transform.rotation;
		Run(0.5f);
		Assert.Equal(held, ship.transform.rotation);
		NoErrors();
	}

	[Fact]
	public void TheFlyingSaucerFliesToItsEndAndBackTurningAtEachEnd()
	{
		InLevel.Start();
		// The saucer sits under a path object, so localPosition measures its travel from the start
		// at x 100.
		FlyingSaucerScript saucer = (FlyingSaucerScript)Scenes.Make("FlyingSaucer", Scenes.Make("SaucerPath", null).transform, typeof(FlyingSaucerScript)).GetComponent(typeof(FlyingSaucerScript));
		saucer.transform.parent.position = new Vector3(100, 50, 0);
		saucer.endPositionX = 40;
		saucer.movementSpeed = 0.5f;
		Run(1);
		// The saucer was measured here at about 20 units a second.
		Assert.InRange(saucer.transform.position.x, 118, 122);
		Assert.Equal(50, saucer.transform.position.y);
		Run(1.5f);
		// It reaches 40 at 2 s and turns round (yaw 180), so at 2.5 s it is back at about 30.
		Assert.InRange(saucer.transform.localPosition.x, 27, 33);
		Assert.InRange(saucer.transform.eulerAngles.y, 179, 181);
		Run(2);
		// At 4 s it is back at 0 and turns again (yaw near 0), so at 4.5 s it is at about 10.
		Assert.InRange(saucer.transform.localPosition.x, 7, 13);
		Assert.True(saucer.transform.eulerAngles.y < 1 || saucer.transform.eulerAngles.y > 359);
		NoErrors();
	}

	[Fact]
	public void TheCauldronGlowsRedBelowItsColdHeightAndCoolsAbove()
	{
		InLevel.Start();
		GameObject holder = Scenes.Make("CauldronPlatform", null);
		holder.transform.position = new Vector3(0, 10, 0);
		RedHotCauldron cauldron = (RedHotCauldron)Scenes.Make("Cauldron", holder.transform, typeof(MeshRenderer), typeof(RedHotCauldron)).GetComponent(typeof(RedHotCauldron));
		// The check reads the renderer's material and compares it with this shared colour.
		cauldron.renderer.sharedMaterial.color = Color.blue;
		Run(0.1f);
		Assert.Equal(Color.blue, cauldron.renderer.material.color);
		// The colour is red at y -5 and the original colour at y 5 and y 10, so the cold height
		// lies between -5 and 5.
		holder.transform.position = new Vector3(0, -5, 0);
		Run(0.1f);
		Assert.Equal(cauldron.redHotColour, cauldron.renderer.material.color);
		holder.transform.position = new Vector3(0, 5, 0);
		Run(0.1f);
		Assert.Equal(Color.blue, cauldron.renderer.material.color);
		NoErrors();
	}

	[Fact]
	public void TimedLavaTogglesItsOwnEmitterEachIntervalOnGameTime()
	{
		GameHandler gh = InLevel.Start();
		TimedLava lava = (TimedLava)Scenes.Make("Lava", null, typeof(ParticleEmitter), typeof(TimedLava)).GetComponent(typeof(TimedLava));
		lava.intervalLength = 1;
		// With a 1 s interval the emitter is on at 0.5 s and off at 1.1 s.
		Run(0.5f);
		Assert.True(lava.particleEmitter.emit);
		Run(0.6f);
		Assert.False(lava.particleEmitter.emit);
		// The second Freeze call resumes play. The 2 frozen seconds are not counted, so 1 s later
		// (2.1 s of game time) the emitter is on again.
		gh.Freeze();
		Run(2);
		Assert.False(lava.particleEmitter.emit);
		gh.Freeze();
		Run(1);
		Assert.True(lava.particleEmitter.emit);
		NoErrors();
	}

	// A zone that Max walks into, sending OnBtnDown (or OnActivate) to the target.
	static void Button(GameObject target, bool useOnActivate)
	{
		TriggerScript button = (TriggerScript)Scenes.Make("Button", null, typeof(BoxCollider), typeof(TriggerScript)).GetComponent(typeof(TriggerScript));
		button.thingToActivate = target;
		button.useOnActivate = useOnActivate;
		// One frame lets the trigger start before Max enters it.
		Run(0.1f);
		button.SendMessage("OnTriggerEnter", GameHandler.instance.max.collider);
	}

	[Fact]
	public void ButtonsStartToxicWasteAndFlipParticlesAndMaxsRespawnStopsTheWaste()
	{
		GameHandler gh = InLevel.Start();
		ToxicWasteActivator waste = (ToxicWasteActivator)Scenes.Make("ToxicWaste", null, typeof(ToxicWasteActivator)).GetComponent(typeof(ToxicWasteActivator));
		waste.particleSystem = Emitter("Waste", waste.transform).gameObject;
		waste.particleSystem.particleEmitter.emit = false;
		OnActivateParticleController steam = (OnActivateParticleController)Scenes.Make("Steam", null, typeof(ParticleEmitter), typeof(OnActivateParticleController)).GetComponent(typeof(OnActivateParticleController));
		// Without useOnActivate the button sends OnBtnDown, which turns the waste on.
		Button(waste.gameObject, false);
		Button(steam.gameObject, true);
		Run(0.1f);
		Assert.True(waste.particleSystem.particleEmitter.emit);
		// Each OnActivate flips the steam emitter: the first leaves it off, the second turns it
		// on.
		Assert.False(steam.particleEmitter.emit);
		Button(steam.gameObject, true);
		Assert.True(steam.particleEmitter.emit);
		// Max's death stops the waste within 3 s.
		gh.max.SendMessage("OnDeath");
		Run(3);
		Assert.False(waste.particleSystem.particleEmitter.emit);
		NoErrors();
	}

	// Rain falling along its x axis to a target 100 away, at 70 units a second.
	static RainRaycast Rain()
	{
		GameObject go = Scenes.Make("Rain", null, typeof(RainRaycast));
		// The rain starts at x 1000 and y 100, level with the boxes that Box places.
		go.transform.position = new Vector3(1000, 100, 0);
		RainRaycast rain = (RainRaycast)go.GetComponent(typeof(RainRaycast));
		rain.laserGraphic = Scenes.Make("RainGraphic", go.transform, typeof(MeshRenderer)).transform;
		rain.laserTarget = Scenes.Make("RainTarget", go.transform).transform;
		rain.laserSparks = Scenes.Make("Splash", go.transform).transform;
		rain.laserRange = 100;
		// A speed range of (1, 1) leaves no random spread in the growth speed.
		rain.rainSpeedRange = new Vector2(1, 1);
		rain.shoot = true;
		return rain;
	}

	static CharacterHealthManager Box(float x, bool kinematic)
	{
		GameObject go = Scenes.Make("Box", null, typeof(Rigidbody), typeof(BoxCollider), typeof(CharacterHealthManager));
		go.transform.position = new Vector3(x, 100, 0);
		((BoxCollider)go.collider).size = new Vector3(10, 10, 10);
		go.rigidbody.isKinematic = kinematic;
		return (CharacterHealthManager)go.GetComponent(typeof(CharacterHealthManager));
	}

	[Fact]
	public void RainGrowsToTheFirstObstacleShrinksAtOnceAndHurtsLooseBodiesOnly()
	{
		InLevel.Start();
		RainRaycast rain = Rain();
		GameObject zone = Scenes.Make("Zone", null, typeof(BoxCollider));
		zone.transform.position = new Vector3(1020, 100, 0);
		// A collider on the Triggers layer does not stop the rain, which grows past this zone at x
		// 1020.
		zone.layer = LayerMask.NameToLayer("Triggers");
		CharacterHealthManager fixedBox = Box(1050, true);
		Run(0.2f);
		// After 0.2 s the rain has covered about 14 units, a scale near 1.4, at 10 units per scale
		// step.
		Assert.InRange(rain.laserGraphic.localScale.y, 0.5f, 1.5f);
		Run(1);
		// The box at 1050 is 10 wide, so its face is at 1045: 45 units gives scale 4.5 and the
		// splash lands at x 1045.
		Assert.Equal(4.5f, rain.laserGraphic.localScale.y, 3);
		Assert.Equal(1045, rain.laserSparks.position.x, 3);
		// The kinematic box at the end of the rain is not hurt.
		Assert.Equal(100, fixedBox.hpCurrent);
		CharacterHealthManager looseBox = Box(1030, false);
		Run(0.04f);
		// The loose box's face at 1025 cuts the rain to 2.5 within two frames, and that box loses
		// health.
		Assert.Equal(2.5f, rain.laserGraphic.localScale.y, 3);
		Assert.True(looseBox.hpCurrent < 100);
		NoErrors();
	}

	[Fact]
	public void RainSwitchesByButtonAndActivationHoldsWhileFrozenAndResetsWhenDisabled()
	{
		GameHandler gh = InLevel.Start();
		RainRaycast rain = Rain();
		Box(1050, true);
		Run(0.2f);
		rain.SendMessage("OnBtnUp");
		Run(0.1f);
		// OnBtnUp hides both the rain graphic and the splash.
		Assert.False(rain.laserGraphic.gameObject.active || rain.laserSparks.gameObject.active);
		rain.SendMessage("OnActivate");
		Run(0.1f);
		Assert.True(rain.laserGraphic.gameObject.active);
		// While frozen, the rain's length does not change.
		gh.Freeze();
		Vector3 held = rain.laserGraphic.localScale;
		Run(0.5f);
		Assert.Equal(held, rain.laserGraphic.localScale);
		gh.Freeze();
		rain.SendMessage("OnActivate");
		rain.enabled = false;
		// After another OnActivate and disabling the script, shoot reads true again.
		Assert.True(rain.shoot);
		NoErrors();
	}
}
