/*
 * Builds each minigame out of bare game objects, wires its public fields by hand, and checks the
 * reward or switch it triggers: tennis launcher and goal, whack-a-mole, pirate head, hammer bell,
 * organ and space invaders. Helpers make the recurring pieces. Stroke and DrawnStroke model drawn
 * ink on the DrawingColliders layer, Clips fills sound arrays, and MoleGame, PirateHead, Organ and
 * SpaceInvaders assemble whole setups. Triggers and collisions are delivered with SendMessage,
 * after which Run or Engine.Step advances time so the scripts react. Played checks which clip
 * sounded, and NoErrors closes every test.
 */
using UnityEngine;
using Xunit;

public class MiniGameTests : Host
{
	static AudioClip[] Clips(int count)
	{
		// Each clip gets its own name and a length of 1, so Played can tell the entries of one
		// array apart.
		AudioClip[] clips = new AudioClip[count];
		for (int i = 0; i < count; i++)
			clips[i] = new AudioClip("clip" + i, 1);
		return clips;
	}

	// A stroke's collider: on the DrawingColliders layer, with the given mass and velocity.
	static Collider Stroke(float mass, Vector3 velocity)
	{
		// The stroke's mass and velocity are what a mole judges; the tests use mass 1 moving down
		// at 1 for a weak hit and mass 2 at -20 for a hard one.
		GameObject stroke = Body("Stroke", null, Vector3.zero);
		stroke.layer = LayerMask.NameToLayer("DrawingColliders");
		stroke.rigidbody.mass = mass;
		stroke.rigidbody.velocity = velocity;
		return stroke.collider;
	}

	static OnOffLaser Laser()
	{
		// The laser has Beam, Target and Sparks children; the tennis tests read the Beam's active
		// flag to see whether the laser is on.
		GameObject laser = Scenes.Make("Laser", null, typeof(OnOffLaser));
		OnOffLaser script = (OnOffLaser)laser.GetComponent(typeof(OnOffLaser));
		script.laserGraphic = Scenes.Make("Beam", laser.transform).transform;
		script.laserTarget = Scenes.Make("Target", laser.transform).transform;
		script.laserSparks = Scenes.Make("Sparks", laser.transform).transform;
		return script;
	}

	[Fact]
	public void TennisBallLaunchedAndBattedIntoTheGoalSwitchesTheLaserOff()
	{
		TennisBallLauncher launcher = (TennisBallLauncher)Scenes.Make("Launcher", null, typeof(TennisBallLauncher)).GetComponent(typeof(TennisBallLauncher));
		launcher.spawnObject = Engine.MakePrefab(Body("obj_tennisBall", null, Vector3.zero));
		launcher.autoSpawn = true;
		// An interval of 10 puts no second spawn within the 0.4 seconds the test runs, so only one
		// clone exists to find.
		launcher.spawnInterval = 10;
		launcher.spawnVelocity = new Vector3(0, 50, 0);
		GameObject bat = Scenes.Make("Bat", null, typeof(BoxCollider), typeof(TennisScript));
		TennisGoalScript goal = (TennisGoalScript)Scenes.Make("Goal", null, typeof(BoxCollider), typeof(TennisGoalScript)).GetComponent(typeof(TennisGoalScript));
		goal.targetToActivate = Laser().gameObject;
		goal.sound = new AudioClip("goal", 1);
		Run(0.3f);
		// Spawned copies carry the prefab's name with "(Clone)" appended.
		GameObject ball = GameObject.Find("obj_tennisBall(Clone)");
		Assert.Equal(new Vector3(0, 50, 0), ball.rigidbody.velocity);
		// The bat sends the ball 300 to the left, whatever velocity it arrived with.
		bat.SendMessage("OnTriggerEnter", ball.collider);
		Assert.Equal(Vector3.left * 300, ball.rigidbody.velocity);
		// The ball entering the goal switches off the beam of the linked laser and plays the goal
		// sound.
		goal.SendMessage("OnTriggerEnter", ball.collider);
		Run(0.1f);
		Assert.False(goal.targetToActivate.transform.Find("Beam").gameObject.active);
		Assert.True(Played(goal.sound));
		NoErrors();
	}

	static WackAMoleGimick MoleGame(float popupTime)
	{
		// A Tools object is placed in the scene together with the game.
		Scenes.Make("Tools", null, typeof(Tools));
		WackAMoleGimick game = (WackAMoleGimick)Scenes.Make("WackAMole", null, typeof(AudioSource), typeof(WackAMoleGimick)).GetComponent(typeof(WackAMoleGimick));
		// Four moles with maxMolesAwake 1; the pop-up tests still find two up at once.
		game.numberOfMoles = 4;
		game.maxMolesAwake = 1;
		game.popupTime = popupTime;
		game.sndClips = Clips(4);
		game.rewardPickup = Body("Reward", null, Vector3.zero);
		game.spawnVelocity = new Vector3(0, 100, 0);
		game.moles = new GameObject[4];
		for (int i = 0; i < 4; i++)
		{
			game.moles[i] = Scenes.Make("Mole" + i, game.transform, typeof(BoxCollider), typeof(Mole));
			// The moles are spaced 10 apart on x; a popped mole rises above y 0.
			game.moles[i].transform.position = new Vector3(i * 10, 0, 0);
			Mole mole = (Mole)game.moles[i].GetComponent(typeof(Mole));
			mole.myParent = game.gameObject;
			mole.force = 10;
			mole.wakeTime = 2;
			// Each mole wakes for 2 seconds and leaves a clone of the death particles when it is
			// taken out.
			mole.deathParticles = Engine.MakePrefab(new GameObject("MoleDeath"));
		}
		return game;
	}

	[Fact]
	public void WhackingFourMolesWithAStrokeLaunchesTheReward()
	{
		WackAMoleGimick game = MoleGame(1);
		// With popupTime 1, a mole is up and active by 1.2 seconds while the reward is still
		// hidden.
		Run(1.2f);
		Assert.False(game.rewardPickup.active);
		Assert.Contains(game.moles, m => ((Mole)m.GetComponent(typeof(Mole))).imActive && m.transform.position.y > 0);
		Collider stroke = Stroke(2, new Vector3(0, -20, 0));
		foreach (GameObject mole in game.moles)
			mole.SendMessage("OnTriggerEnter", stroke);
		Run(0.1f);
		// After four hard hits every mole is destroyed, so each compares equal to null. The reward
		// is shown and launched at spawnVelocity, with the last of the four clips played.
		Assert.All(game.moles, m => Assert.True(m == null));
		Assert.True(game.rewardPickup.active);
		Assert.Equal(game.spawnVelocity, game.rewardPickup.rigidbody.velocity);
		Assert.True(Played(game.sndClips[3]));
		NoErrors();
	}

	// The pirate head with its eye patch and hidden secret, after its first frame, and three chests.
	static PirateHeadGimick PirateHead(out Collider[] chests)
	{
		PirateHeadGimick head = (PirateHeadGimick)Scenes.Make("PirateHead", null, typeof(AudioSource), typeof(BoxCollider), typeof(PirateHeadGimick)).GetComponent(typeof(PirateHeadGimick));
		head.eyePatch = Scenes.Make("EyePatch", head.transform).transform;
		// The patch's own position is (1, 2, 0); after the first frame it sits at 1000 up until
		// all three chests arrive.
		head.eyePatch.localPosition = new Vector3(1, 2, 0);
		// The secret has a child, SecretPickup, which must become active along with it.
		head.secretPickup = Scenes.Make("Secret", null).transform;
		Scenes.Make("SecretPickup", head.secretPickup);
		head.hitSounds = Clips(4);
		chests = new Collider[3];
		for (int i = 0; i < 3; i++)
		{
			// Chests get ids 0 to 2, which is what lets a repeated chest count only once.
			chests[i] = Body("Chest" + i, null, Vector3.zero, typeof(ChestScript)).collider;
			((ChestScript)chests[i].GetComponent(typeof(ChestScript))).id = i;
		}
		// A tenth of a second lets the head's first frame run and move the patch away.
		Run(0.1f);
		return head;
	}

	[Fact]
	public void ThreeChestsAtThePirateHeadShowTheEyePatchAndTheSecret()
	{
		Collider[] chests;
		PirateHeadGimick head = PirateHead(out chests);
		Assert.Equal(Vector3.up * 1000, head.eyePatch.localPosition);
		Assert.False(head.secretPickup.gameObject.active);
		foreach (Collider chest in chests)
			head.SendMessage("OnTriggerEnter", chest);
		Run(0.1f);
		// With three chests in, the patch returns to (1, 2, 0), the secret and its child show, and
		// the fourth hit sound plays.
		Assert.Equal(new Vector3(1, 2, 0), head.eyePatch.localPosition);
		Assert.True(head.secretPickup.gameObject.active && head.secretPickup.GetChild(0).gameObject.active);
		Assert.True(Played(head.hitSounds[3]));
		NoErrors();
	}

	[Fact]
	public void HammerFloatsAndTheCounterReachingTheBellLaunchesTheReward()
	{
		GameObject hammer = Body("Hammer", null, Vector3.zero, typeof(HammerGimickActivation), typeof(HammerGimickFloat));
		HammerGimickBell bell = (HammerGimickBell)Scenes.Make("Bell", null, typeof(AudioSource), typeof(HammerGimickBell)).GetComponent(typeof(HammerGimickBell));
		bell.transform.position = new Vector3(0, 50, 0);
		bell.audio.clip = new AudioClip("ding", 1);
		bell.audio.playOnAwake = false;
		bell.pushCounter = Body("PushCounter", null, Vector3.zero);
		bell.rewardPickup = Body("Reward", null, Vector3.zero);
		bell.spawnVelocity = new Vector3(0, 80, 0);
		Run(0.1f);
		// While the hammer rests at the origin its gravity is off; raised to y 2, it has gravity
		// again within 0.05 seconds.
		Assert.False(hammer.rigidbody.useGravity);
		hammer.transform.position = new Vector3(0, 2, 0);
		Run(0.05f);
		Assert.True(hammer.rigidbody.useGravity);
		// Driven down past 0 at speed 30, it stops dead with gravity off, yet the bell stays
		// quiet.
		hammer.rigidbody.velocity = new Vector3(0, -30, 0);
		hammer.transform.position = new Vector3(0, -0.5f, 0);
		Run(0.05f);
		Assert.False(hammer.rigidbody.useGravity);
		Assert.Equal(Vector3.zero, hammer.rigidbody.velocity);
		Assert.False(bell.rewardPickup.active);
		// The counter moved to y 46, 4 below the bell at 50, launches the reward at spawnVelocity
		// and rings the bell's clip.
		bell.pushCounter.transform.position = new Vector3(0, 46, 0);
		Run(0.05f);
		Assert.True(bell.rewardPickup.active);
		Assert.Equal(bell.spawnVelocity, bell.rewardPickup.rigidbody.velocity);
		Assert.True(Played(bell.audio.clip));
		NoErrors();
	}

	// The organ: keys pop up on the metronome's beat in measures 2 and 3; the stroke hitting each pipe
	// at its note's height plays the tune, and measure 4 judges it.
	static MusicGimmickScript Organ(int[] notes)
	{
		// The metronome sits on an object named soundController, created before the organ.
		Scenes.Make("soundController", null, typeof(Metronom));
		MusicGimmickScript organ = (MusicGimmickScript)Scenes.Make("Organ", null, typeof(MusicGimmickScript)).GetComponent(typeof(MusicGimmickScript));
		organ.keyNotes = notes;
		organ.keys = new GameObject[notes.Length];
		for (int i = 0; i < notes.Length; i++)
		{
			organ.keys[i] = Body("Key" + i, organ.transform, Vector3.zero, typeof(MusicPipeCollider));
			MusicPipeCollider pipe = (MusicPipeCollider)organ.keys[i].GetComponent(typeof(MusicPipeCollider));
			// Each pipe is linked back to the organ and knows its index, so a hit can be matched
			// to keyNotes at the same position.
			pipe.organ = organ.gameObject;
			pipe.pipeNumber = i;
		}
		organ.sounds = Scenes.Make("OrganSounds", null, typeof(AudioSource));
		// Five clips, one more than the highest note used in these tests.
		organ.soundFiles = Clips(5);
		organ.goboWhistle = Scenes.Make("Whistle", null, typeof(AudioSource));
		organ.goboWhistle.audio.clip = new AudioClip("whistle", 1);
		organ.reward = Body("Reward", organ.transform, Vector3.zero);
		return organ;
	}

	static void PlayPipes(MusicGimmickScript organ, int[] heights)
	{
		Collider stroke = Stroke(1, Vector3.down);
		for (int i = 0; i < heights.Length; i++)
		{
			// Each pipe is placed 5 apart on x at the height of its note times keyHeights, and
			// then struck from above. For the tune {1, 3, 2, 4}, pipe 1 sits at 3 × keyHeights.
			organ.keys[i].transform.localPosition = new Vector3(i * 5, heights[i] * organ.keyHeights, 0);
			organ.keys[i].SendMessage("OnCollisionEnter", new Collision(organ.keys[i].collider, stroke, Vector3.down));
		}
	}

	[Fact]
	public void PlayingTheOrgansTuneOnItsPipesGivesTheReward()
	{
		MusicGimmickScript organ = Organ(new int[] { 1, 3, 2, 4 });
		// By 5.2 seconds the keys have popped up, the first with velocity (0, 200, 0).
		Run(5.2f);
		Assert.False(organ.reward.active);
		Assert.Equal(new Vector3(0, 200, 0), organ.keys[0].rigidbody.velocity);
		PlayPipes(organ, organ.keyNotes);
		Assert.True(Played(organ.soundFiles[2]));
		// Five seconds on, the judging measure has given the reward at (-50, 200, 0), and the last
		// key is back at height 0.
		Run(5);
		Assert.True(organ.reward.active);
		Assert.Equal(new Vector3(-50, 200, 0), organ.reward.rigidbody.velocity);
		Assert.Equal(0, organ.keys[3].transform.localPosition.y);
		NoErrors();
	}

	[Fact]
	public void TheBatLeavesKinematicBodiesAndTheGoalCountsOnlyTheBall()
	{
		GameObject bat = Scenes.Make("Bat", null, typeof(BoxCollider), typeof(TennisScript));
		TennisGoalScript goal = (TennisGoalScript)Scenes.Make("Goal", null, typeof(BoxCollider), typeof(TennisGoalScript)).GetComponent(typeof(TennisGoalScript));
		goal.targetToActivate = Laser().gameObject;
		// The box carries the ball's name but a kinematic body.
		GameObject box = Body("obj_tennisBall", null, Vector3.zero);
		box.rigidbody.isKinematic = true;
		Run(0.1f);
		bat.SendMessage("OnTriggerEnter", box.collider);
		goal.SendMessage("OnTriggerEnter", box.collider);
		Run(0.1f);
		// The bat leaves the kinematic body at rest and the goal leaves the laser on.
		Assert.Equal(Vector3.zero, box.rigidbody.velocity);
		Assert.True(goal.targetToActivate.transform.Find("Beam").gameObject.active);
		NoErrors();
	}

	[Fact]
	public void AWeakHitOnlySendsTheMoleDownAndAMoleCountsOnce()
	{
		// popupTime 100 keeps moles from popping up on their own, so the test wakes the first one
		// itself.
		WackAMoleGimick game = MoleGame(100);
		Run(0.1f);
		Mole first = (Mole)game.moles[0].GetComponent(typeof(Mole));
		first.ActivateMe();
		first.SendMessage("OnTriggerEnter", Stroke(1, Vector3.down));
		Run(0.1f);
		// A weak hit sends the mole down without destroying it.
		Assert.False(first.imActive);
		Assert.NotNull(game.moles[0]);
		Collider stroke = Stroke(2, new Vector3(0, -20, 0));
		// Mole 0 is hit twice, yet with moles 1 and 2 that makes three counted hits and no reward;
		// only the fourth distinct mole gives it.
		game.moles[0].SendMessage("OnTriggerEnter", stroke);
		game.moles[0].SendMessage("OnTriggerEnter", stroke);
		game.moles[1].SendMessage("OnTriggerEnter", stroke);
		game.moles[2].SendMessage("OnTriggerEnter", stroke);
		Run(0.1f);
		Assert.False(game.rewardPickup.active);
		game.moles[3].SendMessage("OnTriggerEnter", stroke);
		Run(0.1f);
		Assert.True(game.rewardPickup.active);
		NoErrors();
	}

	static int MolesUp(WackAMoleGimick game)
	{
		// Counts the moles whose imActive is set; destroyed moles would fail here, so it is only
		// used before any hard hit.
		int n = 0;
		foreach (GameObject m in game.moles)
			if (((Mole)m.GetComponent(typeof(Mole))).imActive)
				n++;
		return n;
	}

	[Fact]
	public void AMoleSentDownByAWeakHitFreesItsPlaceOnceSoNoMoreMolesThanAllowedAreUp()
	{
		WackAMoleGimick game = MoleGame(100);
		Run(1.2f); // the first pop-up, a second after the start
		GameObject first = System.Array.Find(game.moles, m => ((Mole)m.GetComponent(typeof(Mole))).imActive);
		Run(1);
		// PopUp is called at most 20 times, stopping once two moles are up.
		for (int i = 0; i < 20 && MolesUp(game) < 2; i++)
			game.PopUp();
		// The weak hit and the end of the wake time both send the first mole down, and its place
		// must be freed only once.
		first.SendMessage("OnTriggerEnter", Stroke(1, Vector3.down));
		Run(1); // the first mole's wake time runs out as well
		for (int i = 0; i < 20; i++)
			game.PopUp();
		Assert.Equal(2, MolesUp(game)); // maxMolesAwake 1 lets two be up
		NoErrors();
	}

	[Fact]
	public void MolesPopUpAgainWhenTheGameIsSwitchedOffWithMolesUpAndOnAgain()
	{
		// Pop-ups every 0.2 seconds with a wake time of 100, so risen moles stay up.
		WackAMoleGimick game = MoleGame(0.2f);
		foreach (GameObject m in game.moles)
			((Mole)m.GetComponent(typeof(Mole))).wakeTime = 100;
		Run(3);
		Assert.Equal(2, MolesUp(game));
		// Turning the whole game off and on again with two moles up must not stop the pop-ups or
		// lose count of them.
		game.gameObject.SetActiveRecursively(false);
		Run(0.1f);
		game.gameObject.SetActiveRecursively(true);
		Run(4);
		Assert.Equal(2, MolesUp(game));
		NoErrors();
	}

	[Fact]
	public void APirateChestCountsOnceAndOnlyWhileItStays()
	{
		Collider[] chests;
		PirateHeadGimick head = PirateHead(out chests);
		// Chest 0 entering twice counts once, and chest 1 leaving undoes its count, so three
		// enters leave chestsFound at 2.
		head.SendMessage("OnTriggerEnter", chests[0]);
		head.SendMessage("OnTriggerEnter", chests[0]);
		head.SendMessage("OnTriggerEnter", chests[1]);
		head.SendMessage("OnTriggerExit", chests[1]);
		head.SendMessage("OnTriggerEnter", chests[2]);
		Run(0.1f);
		Assert.Equal(2, head.chestsFound);
		Assert.False(head.secretPickup.gameObject.active);
		// Chest 1 coming back makes the third and shows the secret.
		head.SendMessage("OnTriggerEnter", chests[1]);
		Run(0.1f);
		Assert.True(head.secretPickup.gameObject.active);
		NoErrors();
	}

	[Fact]
	public void AWrongNoteLosesTheRoundAndTheNextRoundCanStillWin()
	{
		MusicGimmickScript organ = Organ(new int[] { 1, 3, 2, 4 });
		Run(5.2f);
		// The third pipe is played at 5 instead of 2, so this round gives no reward and the keys
		// drop back.
		PlayPipes(organ, new int[] { 1, 3, 5, 4 });
		Run(5);
		Assert.False(organ.reward.active);
		Assert.Equal(0, organ.keys[3].transform.localPosition.y);
		// The next round's keys come 5.2 seconds later, and the right tune then wins.
		Run(5.2f);
		PlayPipes(organ, organ.keyNotes);
		Run(5);
		Assert.True(organ.reward.active);
		NoErrors();
	}

	// A stroke as the pen leaves it: the Drawing with its body, and a part whose collider the triggers see.
	static Collider DrawnStroke(float mass)
	{
		// The body sits on the Drawing and the collider on its child, so the collider's
		// attachedRigidbody is the Drawing's body.
		GameObject drawing = Scenes.Make("Drawing", null, typeof(Rigidbody), typeof(Drawing));
		drawing.rigidbody.mass = mass;
		((Drawing)drawing.GetComponent(typeof(Drawing))).deleteEffect = Engine.MakePrefab(new GameObject("InkSplash"));
		GameObject part = Scenes.Make("Part", drawing.transform, typeof(BoxCollider));
		// The tag and layer are what the cannon and the invaders look for.
		part.tag = "Drawings";
		part.layer = LayerMask.NameToLayer("DrawingColliders");
		return part.collider;
	}

	// The level with the space invaders: the cannon, and four invaders in rows under the gimmick.
	static SpaceInvadersGimmick SpaceInvaders(out SpaceInvaderCannon cannon, out GameObject[] invaders)
	{
		// InLevel.Start provides the level, including the CameraScroller the game's cam is taken
		// from.
		InLevel.Start();
		GameObject lowCamera = Scenes.Make("Space Camera Trigger", null, typeof(BoxCollider), typeof(CameraTargetAttributes), typeof(CameraChangeTrigger));
		cannon = (SpaceInvaderCannon)Scenes.Make("Cannon", null, typeof(BoxCollider), typeof(AudioSource), typeof(Audio), typeof(SpaceInvaderCannon)).GetComponent(typeof(SpaceInvaderCannon));
		// A fuse clip of 2 seconds and a boom of 1.
		cannon.cannonFuse = new AudioClip("fuse", 2);
		cannon.cannonBoom = new AudioClip("boom", 1);
		SpaceInvadersGimmick game = (SpaceInvadersGimmick)Scenes.Make("SpaceInvaders", null, typeof(SpaceInvadersGimmick)).GetComponent(typeof(SpaceInvadersGimmick));
		game.cameraTriggerLow = lowCamera;
		game.cam = ((CameraScroller)UnityEngine.Object.FindObjectOfType(typeof(CameraScroller))).gameObject;
		game.goboHitSounds = Clips(4);
		game.rewardPickup = Body("Reward", null, Vector3.zero);
		game.spawnVelocity = new Vector3(0, 60, 0);
		invaders = new GameObject[4];
		for (int i = 0; i < 4; i++)
		{
			// Each invader sits under its own row object below the game.
			invaders[i] = Scenes.Make("Invader" + i, Scenes.Make("Row" + i, game.transform).transform, typeof(BoxCollider), typeof(SpaceInvaderTrigger));
			((SpaceInvaderTrigger)invaders[i].GetComponent(typeof(SpaceInvaderTrigger))).explosion = Engine.MakePrefab(new GameObject("Explosion"));
		}
		return game;
	}

	[Fact]
	public void CannonShotStrokesTakeOutFourInvadersAndLaunchTheReward()
	{
		SpaceInvaderCannon cannon;
		GameObject[] invaders;
		SpaceInvadersGimmick game = SpaceInvaders(out cannon, out invaders);
		Run(0.1f);
		Assert.False(game.rewardPickup.active);
		foreach (GameObject invader in invaders)
		{
			// A stroke of mass 100 is made and given a tenth of a second before it reaches the
			// cannon.
			Collider stroke = DrawnStroke(100);
			Run(0.1f);
			cannon.SendMessage("OnTriggerEnter", stroke);
			// 1.9 seconds after entering, the cannon still holds the stroke still; by 2.1 seconds
			// it flies up at 220.
			Run(1.9f);
			Assert.Equal(Vector3.zero, stroke.attachedRigidbody.velocity);
			Run(0.2f);
			Assert.Equal(Vector3.up * 220, stroke.attachedRigidbody.velocity);
			// An invader hit by the flying stroke is destroyed together with the stroke.
			invader.SendMessage("OnTriggerEnter", stroke);
			Run(0.1f);
			Assert.True(stroke == null && invader == null);
		}
		// Four invaders taken out launch the reward at spawnVelocity.
		Assert.True(game.rewardPickup.active);
		Assert.Equal(game.spawnVelocity, game.rewardPickup.rigidbody.velocity);
		Assert.True(Played(cannon.cannonBoom));
		NoErrors();
	}

	[Fact]
	public void TheCannonDropsStrokesWithoutABodyAndASlowStrokeMissesTheInvader()
	{
		SpaceInvaderCannon cannon;
		GameObject[] invaders;
		SpaceInvadersGimmick game = SpaceInvaders(out cannon, out invaders);
		// A part tagged as a drawing, but with no body and no Drawing.
		GameObject loose = Scenes.Make("LoosePart", null, typeof(BoxCollider));
		loose.tag = "Drawings";
		Collider stroke = DrawnStroke(1);
		// A stroke of mass 1 rising at 20 is too slow to take out the invader.
		stroke.attachedRigidbody.velocity = new Vector3(0, 20, 0);
		Run(0.1f);
		cannon.SendMessage("OnTriggerEnter", loose.collider);
		invaders[0].SendMessage("OnTriggerEnter", stroke);
		Run(0.1f);
		// The cannon removes the part without a body; the slow stroke and the invader both remain,
		// and no hit is counted.
		Assert.True(loose == null);
		Assert.True(stroke != null && invaders[0] != null);
		Assert.Equal(0, game.hits);
		NoErrors();
	}
}
