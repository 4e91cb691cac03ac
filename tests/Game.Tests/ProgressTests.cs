/*
 * Checks level progress in a scripted engine: pickups and secrets counted on the HUD, checkpoints
 * that commit them, hazards and death triggers that kill, things that respawn or reset, spawners,
 * the checkpoint rocket, the photo secret, the secret pop-up and the pickup animator. The helpers
 * build scene objects with chosen components, send the contact messages the physics would send,
 * and tap arrow-key codes. Most tests start a level through InLevel, drive it with direct messages
 * and by advancing time with Run or Engine.Step, then assert on the resulting state. Each test
 * ends with NoErrors.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class ProgressTests : Host
{
	/// <summary>Counts the OnDeath messages its object gets.</summary>
	public class DeathCount : MonoBehaviour
	{
		/// <summary>
		/// Incremented only by OnDeath. Tests attach this beside other components, so each object
		/// keeps its own count and the totals show exactly who received the message.
		/// </summary>
		public int deaths;

		/// <summary>
		/// Takes no parameters, so it is reached by name through SendMessage("OnDeath"), the same
		/// way hazards and the tests deliver it.
		/// </summary>
		void OnDeath()
		{
			deaths++;
		}
	}

	/// <summary>
	/// Makes an unparented object with the given components and places it in world space. It
	/// returns the object rather than a component, so callers fetch the component they need with
	/// GetComponent.
	/// </summary>
	static GameObject Put(string name, Vector3 position, params System.Type[] components)
	{
		GameObject go = Scenes.Make(name, null, components);
		go.transform.position = position;
		return go;
	}

	/// <summary>Where the scene's objects of that name are.</summary>
	static List<Vector3> Where(string name)
	{
		// Positions of every Transform whose name matches exactly. Clones must be searched as
		// "Name(Clone)". An empty list means no such object is left, which the tests use to check
		// destruction.
		List<Vector3> found = new List<Vector3>();
		foreach (Transform t in Object.FindObjectsOfType(typeof(Transform)))
			if (t.name == name)
				found.Add(t.position);
		return found;
	}

	/// <summary>A checkpoint as the level holds one: a trigger box with its spawn point above it.</summary>
	static CheckpointTrigger Checkpoint(string name, float x)
	{
		// The box sits at height 10. Its child SpawnPoint is one unit up in local space, so it
		// lands at (x, 11, 0) in world space.
		GameObject go = Put(name, new Vector3(x, 10, 0), typeof(BoxCollider), typeof(CheckpointTrigger));
		// Marked as a trigger so that Max passing through counts as a trigger contact rather than
		// a collision.
		go.collider.isTrigger = true;
		Scenes.Make("SpawnPoint", go.transform).transform.localPosition = Vector3.up;
		return (CheckpointTrigger)go.GetComponent(typeof(CheckpointTrigger));
	}

	static Pickup PickupAt(float x)
	{
		// Pickups stand at height 5 with a sphere collider that this helper leaves as a
		// non-trigger. Whether a contact counts is decided by the Pickup component.
		return (Pickup)Put("Pickup", new Vector3(x, 5, 0), typeof(SphereCollider), typeof(Pickup)).GetComponent(typeof(Pickup));
	}

	/// <summary>The physics reports a contact of the victim with the hazard, as a collision or a trigger.</summary>
	static void Contact(string message, Component hazard, GameObject victim)
	{
		// A collision receives a Collision built from the hazard's collider and the victim's. A
		// trigger message receives only the victim's collider. SendMessage on a component reaches
		// every component on its object, so passing a Transform or another component works the
		// same way.
		if (message == "OnCollisionEnter")
			hazard.SendMessage(message, new Collision(hazard.collider, victim.collider, Vector3.zero));
		else
			hazard.SendMessage(message, victim.collider);
	}

	/// <summary>Taps a direction code on the arrow keys: L, R, U, D.</summary>
	static void Code(string keys)
	{
		// Each letter holds one axis for one step, then releases both axes for a step, so repeated
		// letters register as separate taps. U and D use Vertical and the rest use Horizontal. L
		// and D give -1 and anything else +1. "RRDRRLR" takes 14 steps.
		foreach (char c in keys)
		{
			Input.SetAxis(c == 'U' || c == 'D' ? "Vertical" : "Horizontal", c == 'L' || c == 'D' ? -1 : 1);
			Engine.Step();
			Input.SetAxis("Horizontal", 0);
			Input.SetAxis("Vertical", 0);
			Engine.Step();
		}
	}

	[Fact]
	public void PickupsAndTheSecretAreCountedOnTheHudAndADeathHandsBackThoseNotCommitted()
	{
		GameHandler gh = InLevel.Start();
		Score score = gh.score;
		((SecretFeedback)score.secretFeedbackPrefab.GetComponent(typeof(SecretFeedback))).waitForTime = 1;
		Pickup pickup1 = (Pickup)GameObject.Find("Pickup1").GetComponent(typeof(Pickup));
		Pickup pickup2 = (Pickup)GameObject.Find("Pickup2").GetComponent(typeof(Pickup));
		InLevel.Touch("Pickup1");
		InLevel.Touch("Pickup2");
		// HUD text is taken/total. With both pickups taken, the bulb light is 1.
		Assert.Equal("2/2", score.hud.text);
		Assert.Equal(1, score.hud.lightInBulp);
		Assert.True(pickup1.taken && !pickup1.gameObject.active);

		// After 0.1 s the secret object is gone. Its pop-up shows the old count 0/1 until the wait
		// ends, then 1/1.
		InLevel.Touch("Secret1");
		Run(0.1f);
		Assert.Null(GameObject.Find("Secret1"));
		ChangeText count = (ChangeText)GameObject.Find("SecretFeedback(Clone)").GetComponentInChildren(typeof(ChangeText));
		Assert.Equal("0/1", count.text);
		Run(1);
		Assert.Equal("1/1", count.text);
		// The stored entry is the number at the end of the secret's name: "Secret1" gives 1, as
		// "Crystal7" gives 7 in a later test.
		Assert.Equal(new object[] { 1 }, score.secretsNameArr.ToArray());

		// Two sparks go into the holder so the check below can show the death emptying its
		// particles.
		score.AddSparkToHolder();
		score.AddSparkToHolder();
		gh.max.SendMessage("OnDeath"); // as a hazard sends it
		// Six seconds cover the death and the respawn.
		Run(6);
		// No checkpoint was touched, so both pickups were uncommitted and go back: the count is
		// 0/2 and both objects are active again.
		Assert.Equal("0/2", score.hud.text);
		Assert.Equal(0, score.hud.lightInBulp);
		Assert.Equal(0, score.hud.pickupHolder.particleEmitter.particleCount);
		Assert.True(!pickup1.taken && pickup1.gameObject.active && pickup2.gameObject.active);
		Assert.Equal(1, score.secrets); // the secret stays found
		// Each pickup lost leaves the HUD as a dummy with a sound, each a little lower.
		List<float> pitches = new List<float>();
		foreach (AudioSource.Sound s in AudioSource.played)
			if (s.clip == score.loosePickUpSound)
				pitches.Add(s.source.pitch);
		// Two lost pickups give two sounds at pitches 1 and 0.95, each one 0.05 lower than the one
		// before.
		Assert.Equal(new float[] { 1, 0.95f }, pitches.ToArray());
		// A returned pickup can be taken again.
		InLevel.Touch("Pickup1");
		Assert.Equal("1/2", score.hud.text);
		NoErrors();
	}

	[Fact]
	public void ACheckpointCommitsProgressADeadlyTouchRespawnsMaxThereWithTheLevelResetAndTheCodeJumpsAhead()
	{
		// These locals are declared outside the setup delegate so it can assign them while the
		// level is built.
		GameObject spikes = null, crate = null, litter = null;
		SoundTrigger gong = null;
		GameHandler gh = InLevel.StartWith(delegate
		{
			// A second checkpoint to the right at x 500, which the code below jumps to.
			Checkpoint("Checkpoint2", 500);
			spikes = Put("Spikes", new Vector3(350, 0, 0), typeof(BoxCollider), typeof(KillMax));
			// The crate's start is (320, 10, 0). It is moved and pushed later to show the reset
			// undoing both.
			crate = Put("Crate", new Vector3(320, 10, 0), typeof(BoxCollider), typeof(Rigidbody), typeof(ReSpawnWhenMaxDies));
			litter = Put("Litter", new Vector3(330, 5, 0), typeof(DestroyWhenMaxDies));
			gong = (SoundTrigger)Put("Gong", new Vector3(310, 10, 0), typeof(BoxCollider), typeof(SoundTrigger)).GetComponent(typeof(SoundTrigger));
			gong.TriggerObject = "Max";
			gong.sound = new AudioClip("gong", 1);
		});
		Score score = gh.score;
		Pickup pickup1 = (Pickup)GameObject.Find("Pickup1").GetComponent(typeof(Pickup));
		Pickup pickup2 = (Pickup)GameObject.Find("Pickup2").GetComponent(typeof(Pickup));
		InLevel.Touch("Pickup1");
		InLevel.Walk(300);
		// The level's own checkpoint at x 300 commits Pickup1, so the uncommitted count drops to
		// 0.
		InLevel.Touch("Checkpoint");
		// First ring of the gong, before any death.
		Contact("OnTriggerEnter", gong, gh.max);
		Assert.Equal(new Vector3(300, 10, 0), gh.spawnPoint); // one below the spawn point
		Assert.Equal(0, score.numUncommitedPickups);
		// Pickup2 is taken after the checkpoint, so it stays uncommitted and is lost on death.
		InLevel.Touch("Pickup2");
		crate.transform.position = new Vector3(340, 30, 0);
		crate.rigidbody.velocity = Vector3.right * 5;

		InLevel.Walk(350);
		Contact("OnCollisionEnter", spikes.transform, gh.max);
		Assert.Equal(MaxStates.States.DEAD, gh.maxScript.state.state);
		Run(6);
		// Respawn puts Max at x 300 on the ground at height 4.5, not at the stored spawn point's
		// height of 10.
		Assert.Equal(new Vector3(300, 4.5f, 0), gh.max.transform.position); // on the ground under the checkpoint
		Assert.False(gh.lockControls);
		// 1/2: the committed Pickup1 is kept and the uncommitted Pickup2 is handed back.
		Assert.Equal("1/2", score.hud.text);
		Assert.True(pickup1.taken);
		Assert.False(pickup2.taken);
		Assert.Equal(new Vector3(320, 10, 0), crate.transform.position);
		Assert.Equal(Vector3.zero, crate.rigidbody.velocity);
		// Comparing with null is true for a destroyed object, so this shows the litter went with
		// the death.
		Assert.True(litter == null);
		// The new Max goes by Max's name: found by it, and a trigger for "Max" rings again for him.
		Assert.Same(gh.max, GameObject.Find("Max"));
		Contact("OnTriggerEnter", gong, gh.max);
		Run(0.5f);
		// Two gong plays in total, one before the death and one for the respawned Max.
		Assert.Equal(2, AudioSource.played.FindAll(s => s.clip == gong.sound).Count);

		// After the code and six seconds, Max stands at the next checkpoint's x, 500, on the
		// ground.
		Code("RRDRRLR");
		Run(6);
		Assert.Equal(new Vector3(500, 4.5f, 0), gh.max.transform.position);
		NoErrors();
	}

	[Fact]
	public void ASecretPickupCountsAsASecretAndAPickupWithABodyIsTakenByMaxCollidingWithIt()
	{
		Pickup orb = null, crystal = null;
		GameHandler gh = InLevel.StartWith(delegate
		{
			orb = PickupAt(60);
			// The body is given an upward velocity during setup, which the start of the level
			// clears.
			orb.gameObject.AddComponent(typeof(Rigidbody));
			orb.rigidbody.velocity = Vector3.up;
			crystal = PickupAt(40);
			crystal.name = "Crystal7";
			crystal.isSecret = true;
		});
		Score score = gh.score;
		Assert.False(orb.collider.isTrigger);
		Assert.Equal(Vector3.zero, orb.rigidbody.velocity); // asleep until touched
		// A collision with the ground leaves the orb in place. Only a collision with Max takes it.
		orb.SendMessage("OnCollisionEnter", new Collision(orb.collider, GameObject.Find("Ground").collider, Vector3.zero));
		Assert.False(orb.taken);
		orb.SendMessage("OnCollisionEnter", new Collision(orb.collider, gh.max.collider, Vector3.zero));
		Assert.True(orb.taken && !orb.gameObject.active);
		Assert.Equal(1, score.score);

		crystal.SendMessage("OnTriggerEnter", gh.max.collider);
		// The checks below come after 0.1 s of running.
		Run(0.1f);
		Assert.True(crystal.taken);
		// The secret crystal is taken but the score stays at 1. It counts as secret 7 instead.
		Assert.Equal(1, score.score);
		Assert.Equal(new object[] { 7 }, score.secretsNameArr.ToArray());
		Assert.Equal(1, score.secrets);
		NoErrors();
	}

	[Fact]
	public void TheCodeTakesTheCheckpointsInOrderOfXAndStopsAtTheLastAndEachCountsThePickupsBeforeTheNext()
	{
		CheckpointTrigger last = null, first = null;
		Pickup far = null;
		GameHandler gh = InLevel.StartWith(delegate
		{
			// Checkpoints are created out of order, at 500 before 200, so the order must come from
			// x and not from creation.
			last = Checkpoint("Checkpoint3", 500);
			first = Checkpoint("Checkpoint1", 200);
			PickupAt(250);
			far = PickupAt(400);
		});
		Score score = gh.score;
		// At the start only Pickup1 and Pickup2 lie left of the first checkpoint at x 200.
		Assert.Equal(2, score.pickupsBeforeNextCheckpoint); // Pickup1 and Pickup2, left of x 200
		// With the level's own checkpoint at 300, each code jumps to the next one by x: 200, 300,
		// 500. A fourth code stays at 500, the last.
		foreach (float x in new float[] { 200, 300, 500, 500 })
		{
			Code("RRDRRLR");
			Run(5.5f);
			Assert.Equal(x, gh.max.transform.position.x);
		}
		Assert.Equal(MaxStates.States.ON_GROUND, gh.maxScript.state.state);

		// The pickup at 400 is taken first, so it drops out of the count after the last
		// checkpoint.
		Contact("OnTriggerEnter", far, gh.max);
		Contact("OnTriggerEnter", first, gh.max);
		// Touching the checkpoint at 200 makes the next one 300. Three pickups lie left of it.
		Assert.Equal(3, score.pickupsBeforeNextCheckpoint); // Pickup1, Pickup2 and the one at 250, left of x 300
		Contact("OnTriggerEnter", last, gh.max);
		// Past the last checkpoint, all four pickups minus the one taken at 400 gives 3.
		Assert.Equal(3, score.pickupsBeforeNextCheckpoint); // past the last, every one not taken
		NoErrors();
	}

	[Fact]
	public void ACheckpointFiresOnceAndForMaxOnlyAndAStatsCheckpointAsksForItsIdOnce()
	{
		GameObject stats = null;
		GameHandler gh = InLevel.StartWith(delegate
		{
			stats = Put("Stats5", new Vector3(100, 10, 0), typeof(BoxCollider), typeof(CheckpointWWWConnect));
			((CheckpointWWWConnect)stats.GetComponent(typeof(CheckpointWWWConnect))).m_id = 5;
			// This stats checkpoint's id is left at its default of 0. The assertion below shows it
			// makes no request.
			Put("Stats0", new Vector3(120, 10, 0), typeof(BoxCollider), typeof(CheckpointWWWConnect));
		});
		GameObject checkpoint = GameObject.Find("Checkpoint");
		Collider ground = GameObject.Find("Ground").collider;
		Vector3 start = gh.spawnPoint;
		// Contacts from the ground move no spawn point and make no request.
		checkpoint.SendMessage("OnTriggerEnter", ground);
		stats.SendMessage("OnTriggerEnter", ground);
		Assert.Equal(start, gh.spawnPoint);
		Assert.Empty(WWW.requested);

		InLevel.Touch("Checkpoint");
		// The spawn point is put back between touches, so any second firing would show as a
		// changed spawn point.
		gh.spawnPoint = start;
		InLevel.Touch("Checkpoint");
		Assert.Equal(start, gh.spawnPoint);
		// A single RotationTween means the checkpoint's effect ran once.
		Assert.Single(checkpoint.GetComponents(typeof(RotationTween)));
		InLevel.Touch("Stats5");
		InLevel.Touch("Stats5");
		InLevel.Touch("Stats0");
		// Two touches of Stats5 give one request carrying id 5. Stats0 adds none.
		Assert.Equal(new string[] { "http://stats.example/stats/?id=5" }, WWW.requested.ToArray());
		NoErrors();
	}

	[Fact]
	public void TheFirstCheckpointOfTheLevelShowsItsEffects()
	{
		InLevel.StartWith(delegate
		{
			((CheckpointTrigger)GameObject.Find("Checkpoint").GetComponent(typeof(CheckpointTrigger))).confetti = Prefab("Confetti");
		});
		// The clone exists as soon as the level has started, with no touch sent.
		Assert.NotNull(GameObject.Find("Confetti(Clone)"));
		NoErrors();
	}

	[Theory]
	[InlineData("OnCollisionEnter")]
	[InlineData("OnTriggerEnter")]
	public void HazardsKillMaxWhenFastEnoughAndNotMovingAwayAndKillOtherThingsByTheirOwnRules(string contact)
	{
		// Runs once for collisions and once for triggers, so both messages must follow the same
		// rules.
		GameHandler gh = InLevel.Start();
		DeathCount max = (DeathCount)gh.max.AddComponent(typeof(DeathCount));
		DeathCount crate = (DeathCount)Put("Crate", new Vector3(60, 5, 0), typeof(BoxCollider), typeof(Rigidbody), typeof(DeathCount)).GetComponent(typeof(DeathCount));
		KillMax boulder = (KillMax)Put("Boulder", new Vector3(20, 5, 0), typeof(SphereCollider), typeof(Rigidbody), typeof(KillMax)).GetComponent(typeof(KillMax));
		HurtMax saw = (HurtMax)Put("Saw", new Vector3(20, 5, 0), typeof(BoxCollider), typeof(Rigidbody), typeof(HurtMax)).GetComponent(typeof(HurtMax));
		// One step runs before the settings below are applied.
		Engine.Step();
		// KillMax compares speed and direction. HurtMax here only asks for speed.
		boulder.onlyIfMoving = boulder.compareVectors = saw.onlyIfMoving = true;
		boulder.killVelocity = saw.velocity = 25;
		boulder.rigidbody.velocity = saw.rigidbody.velocity = new Vector3(4, 0, 0);
		Contact(contact, boulder, gh.max);
		Contact(contact, boulder, crate.gameObject);
		// The boulder compares squared speed with killVelocity: (4, 0, 0) gives 16, under 25.
		Assert.Equal(0, max.deaths + crate.deaths); // too slow: 16 is under 25
		// (6, 0, 0) gives 36, over 25, but the boulder moves toward +x, away from Max. The saw's
		// speed of 6 is still under its 25.
		boulder.rigidbody.velocity = saw.rigidbody.velocity = new Vector3(6, 0, 0);
		Contact(contact, boulder, gh.max);
		Contact(contact, saw, gh.max);
		Contact(contact, saw, crate.gameObject);
		Assert.Equal(0, max.deaths + crate.deaths); // rolling away from Max; the saw wants speed 25
		// The crate lies at x 60, ahead of the boulder's +x motion, so it dies.
		Contact(contact, boulder, crate.gameObject);
		Assert.Equal(1, crate.deaths);
		// The same speed toward Max at -x kills him.
		boulder.rigidbody.velocity = new Vector3(-6, 0, 0);
		Contact(contact, boulder, gh.max);
		Assert.Equal(1, max.deaths);
		// The saw checks no direction: speed 26 upward is over 25 and kills.
		saw.rigidbody.velocity = new Vector3(0, 26, 0);
		Contact(contact, saw, gh.max);
		Assert.Equal(2, max.deaths);
		// With onlyIfMoving off, contact kills even at rest: the crate reaches 2 deaths and Max
		// reaches 4.
		boulder.onlyIfMoving = saw.onlyIfMoving = false;
		boulder.rigidbody.velocity = saw.rigidbody.velocity = Vector3.zero;
		Contact(contact, boulder, crate.gameObject);
		Contact(contact, boulder, gh.max);
		Contact(contact, saw, gh.max);
		Assert.Equal(2, crate.deaths);
		Assert.Equal(4, max.deaths);
		NoErrors();
	}

	[Fact]
	public void ADeathTriggerKillsWhatFallsInUnlessItsBodyHasAnExcludedComponent()
	{
		GameHandler gh = InLevel.Start();
		DeathCount max = (DeathCount)gh.max.AddComponent(typeof(DeathCount));
		GameObject cart = Put("Cart", new Vector3(60, 5, 0), typeof(Rigidbody), typeof(DeathCount));
		// The wheel's collider belongs to a child of the cart, whose Rigidbody is the body.
		DeathCount wheel = (DeathCount)Scenes.Make("Wheel", cart.transform, typeof(SphereCollider), typeof(DeathCount)).GetComponent(typeof(DeathCount));
		DeathTrigger pit = (DeathTrigger)Put("Pit", new Vector3(60, -20, 0), typeof(BoxCollider), typeof(DeathTrigger)).GetComponent(typeof(DeathTrigger));
		// Exclusion goes by component name. Max carries one of them, and the cart's body carries
		// neither.
		pit.excludeObjectsWithComponent = new string[] { "Drawing", "Max" };
		Engine.Step();
		pit.SendMessage("OnTriggerEnter", gh.max.collider);
		pit.SendMessage("OnTriggerEnter", wheel.collider);
		Assert.Equal(0, max.deaths);
		// The death goes to the collider's own object, the wheel, and not to the cart that owns
		// the body.
		Assert.Equal(1, wheel.deaths); // the collider's own object, not its body's
		Assert.Equal(0, ((DeathCount)cart.GetComponent(typeof(DeathCount))).deaths);
		NoErrors();
	}

	[Fact]
	public void ThingsThatDieAreDestroyedOrPutBackAsTheyWereSetUp()
	{
		GameObject puff = Prefab("Puff");
		// A plain DeathScript destroys its own object and leaves particles where it stood.
		DeathScript barrel = (DeathScript)Put("Barrel", new Vector3(10, 0, 0), typeof(DeathScript)).GetComponent(typeof(DeathScript));
		barrel.deathParticles = puff;
		DeathScript lever = (DeathScript)Put("Lever", new Vector3(20, 0, 0), typeof(DeathScript)).GetComponent(typeof(DeathScript));
		// With a target set, the target is destroyed instead and the lever stays.
		lever.destroyTarget = Put("Door", new Vector3(25, 0, 0));
		lever.deathParticles = puff;
		GameObject log = Put("Log", new Vector3(30, 10, 0), typeof(Rigidbody), typeof(DeathRespawnScript));
		log.rigidbody.drag = 2;
		GameObject cart = Put("Cart", new Vector3(40, 0, 0), typeof(RespawnScript));
		GameObject wheel = Scenes.Make("Wheel", cart.transform, typeof(Rigidbody), typeof(DeathRespawnScript));
		wheel.transform.localPosition = Vector3.right;
		((DeathRespawnScript)wheel.GetComponent(typeof(DeathRespawnScript))).useLocalPosition = true;
		// Values changed after this step are the ones the respawn scripts must undo.
		Engine.Step();

		log.transform.position = new Vector3(35, 0, 0);
		log.transform.rotation = Quaternion.AngleAxis(90, Vector3.forward);
		log.rigidbody.velocity = log.rigidbody.angularVelocity = new Vector3(1, 1, 1);
		log.rigidbody.drag = 9;
		cart.transform.position = new Vector3(60, 0, 0);
		wheel.transform.localPosition = Vector3.left;
		wheel.rigidbody.velocity = new Vector3(1, 1, 1);
		foreach (string name in new string[] { "Barrel", "Lever", "Log", "Cart", "Wheel" })
			GameObject.Find(name).SendMessage("OnDeath");
		Engine.Step();
		Assert.True(barrel == null);
		Assert.True(lever != null && lever.destroyTarget == null);
		// Both puffs appear where the barrel and the lever stood. None appears at the door.
		Assert.Equal(new Vector3[] { new Vector3(10, 0, 0), new Vector3(20, 0, 0) }, Where("Puff(Clone)").ToArray());
		// The cart's RespawnScript moves it back at once and stops its children, wheel included.
		Assert.Equal(new Vector3(40, 0, 0), cart.transform.position);
		Assert.Equal(Vector3.zero, wheel.rigidbody.velocity); // the cart stops its children
		// The log stays where it died until its reset time has passed.
		Assert.Equal(new Vector3(35, 0, 0), log.transform.position); // until resetTime

		// After 0.6 s the log has its start pose, zero motion and its drag of 2 back. The wheel
		// returns to its local position.
		Run(0.6f);
		Assert.Equal(new Vector3(30, 10, 0), log.transform.position);
		Assert.Equal(Quaternion.identity, log.transform.rotation);
		Assert.Equal(Vector3.zero, log.rigidbody.velocity + log.rigidbody.angularVelocity);
		Assert.Equal(2, log.rigidbody.drag);
		Assert.Equal(Vector3.right, wheel.transform.localPosition);
		NoErrors();
	}

	[Fact]
	public void ThingsArePutBackWhenSwitchedOnAndWhenSwitchedOffIfSetSo()
	{
		GameObject ball = Put("Ball", new Vector3(10, 0, 0), typeof(Rigidbody), typeof(ResetOnActivate));
		GameObject plank = Put("Plank", new Vector3(20, 0, 0), typeof(Rigidbody), typeof(ResetOnActivate));
		((ResetOnActivate)plank.GetComponent(typeof(ResetOnActivate))).useDisable = true;
		Engine.Step();
		foreach (GameObject go in new GameObject[] { ball, plank })
		{
			go.transform.position += Vector3.up * 30;
			go.transform.rotation = Quaternion.AngleAxis(45, Vector3.forward);
			go.rigidbody.velocity = new Vector3(1, 1, 1);
			go.active = false;
		}
		Engine.Step();
		// The ball is still displaced while inactive. The plank was put back on being switched
		// off.
		Assert.Equal(new Vector3(10, 30, 0), ball.transform.position);
		Assert.Equal(new Vector3(20, 0, 0), plank.transform.position);
		ball.active = true;
		Engine.Step();
		// Switching the ball on restores its position and rotation and stops its body.
		Assert.Equal(new Vector3(10, 0, 0), ball.transform.position);
		Assert.Equal(Quaternion.identity, ball.transform.rotation);
		Assert.Equal(Vector3.zero, ball.rigidbody.velocity);
		NoErrors();
	}

	[Fact]
	public void ASpawnTriggerWorksItsSpawnerForMaxAndACharacterSpawnerPutsItsCharacterInPlace()
	{
		GameHandler gh = InLevel.Start();
		// The bird prefab carries a DeathScript, so the nest can kill its spawns.
		GameObject bird = Engine.MakePrefab(Scenes.Make("Bird", null, typeof(DeathScript)));
		ObjectSpawner nest = (ObjectSpawner)Put("Nest", new Vector3(80, 40, 0), typeof(ObjectSpawner)).GetComponent(typeof(ObjectSpawner));
		nest.spawnObject = bird;
		nest.numberOfSpawns = 0;
		SpawnTrigger once = (SpawnTrigger)Put("Once", new Vector3(70, 5, 0), typeof(BoxCollider), typeof(SpawnTrigger)).GetComponent(typeof(SpawnTrigger));
		SpawnTrigger flock = (SpawnTrigger)Put("Flock", new Vector3(90, 5, 0), typeof(BoxCollider), typeof(SpawnTrigger)).GetComponent(typeof(SpawnTrigger));
		once.linkedSpawner = flock.linkedSpawner = nest;
		// Flock spawns repeatedly, switches the nest's autospawn on entry and off on exit, and
		// kills the spawns.
		flock.singleSpawn = false;
		flock.enableAutospawn = flock.killSpawns = true;
		Camera rigCamera = (Camera)gh.camScroller.gameObject.AddComponent(typeof(Camera));
		// The added camera is disabled. It only receives the new target.
		rigCamera.enabled = false;
		CharacterSpawnScript friend = (CharacterSpawnScript)Put("FriendSpawn", new Vector3(100, 5, 0), typeof(CharacterSpawnScript)).GetComponent(typeof(CharacterSpawnScript));
		friend.who = bird;
		friend.makeNewCameraTarget = true;
		friend.camera = rigCamera;
		CharacterSpawnScript other = (CharacterSpawnScript)Put("OtherSpawn", new Vector3(120, 5, 0), typeof(CharacterSpawnScript)).GetComponent(typeof(CharacterSpawnScript));
		other.who = bird;
		other.where = new Vector3(130, 20, 0);
		Engine.Step();
		Transform target = gh.camScroller.target;
		// The character spawned with makeNewCameraTarget is named Max, stands at its spawner and
		// becomes the camera's target.
		Assert.Equal("Max", target.name);
		Assert.Equal(new Vector3(100, 5, 0), target.position);
		// A set where overrides the spawner's own position.
		Assert.Contains(new Vector3(130, 20, 0), Where("Max"));

		// Ground contact spawns nothing. Max entering Once spawns exactly one bird, and leaving
		// changes nothing.
		once.SendMessage("OnTriggerEnter", GameObject.Find("Ground").collider);
		once.SendMessage("OnTriggerEnter", gh.max.collider);
		once.SendMessage("OnTriggerExit", gh.max.collider);
		Assert.Single(Where("Bird(Clone)"));
		Assert.False(nest.autoSpawn);
		flock.SendMessage("OnTriggerEnter", gh.max.collider);
		Assert.True(nest.autoSpawn);
		flock.SendMessage("OnTriggerExit", gh.max.collider);
		Assert.False(nest.autoSpawn);
		Run(1.5f);
		// With autospawn off, no more birds come in 1.5 s.
		Assert.Single(Where("Bird(Clone)"));
		Run(1);
		Assert.Empty(Where("Bird(Clone)")); // two seconds on, the nest's birds are told to die
		NoErrors();
	}

	[Fact]
	public void ACheckpointRocketLightsUpWithinTwoSecondsClimbsAndExplodesLeavingItsTrail()
	{
		Scenes.Make("Tools", null, typeof(Tools));
		GameObject go = Put("Rocket", Vector3.zero, typeof(Rigidbody), typeof(AudioSource), typeof(CheckPointRocket));
		go.audio.clip = new AudioClip("fuse", 3);
		CheckPointRocket rocket = (CheckPointRocket)go.GetComponent(typeof(CheckPointRocket));
		rocket.shootForce = 50;
		rocket.explosion = Prefab("Explosion");
		rocket.particleTrail = Scenes.Make("Trail", go.transform);
		int waited = 0;
		// Steps of 0.02 s until the body stops being kinematic, capped at 200 steps.
		do
		{
			Engine.Step(0.02f);
			waited++;
		}
		while (go.rigidbody.isKinematic && waited < 200);
		// Between 2 and 102 steps means ignition comes within about two seconds.
		Assert.InRange(waited, 2, 102);
		Assert.True(go.audio.isPlaying);
		Assert.InRange(rocket.lifeTime, 60, 104);
		// lifeTime counts steps of 0.02 s. Five steps before its end the rocket is still climbing.
		Run((rocket.lifeTime - 5) * 0.02f);
		Assert.True(go.rigidbody.velocity.y > 0);
		Run(0.2f);
		Assert.True(go == null);
		Assert.Single(Where("Explosion(Clone)"));
		Transform trail = rocket.particleTrail.transform;
		// The trail is detached before the rocket goes and given a lifeTime of 100 of its own.
		Assert.Null(trail.parent);
		Assert.Equal(100, ((TimedDestruction)trail.GetComponent(typeof(TimedDestruction))).lifeTime);
		NoErrors();
	}

	[Fact]
	public void StandingStillInThePhotoSpotRevealsTheSecretOnceAndLaunchesIt()
	{
		GameHandler gh = InLevel.Start();
		GameObject secret = Put("Secret2", new Vector3(20, 10, 0), typeof(SphereCollider), typeof(Rigidbody), typeof(PickupSecret));
		((PickupSecret)secret.GetComponent(typeof(PickupSecret))).startSleeping = false;
		PhotoSecret spot = (PhotoSecret)Put("PhotoSpot", new Vector3(0, 5, 0), typeof(BoxCollider), typeof(PhotoSecret)).GetComponent(typeof(PhotoSecret));
		spot.secret = secret;
		spot.secretParticles = Prefab("Sparkle");
		spot.flash = Prefab("Flash");
		Engine.Step();
		Assert.False(secret.active);
		// Max walks right for 0.2 s, then stands for 2 s: idle, but not yet for long enough.
		Input.SetAxis("Horizontal", 1);
		Run(0.2f);
		Input.SetAxis("Horizontal", 0);
		Run(2);
		spot.SendMessage("OnTriggerStay", gh.max.collider);
		Assert.Equal(MaxStates.SubStates.ON_GROUND_IDLE, gh.maxScript.state.subState);
		Assert.False(secret.active); // not yet idle for longer than the delay
		Run(1);
		// One more second of idling passes the delay. The secret is shown and launched straight up
		// at 50.
		spot.SendMessage("OnTriggerStay", gh.max.collider);
		Assert.True(secret.active);
		Assert.Equal(new Vector3(0, 50, 0), secret.rigidbody.velocity);
		// Flash and sparkle are checked one step later.
		Engine.Step();
		Assert.NotNull(GameObject.Find("Flash(Clone)"));
		Assert.NotNull(GameObject.Find("Sparkle(Clone)"));
		// The spot removes its own PhotoSecret, so the reveal cannot repeat.
		Assert.Null(spot.GetComponent(typeof(PhotoSecret)));
		NoErrors();
	}

	[Fact]
	public void TheSecretPopUpStaysItsTimeThenPopsWithStarsAndASoundAndShrinksAway()
	{
		GameHandler gh = InLevel.Start();
		// Added to the prefab, so every pop-up cloned from it carries the component.
		SecretFeedbackDestroy pop = (SecretFeedbackDestroy)gh.score.secretFeedbackPrefab.AddComponent(typeof(SecretFeedbackDestroy));
		pop.ScreenTime = 50;
		pop.particleSystemRed = Prefab("RedStars");
		pop.popSoundSnd = new AudioClip("pop", 0.2f);
		pop.duration = 1;
		pop.startScale = new Vector3(1, 1, 1);
		InLevel.Touch("Secret1");
		// No stars at 0.8 s. By 1.1 s they have appeared at the pop-up's position.
		Run(0.8f);
		GameObject feedback = GameObject.Find("SecretFeedback(Clone)");
		Assert.Null(GameObject.Find("RedStars(Clone)"));
		Run(0.3f);
		Assert.Equal(feedback.transform.position, GameObject.Find("RedStars(Clone)").transform.position);
		Assert.True(feedback != null); // still shrinking
		Run(1);
		// By 2.1 s the pop-up has shrunk away, and the pop sound has played.
		Assert.True(feedback == null);
		Assert.True(AudioSource.played.Exists(s => s.clip == pop.popSoundSnd));
		NoErrors();
	}

	[Fact]
	public void ThePickupAnimatorStepsTheSharedMaterialThroughItsFramesAndWrapsRound()
	{
		PickupAnimator animator = (PickupAnimator)Scenes.Make("PickupAnimator", null, typeof(PickupAnimator)).GetComponent(typeof(PickupAnimator));
		animator.material = new Material("pickups");
		// Four columns and two rows give a tile scale of (0.25, 0.5). Offset x times 4 is the
		// column.
		animator.numColumns = 4;
		animator.numRows = 2;
		animator.frameTime = 0.1f;
		animator.startFrame = 1;
		animator.endFrame = 3;
		List<float> frames = new List<float>();
		// Forty steps of 0.02 s last 0.8 s. Only changes are recorded, so each entry is one 0.1 s
		// frame.
		for (int i = 0; i < 40; i++)
		{
			Engine.Step(0.02f);
			float x = animator.material.mainTextureOffset.x * 4;
			if (frames.Count == 0 || frames[frames.Count - 1] != x)
				frames.Add(x);
		}
		// The first frame recorded is 3. After that the frames cycle 1, 2, 3 and wrap back to
		// startFrame after endFrame.
		Assert.Equal(new float[] { 3, 1, 2, 3, 1, 2, 3, 1 }, frames.ToArray());
		Assert.Equal(new Vector2(0.25f, 0.5f), animator.material.mainTextureScale);
		NoErrors();
	}
}
