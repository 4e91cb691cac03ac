/*
 * Sets up the boss level's monster and its surroundings, the monster dummies, footballs, a pulley,
 * a crane, a rope and a rolling wheel inside a started level, and checks their state machines and
 * physics over time. Monster builds the boss with its sprite pane, health bar, gobo spawner, ink
 * respawner and artefact. Draw makes a stroke through InLevel.Stroke at a world point turned into
 * screen pixels, and Hit delivers that stroke as a collision at a chosen velocity. Tests read
 * state enums after Run intervals matched to the configured times, so changing those setup values
 * shifts the timed assertions. Every test ends with NoErrors.
 */
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

public class MonsterTests : Host
{
	/// <summary>The boss as the monster level holds it, standing on the ground at x: its sprite pane
	/// ("gfx"), the health bar under the pen camera, the burp particles, the gobo spawner it
	/// links, the ink respawner, and the artefact it drops.</summary>
	static TheMonster Monster(float x)
	{
		// Add creates a named object with the listed components and returns its T. The monster
		// sits on the Enemies layer at height 10, with a 20-unit box and mass 1000.
		TheMonster m = Add<TheMonster>("TheMonster", null, typeof(Rigidbody), typeof(BoxCollider), typeof(ConfigurableJoint), typeof(MonsterSounds));
		m.gameObject.layer = LayerMask.NameToLayer("Enemies");
		m.transform.position = new Vector3(x, 10, 0);
		((BoxCollider)m.collider).size = new Vector3(20, 20, 20);
		m.rigidbody.mass = 1000;
		// The sprite pane gets the three sheets from Sheets, so the material's name tells which
		// sheet the animation shows.
		Add<MonsterAnimation>("gfx", m.transform, typeof(MeshRenderer)).materials = Sheets();
		Add<ChangePauseDirMonster>("PausePlane", m.transform, typeof(MeshRenderer));
		m.maxHorizontalMovement = 100;
		// Health is 40000 with a hurt threshold of 1000; the light-stroke tests raise the
		// threshold to 10000 so their hits stay below it.
		m.startHealth = 40000;
		m.hurtImpulseMin = 1000;
		m.vacuumDistance = 100;
		m.vacuumForce = 50;
		// A vacuum reach of 100 covers a stroke drawn at x 110, 40 units from a monster at 150.
		m.vacuumStartupTime = 0.2f;
		m.vacuumTimeBeforeDestroy = 1;
		m.vacuumDestroyDistance = 5;
		m.burbSpeed = 100;
		// Stun, spawn attack and laugh each last 1 second, which is what the main test's
		// one-second Run steps rely on.
		m.stunnedTime = 1;
		m.spawnAttackTime = 1;
		m.laughingTime = 1;
		// With two gobos out, a further spawn attack adds none, as the spawn test expects.
		m.maximumGobos = 2;
		m.burbParticles = Engine.MakePrefab(Scenes.Make("Burp", null, typeof(ParticleEmitter)));
		m.deathExplosionPrefab = Engine.MakePrefab(Scenes.Make("MonsterExplosion", null));
		// The artefact starts inactive and is shown once the monster is dead.
		m.linkedEndZone = Scenes.Make("Artefact", null, typeof(BoxCollider));
		MonsterSounds sounds = (MonsterSounds)m.GetComponent(typeof(MonsterSounds));
		sounds.softHitSound = new AudioClip("softHit", 0.5f);
		sounds.explodeSound = new AudioClip("explode", 2);
		// Fill is made first, so GetChild(0) in the tests is the fill, whose x scale follows
		// health / startHealth.
		MonsterHealthBarScript bar = Add<MonsterHealthBarScript>("MonsterHealthBar", null, typeof(MeshRenderer));
		foreach (string part in new string[] { "Fill", "Frame", "Icon" })
			Scenes.Make(part, bar.transform, typeof(MeshRenderer));
		m.healthBar = bar.gameObject;
		// The spawner stands 50 to the right of the monster and 20 above it, and spawns clones of
		// the gobo, an Enemy.
		ObjectSpawner spawner = Add<ObjectSpawner>("GoboSpawner", null);
		spawner.transform.position = new Vector3(x + 50, 30, 0);
		Enemy gobo = Add<Enemy>("Gobo", null, typeof(Rigidbody), typeof(BoxCollider), typeof(ConfigurableJoint));
		gobo.gameObject.layer = LayerMask.NameToLayer("Enemies");
		gobo.deathDustPrefab = Engine.MakePrefab(Scenes.Make("GoboDust", null));
		spawner.spawnObject = Engine.MakePrefab(gobo.gameObject);
		// The ink respawner, 100 to the left, spawns pickups worth 100 ink; the main test touches
		// "InkPickup(Clone)" to refill before its longer stroke.
		InkRespawnScript ink = Add<InkRespawnScript>("InkRespawner", null);
		ink.transform.position = new Vector3(x - 100, 5, 0);
		GameObject pickup = Scenes.Make("InkPickup", null, typeof(SphereCollider), typeof(MeshRenderer), typeof(InkPowerUp));
		((InkPowerUp)pickup.GetComponent(typeof(InkPowerUp))).amount = 100;
		ink.inkPickupPrefab = Engine.MakePrefab(pickup);
		return m;
	}

	/// <summary>The three sprite sheets of 64 frames, the first on the renderer as the editor sets it.</summary>
	static Material[] Sheets()
	{
		// Reading renderer.material returns a copy named with " (Instance)", which is why the main
		// test compares against "sheet1 (Instance)".
		return new Material[] { new Material("") { name = "sheet0" }, new Material("") { name = "sheet1" }, new Material("") { name = "sheet2" } };
	}

	/// <summary>The player draws a stroke from the world point to the right, about 6 units a move.</summary>
	static Drawing Draw(Vector3 from, int moves)
	{
		// Viewport coordinates run from 0 to 1, so scaling them by the screen size gives the pixel
		// where InLevel.Stroke starts.
		Vector3 v = GameHandler.instance.cam.WorldToViewportPoint(from);
		return InLevel.Stroke(v.x * Screen.width, v.y * Screen.height, moves);
	}

	/// <summary>The stroke flies into the monster at the given speed.</summary>
	static void Hit(TheMonster m, Drawing d, Vector3 velocity)
	{
		d.rigidbody.velocity = velocity;
		// The stroke's collider is on a child of the Drawing, found with GetComponentInChildren;
		// the Collision carries the given velocity as its relative speed.
		Collider stroke = (Collider)d.GetComponentInChildren(typeof(Collider));
		m.SendMessage("OnCollisionEnter", new Collision(m.collider, stroke, velocity));
	}

	[Fact]
	public void TheMonsterWalksVacuumsADrawingIsHurtStunnedSpawnsLaughsAndDiesExploding()
	{
		GameHandler gh = InLevel.Start();
		TheMonster m = Monster(150);
		// After 0.1 seconds the monster walks with joint target velocity 20 on x, the bar hangs
		// under the pen camera, and the fill is at full scale.
		Run(0.1f);
		Assert.Equal(TheMonster.States.WALKING, m.state);
		Assert.Equal(new Vector3(20, 0, 0), ((ConfigurableJoint)m.GetComponent(typeof(ConfigurableJoint))).targetVelocity);
		Assert.False(m.linkedEndZone.active);
		Transform bar = m.healthBar.transform;
		Assert.True(bar.gameObject.active);
		Assert.Same(gh.penCam.transform, bar.parent);
		Assert.Equal(1, bar.GetChild(0).localScale.x, 3);

		float inkBefore = gh.penScript.inkUsed;
		// A low stroke at y 5, inside vacuum reach, is sucked in; 2.5 seconds later it is gone and
		// ink used is back to its earlier value.
		Drawing meal = Draw(new Vector3(110, 5, 0), 3);
		Run(0.1f);
		Assert.Equal(TheMonster.States.VACUM_DRAWING, m.state);
		Run(2.5f);
		Assert.True(meal == null);
		Assert.Equal(inkBefore, gh.penScript.inkUsed, 2);
		Assert.Equal(TheMonster.States.WALKING, m.state);

		// A hit at (2, -2) stuns the monster and takes some health; every drawing is removed and
		// the pen's ink counts as fully used.
		Hit(m, Draw(new Vector3(110, 50, 0), 3), new Vector3(2, -2, 0));
		Engine.Step();
		Assert.Equal(TheMonster.States.STUNNED, m.state);
		Assert.InRange(m.health, 1, 39999);
		Assert.Empty(Drawing.drawings);
		Assert.Equal(gh.penScript.inkCapacity, gh.penScript.inkUsed);
		Run(0.1f);
		Assert.Equal("sheet1 (Instance)", m.transform.Find("gfx").renderer.material.name); // frame 64 and on
		// Each phase takes its configured second: stunned, then spawn attack, then laughing with a
		// gobo out and the bar scaled to the remaining health, then walking again.
		Run(1);
		Assert.Equal(TheMonster.States.SPAWN_ATTACK, m.state);
		Run(1);
		Assert.Equal(TheMonster.States.LAUGHING, m.state);
		Assert.NotNull(GameObject.Find("Gobo(Clone)"));
		Assert.Equal(m.health / m.startHealth, bar.GetChild(0).localScale.x, 3);
		Run(1);
		Assert.Equal(TheMonster.States.WALKING, m.state);

		// The refill allows a five-move stroke, whose hit at (20, -20) sends the monster dying.
		InLevel.Touch("InkPickup(Clone)");
		Run(0.1f);
		Hit(m, Draw(new Vector3(110, 50, 0), 5), new Vector3(20, -20, 0));
		Assert.Equal(TheMonster.States.DYING, m.state);
		// After 3.1 seconds it is dead and inactive, the artefact shows, the explosion is spawned
		// and the explode clip has played.
		Run(3.1f);
		Assert.Equal(TheMonster.States.DEAD, m.state);
		Assert.False(m.gameObject.active);
		Assert.True(m.linkedEndZone.active);
		Assert.NotNull(GameObject.Find("MonsterExplosion(Clone)"));
		Assert.True(Played(((MonsterSounds)m.GetComponent(typeof(MonsterSounds))).explodeSound));
		NoErrors();
	}

	[Fact]
	public void LightDrawingsBounceOffOrAreSuckedAndWhileItSucksOthersAreOnlyDeleted()
	{
		SettingsHandler.fullMarker = true;
		InLevel.Start();
		TheMonster m = Monster(150);
		m.hurtImpulseMin = 10000;
		Run(0.1f);
		// A light stroke falling on it bounces back up and makes it laugh.
		Drawing d = Draw(new Vector3(110, 50, 0), 1);
		// A stroke falling at -5 on y comes back up at 4.5, which is 0.9 of its speed; the soft
		// hit sound plays and no health is lost.
		Hit(m, d, new Vector3(0, -5, 0));
		Assert.Equal(TheMonster.States.LAUGHING, m.state);
		Assert.Equal(4.5f, d.rigidbody.velocity.y, 3);
		Assert.True(Played(((MonsterSounds)m.GetComponent(typeof(MonsterSounds))).softHitSound));
		Assert.Equal(40000, m.health);
		Run(1.1f);
		// A light one touching it from behind: it turns, then its probes find the stroke to suck.
		Drawing behind = Draw(new Vector3(170, 15, 0), 1);
		Hit(m, behind, Vector3.zero);
		Assert.Equal(TheMonster.States.TURNING, m.state);
		Run(1.1f);
		Assert.Equal(TheMonster.States.VACUM_DRAWING, m.state);
		// Turning toward the stroke at x 170, to the right of the monster at 150, leaves dir at 1.
		Assert.Equal(1, m.dir);
		// While it sucks, another stroke is only deleted and ignored when it is not vulnerable.
		m.vulnerableWhenVacuuming = false;
		Drawing other = Draw(new Vector3(110, 70, 0), 3);
		// With vulnerableWhenVacuuming off, this stroke is removed within 0.02 seconds, while
		// health and the vacuum stay as they were.
		Hit(m, other, new Vector3(0, -20, 0));
		Run(0.02f);
		Assert.True(other == null);
		Assert.Equal(40000, m.health);
		Assert.Equal(TheMonster.States.VACUM_DRAWING, m.state);
		NoErrors();
	}

	[Fact]
	public void AVacuumCutShortByALaughGoesOnAfterALaterTurn()
	{
		SettingsHandler.fullMarker = true;
		InLevel.Start();
		TheMonster m = Monster(150);
		m.hurtImpulseMin = 10000;
		Run(0.1f);
		// The stroke at y 5 starts the vacuum, and a light hit then cuts it short with a laugh.
		Draw(new Vector3(110, 5, 0), 3);
		Run(0.1f);
		Assert.Equal(TheMonster.States.VACUM_DRAWING, m.state);
		Hit(m, Draw(new Vector3(110, 50, 0), 1), new Vector3(0, -5, 0));
		Assert.Equal(TheMonster.States.LAUGHING, m.state);
		m.transform.position = new Vector3(40, 10, 0); // past its range, facing away from the stroke
		// Once the laugh ends, the monster turns toward the stroke still lying there, and a second
		// later sucks it again.
		Run(1.1f);
		Assert.Equal(TheMonster.States.TURNING, m.state);
		Run(1);
		Assert.Equal(TheMonster.States.VACUM_DRAWING, m.state);
		NoErrors();
	}

	[Fact]
	public void EachSpawnAttackTakesTheNextSpawnerWhileFewerThanMaximumGobosAreOut()
	{
		SettingsHandler.fullMarker = true;
		InLevel.Start();
		TheMonster m = Monster(150);
		// All three phases are shortened to 0.1 seconds, so each cycle from hit back to walking
		// fits inside the 0.4-second Run.
		m.stunnedTime = m.spawnAttackTime = m.laughingTime = 0.1f;
		ObjectSpawner first = (ObjectSpawner)Object.FindObjectOfType(typeof(ObjectSpawner));
		ObjectSpawner second = Add<ObjectSpawner>("GoboSpawner2", null);
		second.transform.position = new Vector3(250, 30, 0);
		second.spawnObject = first.spawnObject;
		first.numberOfSpawns = second.numberOfSpawns = 0;
		Run(0.1f);
		int[] gobos = new int[3];
		for (int i = 0; i < 3; i++)
		{
			// Each hit stuns the monster, which leads into one spawn attack.
			Hit(m, Draw(new Vector3(110, 50, 0), 3), new Vector3(0.3f, -0.3f, 0));
			Run(0.4f);
			gobos[i] = Object.FindObjectsOfType(typeof(Enemy)).Length;
		}
		// The counts are 1, 2, 2: the first two attacks spawn one gobo from each spawner, and the
		// third adds none once maximumGobos, 2, are out.
		Assert.Equal(new int[] { 1, 2, 2 }, gobos);
		Assert.Equal(1, second.numSpawned);
		Assert.Equal(1, first.numSpawned);
		Assert.Equal(TheMonster.States.WALKING, m.state);
		NoErrors();
	}

	[Fact]
	public void MaxTouchingItDiesTheGobosDieAndTwoSecondsLaterTheMonsterIsBackAtFullHealth()
	{
		GameHandler gh = InLevel.Start();
		TheMonster m = Monster(150);
		Run(0.1f);
		// The hit stuns the monster, and 2.1 seconds later a gobo from the spawn attack is out.
		Hit(m, Draw(new Vector3(110, 50, 0), 3), new Vector3(1, -1, 0));
		Run(2.1f);
		Enemy gobo = (Enemy)Object.FindObjectOfType(typeof(Enemy));
		m.transform.position = new Vector3(20, 10, 0);
		// Max touching the monster after it is moved to x 20 kills Max and the gobo.
		m.SendMessage("OnCollisionEnter", new Collision(m.collider, gh.max.collider, new Vector3(-5, 0, 0)));
		Assert.Equal(MaxStates.States.DEAD, gh.maxScript.state.state);
		Assert.Equal(Enemy.States.DEAD, gobo.state);
		Run(2.1f);
		// 2.1 seconds later the monster is back at its start, (150, 10, 0), with startHealth.
		Assert.Equal(new Vector3(150, 10, 0), m.transform.position);
		Assert.Equal(m.startHealth, m.health);
		NoErrors();
	}

	[Fact]
	public void ItBurpsAtMaxOnlyWhenHeIsLevelWithItAndItsPausePlaneFacesItsWay()
	{
		GameHandler gh = InLevel.Start();
		TheMonster m = Monster(150);
		m.startHealth = 60000; // above every threshold: the burp counter stays at 10 frames
		Renderer pausePlane = m.transform.Find("PausePlane").renderer;
		// With Max at y 45, not level with the monster at 10, it only walks, and its pause plane
		// is scaled (-1, 1), facing left.
		gh.max.transform.position = new Vector3(0, 45, 0);
		Run(0.5f);
		Assert.Equal(TheMonster.States.WALKING, m.state);
		Assert.Equal(new Vector2(-1, 1), pausePlane.material.mainTextureScale);
		// With Max at y 5 he is level, and it burps toward him: the burp clone emits with a
		// negative x world velocity.
		gh.max.transform.position = new Vector3(0, 5, 0);
		Run(0.1f);
		Assert.Equal(TheMonster.States.BURBING, m.state);
		ParticleEmitter burp = m.transform.Find("Burp(Clone)").particleEmitter;
		Assert.True(burp.emit);
		Assert.True(burp.worldVelocity.x < 0);
		// After 2.1 seconds the emitter stops.
		Run(2.1f);
		Assert.False(burp.emit);
		NoErrors();
	}

	static MonsterFootball Football(string name)
	{
		MonsterFootball ball = Add<MonsterFootball>(name, null, typeof(Rigidbody), typeof(SphereCollider));
		// The reward test expects the reward to appear at this starting spot.
		ball.transform.position = new Vector3(90, 5, 0);
		ball.ballVelocity = new Vector3(-50, 30, 0);
		ball.rewardObject = Scenes.Make(name + "Reward", null, typeof(Rigidbody));
		ball.sound = new AudioClip("reward", 1);
		ball.shootSound = new AudioClip("kick", 0.3f);
		return ball;
	}

	/// <summary>A dummy monster that waits at its trigger for Max, then laughs, kicks the ball facing
	/// right, laughs facing left, turns and runs off right, and puffs out.</summary>
	static MonsterDummyScript Dummy(MonsterFootball ball)
	{
		// The dummy stands at x 100 and carries the trigger as a child, which InLevel.Touch finds
		// by name.
		MonsterDummyScript d = Add<MonsterDummyScript>("MonsterDummy", null, typeof(Rigidbody), typeof(BoxCollider), typeof(ConfigurableJoint), typeof(AudioSource), typeof(Audio));
		d.transform.position = new Vector3(100, 10, 0);
		Add<MonsterDummyAnimation>("gfx", d.transform, typeof(MeshRenderer)).materials = Sheets();
		Add<ChangePauseDirMonsterDummy>("PausePlane", d.transform, typeof(MeshRenderer));
		Add<MonsterTrigger>("MonsterTrigger", d.transform, typeof(BoxCollider));
		d.state = MonsterDummyScript.States.READY_FOR_TRIGGER;
		d.actionState = MonsterDummyScript.States.KICK;
		// Half-second idles around a 0.8-second action, and a 1-second flee; the main dummy test
		// steps through these times.
		d.beforeActionIdleTime = d.afterActionIdleTime = 0.5f;
		d.animationTime = 0.8f;
		d.fleeTime = 1;
		d.idleDir = -1;
		d.runDir = 1;
		d.moveSpeed = 30;
		d.kickBallFrame = 132;
		d.football = ball.gameObject;
		d.monsterLaughSounds = new AudioClip[] { new AudioClip("laugh", 1) };
		d.monsterRunSound = new AudioClip("run", 1);
		d.monsterPuffSound = new AudioClip("puff", 0.5f);
		d.puffParticlesPrefab = Engine.MakePrefab(Scenes.Make("Puff", null));
		return d;
	}

	[Fact]
	public void ADummyWaitsForMaxLaughsKicksTheBallTurnsRunsOffAndPuffsOut()
	{
		InLevel.Start();
		MonsterFootball ball = Football("Football");
		MonsterDummyScript d = Dummy(ball);
		Renderer pausePlane = d.transform.Find("PausePlane").renderer;
		Run(0.5f);
		Assert.Equal(MonsterDummyScript.States.READY_FOR_TRIGGER, d.state);
		InLevel.Touch("MonsterTrigger");
		// 0.1 seconds after Max touches the trigger, the dummy idles, laughs, and faces left with
		// its pause plane at (-1, 1).
		Run(0.1f);
		Assert.Equal(MonsterDummyScript.States.IDLE, d.state);
		Assert.True(Played(d.monsterLaughSounds[0]));
		Assert.Equal(new Vector2(-1, 1), pausePlane.material.mainTextureScale);
		// 1 second after the trigger it is kicking, and the ball already moves at ballVelocity.
		Run(0.9f);
		Assert.Equal(MonsterDummyScript.States.KICK, d.state);
		Assert.Equal(ball.ballVelocity, ball.rigidbody.velocity);
		// By 1.9 seconds the kick sound has played and it is turning; by 2.3 seconds it runs right
		// at moveSpeed 30 with the run clip on its audio source.
		Run(0.9f);
		Assert.True(Played(ball.shootSound));
		Assert.Equal(MonsterDummyScript.States.TURNING, d.state);
		Run(0.4f);
		Assert.Equal(MonsterDummyScript.States.RUN_RIGHT, d.state);
		Assert.Equal(new Vector3(30, 0, 0), ((ConfigurableJoint)d.GetComponent(typeof(ConfigurableJoint))).targetVelocity);
		Assert.Equal(new Vector2(1, 1), pausePlane.material.mainTextureScale);
		Assert.Same(d.monsterRunSound, d.audio.clip);
		// At 2.9 seconds it is destroyed, its puff clip has played and the puff clone is spawned.
		Run(0.6f);
		Assert.True(d == null);
		Assert.True(Played(d.monsterPuffSound));
		Assert.NotNull(GameObject.Find("Puff(Clone)"));
		NoErrors();
	}

	[Fact]
	public void ADummyKicksOnceAndAfterAResetKicksAgainWhenMaxComesBack()
	{
		InLevel.Start();
		MonsterDummyScript d = Dummy(Football("Football"));
		// A crate to kick besides the ball; it receives kickVelocity.
		d.thingToKick = Body("Crate", null, new Vector3(110, 5, 0));
		d.kickVelocity = new Vector3(-40, 20, 0);
		Run(0.5f);
		InLevel.Touch("MonsterTrigger");
		Run(1);
		Assert.Equal(MonsterDummyScript.States.KICK, d.state);
		Assert.Equal(d.kickVelocity, d.thingToKick.rigidbody.velocity);
		// The zeroed velocity stays zero for the rest of KICK, so the kick is applied only once.
		d.thingToKick.rigidbody.velocity = Vector3.zero; // the physics takes over
		Run(0.1f);
		Assert.Equal(MonsterDummyScript.States.KICK, d.state);
		Assert.Equal(Vector3.zero, d.thingToKick.rigidbody.velocity);
		Run(0.4f);
		// Reset, followed by another touch, brings the kick back.
		d.Reset();
		InLevel.Touch("MonsterTrigger");
		Run(1);
		Assert.Equal(MonsterDummyScript.States.KICK, d.state);
		Assert.Equal(d.kickVelocity, d.thingToKick.rigidbody.velocity);
		NoErrors();
	}

	[Fact]
	public void TheFootballRewardsMaxsTouchUnlessItWentInTheGoalAndTheBasketballIsKeptInItsZone()
	{
		GameHandler gh = InLevel.Start();
		MonsterFootball ball = Football("Football");
		MonsterFootball scored = Football("Scored");
		MonsterFootballGoal goal = Add<MonsterFootballGoal>("Goal", null, typeof(BoxCollider));
		// The goal is linked only to the scored ball, so the other ball entering it still earns
		// its reward.
		goal.football = scored.gameObject;
		ProtectBBall zone = Add<ProtectBBall>("BasketZone", null, typeof(BoxCollider));
		((BoxCollider)zone.collider).size = new Vector3(50, 50, 50);
		zone.ball = Scenes.Make("Basketball", null, typeof(Rigidbody), typeof(SphereCollider));
		zone.spawnParticles = Engine.MakePrefab(Scenes.Make("Poof", null));
		Run(0.1f);
		Assert.False(ball.rewardObject.active);
		// The second Shoot does nothing: the velocity zeroed between the two calls stays zero.
		ball.Shoot();
		ball.rigidbody.velocity = Vector3.zero;
		ball.Shoot();
		Assert.Equal(Vector3.zero, ball.rigidbody.velocity);
		goal.SendMessage("OnTriggerEnter", ball.collider);
		goal.SendMessage("OnTriggerEnter", scored.collider);
		// This velocity is handed to the reward when Max touches the ball.
		ball.rigidbody.velocity = new Vector3(3, 4, 0);
		foreach (MonsterFootball b in new MonsterFootball[] { ball, scored })
			b.SendMessage("OnCollisionEnter", new Collision(b.collider, gh.max.collider, Vector3.left));
		// A second later the touched ball is gone, and its reward sits where the ball started,
		// (90, 5, 0), moving at (3, 4, 0); the scored ball gives none.
		Run(1);
		Assert.True(ball == null);
		Assert.True(ball.rewardObject.active);
		Assert.Equal(new Vector3(90, 5, 0), ball.rewardObject.transform.position);
		Assert.Equal(new Vector3(3, 4, 0), ball.rewardObject.rigidbody.velocity);
		Assert.True(Played(ball.sound));
		Assert.False(scored.rewardObject.active);

		// The basketball at x 100 lies outside the 50-unit zone, so it is put back at the origin
		// with zero velocity and a poof.
		zone.ball.transform.position = new Vector3(100, 0, 0);
		zone.ball.rigidbody.velocity = Vector3.right;
		Run(0.02f);
		Assert.Equal(Vector3.zero, zone.ball.transform.position);
		Assert.Equal(Vector3.zero, zone.ball.rigidbody.velocity);
		Assert.NotNull(GameObject.Find("Poof(Clone)"));
		// With the basketball destroyed, the zone removes its own ProtectBBall within 0.06
		// seconds.
		Object.Destroy(zone.ball);
		Run(0.06f);
		Assert.Null(zone.GetComponent(typeof(ProtectBBall)));
		NoErrors();
	}

	[Fact]
	public void TheFootballMaxTouchesGivesNoRewardWhenItGoesInTheGoalWithinTheDelay()
	{
		GameHandler gh = InLevel.Start();
		MonsterFootball ball = Football("Football");
		MonsterFootballGoal goal = Add<MonsterFootballGoal>("Goal", null, typeof(BoxCollider));
		goal.football = ball.gameObject;
		Run(0.1f);
		// Max's touch and the goal arrive in the same frame, so the goal falls within the delay
		// before the reward and cancels it.
		ball.SendMessage("OnCollisionEnter", new Collision(ball.collider, gh.max.collider, Vector3.left));
		goal.SendMessage("OnTriggerEnter", ball.collider);
		Run(1);
		Assert.False(ball.rewardObject.active);
		Assert.False(Played(ball.sound));
		NoErrors();
	}

	[Fact]
	public void TheMonstersTeaseHoldsTheCameraThenShowsWhatItHidAndTakesItsRigAway()
	{
		GameHandler gh = InLevel.Start();
		Transform rig = Scenes.Make("MonsterTease", null).transform;
		// monster3D sits under Model and Armature below the rig root, and the tease destroys that
		// root as a whole.
		MonsterAnimator monster = Add<MonsterAnimator>("monster3D", Scenes.Make("Model", Scenes.Make("Armature", rig).transform).transform, typeof(Animation));
		monster.animation.clip = new AnimationClip("monster", 10);
		monster.activateOnDestroy = Scenes.Make("Way", null);
		// The way stays hidden until the tease ends.
		Tools.DeActivateObjectAndChildren(monster.activateOnDestroy);
		Run(0.1f);
		Assert.True(monster.animation.IsPlaying("idle"));
		monster.SendMessage("PlayStartTease");
		// 0.6 seconds after the tease starts, turnAndRun is playing and the camera scroller is
		// held.
		Run(0.6f);
		Assert.True(monster.animation.IsPlaying("turnAndRun"));
		Assert.True(gh.camScroller.dontMove);
		// 2 seconds in, the rig is gone, the camera moves again and the way is active.
		Run(1.4f);
		Assert.True(rig == null);
		Assert.False(gh.camScroller.dontMove);
		Assert.True(monster.activateOnDestroy.active);
		NoErrors();
	}

	[Fact]
	public void APulleysPlatformsPullAgainstEachOtherItsRopesAndWheelsFollowAndAHookTurnsItsWheels()
	{
		GameHandler gh = InLevel.Start();
		PulleyScript pulley = Add<PulleyScript>("Pulley", null, typeof(Rigidbody));
		pulley.transform.position = new Vector3(200, 80, 0);
		pulley.pL = Body("PlatformL", null, new Vector3(190, 40, 0)).rigidbody;
		pulley.pR = Body("PlatformR", null, new Vector3(210, 40, 0)).rigidbody;
		// The left platform has mass 2, twice the right one's.
		pulley.pL.mass = 2;
		PulleyResetNeutral neutral = Add<PulleyResetNeutral>("PulleyReset", pulley.transform);
		neutral.poleLeft = pulley.pL.gameObject;
		neutral.poleRight = pulley.pR.gameObject;
		neutral.stopLeft = Body("StopL", null, new Vector3(190, 20, 0));
		neutral.stopRight = Body("StopR", null, new Vector3(210, 20, 0));
		neutral.threshold = 0.5f;
		PulleyRopeAndWheel rope = Add<PulleyRopeAndWheel>("RopeL", pulley.pL.transform, typeof(LineRenderer));
		rope.transform.position = new Vector3(190, 40, 0);
		rope.lr = (LineRenderer)rope.renderer;
		rope.wheel = Scenes.Make("WheelL", pulley.transform);
		rope.wheel.transform.position = new Vector3(190, 80, 0);
		rope.gear = pulley.gameObject;
		HookAnimateRopeAndWheels hook = Add<HookAnimateRopeAndWheels>("Crane", null);
		hook.rope = Scenes.Make("CraneRope", hook.transform, typeof(MeshRenderer));
		hook.hook = Body("Hook", null, new Vector3(300, 60, 0));
		hook.wheel1 = Scenes.Make("CraneWheel1", hook.transform);
		hook.wheel2 = Scenes.Make("CraneWheel2", hook.transform);
		Run(0.1f);

		// A weight lands on the left platform: the right one gets the opposite push, by mass.
		pulley.pL.velocity = new Vector3(0, -5, 0);
		// The left platform moves down at 5, and the right one gets 10 upward, twice the left's
		// speed, in line with their masses.
		pulley.rigidbody.angularVelocity = new Vector3(0, 0, 2);
		hook.hook.rigidbody.velocity = new Vector3(10, 0, 0);
		Engine.Step();
		Assert.Equal(10, pulley.pR.velocity.y, 3);
		Assert.Equal(-5, pulley.pL.velocity.y, 3);
		// The rope hangs straight from the wheel's height, its texture tiled once per 10 units.
		Assert.Equal(new Vector3(190, 80, 0), rope.lr.GetPosition(1));
		// The rope runs from the platform at 40 to the wheel at 80, 40 units, so the texture scale
		// is 40 / 10 = 4.
		Assert.Equal(new Vector2(4, 1), rope.renderer.material.mainTextureScale);
		Assert.Equal(358, rope.wheel.transform.eulerAngles.z, 2);
		Assert.Equal(-0.03f, hook.rope.renderer.material.mainTextureOffset.x, 4);
		Assert.Equal(358, hook.wheel1.transform.eulerAngles.z, 2);

		// The platforms' heights above their stops add up to the rope's length.
		pulley.pL.transform.position = new Vector3(190, 39.7f, 0);
		// Both platforms stand 20 above their stops, 40 in all. With threshold 0.5, a 0.3 drop on
		// the left leaves the right platform at 40.
		Engine.Step();
		Assert.Equal(40, pulley.pR.transform.position.y, 3);
		pulley.pL.transform.position = new Vector3(190, 39, 0);
		// A drop to 39 puts the right platform at 41, since 19 + 21 keeps the sum at 40; the
		// rope's first point follows the left platform.
		Engine.Step();
		Assert.Equal(41, pulley.pR.transform.position.y, 3);
		Assert.Equal(new Vector3(190, 39, 0), rope.lr.GetPosition(0));

		// The crane stands still while the game is paused.
		InLevel.Press("Pause");
		// The offset is taken after pausing, and a tenth of a second later it is unchanged.
		float offset = hook.rope.renderer.material.mainTextureOffset.x;
		Run(0.1f);
		Assert.Equal(offset, hook.rope.renderer.material.mainTextureOffset.x);
		NoErrors();
	}

	[Fact]
	public void ARopesLineFollowsItsSegmentsToTheTipsAndTheRollingWheelBrakesNearMax()
	{
		GameHandler gh = InLevel.Start();
		Rope rope = Add<Rope>("Rope", null);
		// Collisions are off for the segments, which the assertion on child 1 reads back.
		rope.detectCollisions = false;
		for (int i = 0; i < 3; i++)
		{
			GameObject segment = Scenes.Make("Segment" + i, rope.transform, typeof(Rigidbody), typeof(CapsuleCollider));
			// Three segments of height 4, centred 4 apart at y 50, 46 and 42.
			segment.transform.position = new Vector3(100, 50 - 4 * i, 0);
			((CapsuleCollider)segment.collider).height = 4;
		}
		Scenes.Make("Knot", rope.transform, typeof(Rigidbody)); // no segment: no vertex, and the last segment's end stays
		RollingWheelElastic wheel = Add<RollingWheelElastic>("RollingWheel", null, typeof(Rigidbody), typeof(SphereCollider));
		wheel.transform.position = new Vector3(60, 5, 0);
		wheel.maxPushForce = 5;
		Run(0.1f);
		LineRenderer line = (LineRenderer)rope.renderer;
		// Three points: the first at 52, half a segment above the first centre, then 46 and 42.
		Assert.Equal(3, line.positionCount);
		Assert.Equal(new Vector3(100, 52, 0), line.GetPosition(0));
		Assert.Equal(new Vector3(100, 46, 0), line.GetPosition(1));
		Assert.Equal(new Vector3(100, 42, 0), line.GetPosition(2));
		Assert.False(rope.transform.GetChild(1).rigidbody.detectCollisions);
		rope.transform.GetChild(1).position = new Vector3(103, 46, 0);
		// With deActivate set, the line still follows a moved segment and the knot turns
		// kinematic; clearing the flag makes the first segment non-kinematic again.
		rope.deActivate = true;
		Engine.Step();
		Assert.Equal(new Vector3(103, 46, 0), line.GetPosition(1));
		Assert.True(rope.transform.GetChild(3).rigidbody.isKinematic);
		rope.deActivate = false;
		Engine.Step();
		Assert.False(rope.transform.GetChild(0).rigidbody.isKinematic);

		// 60 units from Max, of 100: drag 2; 200 units away it spins itself, capped at 5.
		Assert.Equal(2, wheel.rigidbody.angularDrag, 3);
		wheel.transform.position = new Vector3(200, 5, 0);
		Engine.Step();
		// Moved 200 units away, the wheel spins itself at maxPushForce, 5, about z.
		Assert.Equal(new Vector3(0, 0, 5), wheel.rigidbody.angularVelocity);
		NoErrors();
	}
}
