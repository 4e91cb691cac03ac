/*
 * Builds the first level in code by creating game objects and wiring their components' fields to
 * one another, all from a single call to Level. Level works top to bottom: geometry and bounds,
 * global services, Max's model and body, the pen, the camera rig and drawing boundary, then the
 * references GameHandler and Score hold, and last the level's triggers and pickups. The helpers
 * stack: Zone builds on Solid, and every text in the pause menu and end screen comes from Caption.
 * Order matters where one object is handed to another: maxCamera must exist before any Player
 * call, and penCam before the HUD, fade quad and EndScreen are parented to it.
 */
using System;
using UnityEngine;

/// <summary>
/// The first level, "Welcome home!" (build index 2): ground, a ledge to climb, Max, the camera rig
/// (the scroller whose child camera carries GameHandler, Score and Message), the pen, the pen
/// camera with the HUD, the end screen and the fade quad, the start fade, and the level's pickups,
/// secret, ink power-up, ink drain, checkpoint, camera triggers and end zone. Max's 3D model
/// ("max3D" with the bone "Bip01" and "max head") is an object of its own, looked up by name, so a
/// Max made from the prefab (super Max, a respawn) uses the same one. The drawing boundary follows
/// the camera; its edge strips are where the pen cannot draw.
/// </summary>
public static partial class Scenes
{
	public static void Level()
	{
		GameObject levelBounds = Make("LevelBounds", null, typeof(LevelAttributes));
		((LevelAttributes)levelBounds.GetComponent(typeof(LevelAttributes))).bounds = new Rect(-100, -60, 800, 300);
		// Centre -10 with height 20 puts the ground's top surface at y = 0; width 800 about x =
		// 300 spans -100 to 700.
		Solid("Ground", null, new Vector3(300, -10, 0), new Vector3(800, 20, 20));
		// The ledge spans x 40 to 60 and y 35 to 45, so its top is 45 above the ground.
		Solid("Ledge", null, new Vector3(50, 40, 0), new Vector3(20, 10, 20));

		Make("Tools", null, typeof(Tools));
		Make("AudioMixer", null, typeof(AudioMixer));
		Hints hints = (Hints)Make("Hints", null, typeof(Hints)).GetComponent(typeof(Hints));
		// A chained assignment, so all four hints share one 64×64 texture object.
		hints.arrowUp = hints.shift = hints.space = hints.keyboard = new Texture2D(64, 64);
		GameObject messages = Make("MessageHandler", null, typeof(JapTextureHolder), typeof(MessageHandler));
		((MessageHandler)messages.GetComponent(typeof(MessageHandler))).japHolder = (JapTextureHolder)messages.GetComponent(typeof(JapTextureHolder));
		// The looper is a child of soundController, which carries the Metronom; each of the four
		// tracks gets one loop of length 10.
		MusicLooper looper = (MusicLooper)Make("soundLooper", Make("soundController", null, typeof(Metronom)).transform, typeof(MusicLooper)).GetComponent(typeof(MusicLooper));
		looper.basLoops = new AudioClip[] { new AudioClip("bas", 10) };
		looper.trommeLoops = new AudioClip[] { new AudioClip("tromme", 10) };
		looper.mid1Loops = new AudioClip[] { new AudioClip("mid1", 10) };
		looper.melodiLoops = new AudioClip[] { new AudioClip("melodi", 10) };

		GameObject max3D = Make("max3D", null, typeof(Animation), typeof(MaxAnimator));
		// The same start point Player gives Max's body, so the model and the body begin together.
		max3D.transform.position = new Vector3(0, 5, 0);
		max3D.animation.clip = new AnimationClip("max", 10);
		Make("Bip01", max3D.transform);
		GameObject head = Make("max head", max3D.transform, typeof(MeshRenderer), typeof(LookAfterDrawing));
		// Materials returns seven new materials, one for each slot of the head's renderer.
		head.renderer.sharedMaterials = Materials(7);

		GameObject maxCamera = Engine.MakePrefab(Make("MaxCamera", null, typeof(Camera)));
		maxCamera.camera.enabled = false;
		Player(maxCamera, false);
		GameObject penCam = Make("PenCam", null, typeof(Camera));
		// Far below the level's bounds (which reach down only to y -60), so the HUD, end screen
		// and fade under this camera sit apart from the level geometry.
		penCam.transform.position = new Vector3(0, -1000, -200);
		MarkerPen();

		GameObject rig = Make("CameraPlatform", null, typeof(CameraScroller), typeof(CameraTargetAttributes), typeof(FollowMe2D));
		GameObject cam = Make("Camera", rig.transform, typeof(Camera), typeof(AudioListener), typeof(CameraPositionManager), typeof(CustomCursor), typeof(Message), typeof(Score), typeof(GameHandler));
		cam.tag = "MainCamera";
		cam.transform.localPosition = new Vector3(0, 0, -200);
		((CameraScroller)rig.GetComponent(typeof(CameraScroller))).cam = cam.camera;
		// Parented to the rig, so the 308×231 activity box moves with the camera.
		Zone("ActivityArea", rig.transform, Vector3.zero, new Vector3(308, 231, 10), typeof(ActivityArea));
		GameObject boundary = Make("DrawingBoundary", null, typeof(DrawingBoundaryScript));
		// With width 10 at x = ±149, each side strip's outer edge lies at ±154, half the activity
		// area's width of 308.
		Solid("Left", boundary.transform, new Vector3(-149, 0, 0), new Vector3(10, 231, 20));
		Solid("Right", boundary.transform, new Vector3(149, 0, 0), new Vector3(10, 231, 20));
		// At y = ±110 with height 10, the top and bottom strips reach ±115, just inside half the
		// area's height of 231.
		Solid("Top", boundary.transform, new Vector3(0, 110, 0), new Vector3(308, 10, 20));
		Solid("Bottom", boundary.transform, new Vector3(0, -110, 0), new Vector3(308, 10, 20));

		GameObject fadeCam = Make("StartFadeCam", null, typeof(Camera));
		// The CopyScreen quad sits 10 units in front of the start fade camera.
		Make("CopyScreen", fadeCam.transform, typeof(MeshRenderer), typeof(CopyScreen)).transform.localPosition = new Vector3(0, 0, 10);

		GameHandler handler = (GameHandler)cam.GetComponent(typeof(GameHandler));
		handler.timeSpeed = 1;
		handler.beginGamePauseMode = true;
		handler.message = (Message)cam.GetComponent(typeof(Message));
		handler.penCam = penCam.camera;
		// Each Player call builds a new Max; with true it also gets the super materials.
		handler.maxPrefab = Engine.MakePrefab(Player(maxCamera, false));
		handler.superMaxPrefab = Engine.MakePrefab(Player(maxCamera, true));
		handler.ingameMenu = PauseMenu();
		// Caption returns the ChangeText, so its gameObject is what becomes the prefab.
		handler.levelTitle = Engine.MakePrefab(Caption("LevelTitle", null).gameObject);
		handler.fadeToBlack = (AlphaTween)Make("FadeToBlack", penCam.transform, typeof(MeshRenderer), typeof(AlphaTween)).GetComponent(typeof(AlphaTween));
		handler.fadeToBlack.transform.localPosition = new Vector3(0, 0, 20);
		handler.monsterStealingInk = (MonsterStealingInkScript)Make("InkMonster", null, typeof(AudioSource), typeof(MonsterStealingInkScript)).GetComponent(typeof(MonsterStealingInkScript));
		// A pop time of 0.5 matches the length of the monsterPop clip set below.
		handler.monsterStealingInk.popTime = 0.5f;
		handler.monsterStealingInk.stayTime = 1;
		handler.monsterStealingInk.audio.clip = new AudioClip("monsterPop", 0.5f);
		handler.monsterStealingInk.monsterLaughs = new AudioClip[] { new AudioClip("monsterLaugh", 1) };
		GameObject stream = Make("InkStream", null, typeof(InkToMonsterStreamScript));
		((InkToMonsterStreamScript)stream.GetComponent(typeof(InkToMonsterStreamScript))).inkGraphic = Make("InkDrop", stream.transform, typeof(MeshRenderer)).transform;
		// The prefab is the stream together with its InkDrop child, whose transform the stream
		// script holds.
		handler.monsterStealingInk.InkParticlePrefab = Engine.MakePrefab(stream);

		Score score = (Score)cam.GetComponent(typeof(Score));
		score.hud = (Hud)Make("Hud", penCam.transform, typeof(MeshRenderer), typeof(Hud)).GetComponent(typeof(Hud));
		score.hud.renderer.sharedMaterials = Materials(4);
		// Sparks sits two levels down, under Bulb under the pen camera, and carries both the
		// emitter and the holder the HUD uses.
		score.hud.pickupHolder = (PickupTempHolder)Make("Sparks", Make("Bulb", penCam.transform).transform, typeof(ParticleEmitter), typeof(PickupTempHolder)).GetComponent(typeof(PickupTempHolder));
		GameObject secretFeedback = Make("SecretFeedback", null, typeof(SecretFeedback));
		Caption("SecretCount", secretFeedback.transform);
		// The prefab carries its SecretCount caption as a child.
		score.secretFeedbackPrefab = Engine.MakePrefab(secretFeedback);
		score.dummyPickupPrefab = Engine.MakePrefab(Make("DummyPickup", null, typeof(MeshRenderer)));
		score.loosePickUpSound = new AudioClip("loosePickup", 0.3f);
		EndScreen(penCam.transform);

		// The first section: its activity handler switches the pickups on near the camera.
		Transform section = Make("Section1", null).transform;
		// The zone spans x -50 to 150 and y -30 to 70, covering both pickups at x 30 and 70; the
		// Rigidbody is there because Unity reports trigger contacts only when one of the colliders
		// has a rigidbody.
		Zone("ActivityHandler", section, new Vector3(50, 20, 0), new Vector3(200, 100, 10), typeof(Rigidbody), typeof(ActivityHandler));
		Token("Pickup1", section, new Vector3(30, 5, 0), typeof(Pickup));
		Token("Pickup2", section, new Vector3(70, 5, 0), typeof(Pickup));
		// Secret1, the ink power-up and everything below it are not under Section1.
		Token("Secret1", null, new Vector3(120, 20, 0), typeof(PickupSecret));
		InkPowerUp inkUp = (InkPowerUp)Token("InkPowerUp", null, new Vector3(90, 5, 0), typeof(InkPowerUp)).GetComponent(typeof(InkPowerUp));
		// 30 ink against the pen's capacity of 100, of which 50 is used at the start.
		inkUp.amount = 30;
		inkUp.sound = new AudioClip("inkPickup", 0.5f);
		Zone("InkDrain", null, new Vector3(150, 10, 0), new Vector3(10, 20, 10), typeof(DrainPenTrigger));
		GameObject checkpoint = Zone("Checkpoint", null, new Vector3(300, 10, 0), new Vector3(10, 20, 10), typeof(CheckpointTrigger));
		// One unit above the checkpoint trigger's centre, as a child of it.
		Make("SpawnPoint", checkpoint.transform).transform.localPosition = new Vector3(0, 1, 0);

		// The zone carries both CameraTargetAttributes and the trigger; the zoom values below are
		// read from that same object through lookout.GetComponent.
		CameraChangeTrigger lookout = (CameraChangeTrigger)Zone("CameraChange", null, new Vector3(400, 10, 0), new Vector3(20, 40, 10), typeof(CameraTargetAttributes), typeof(CameraChangeTrigger)).GetComponent(typeof(CameraChangeTrigger));
		lookout.newCameraTarget = Make("Lookout", null).transform;
		// The lookout target lies 50 beyond the trigger at x 400 and 50 higher; leaving the zone
		// hands the camera back to its previous target.
		lookout.newCameraTarget.position = new Vector3(450, 60, 0);
		lookout.returnToPreviousOnExit = true;
		CameraTargetAttributes zoom = (CameraTargetAttributes)lookout.GetComponent(typeof(CameraTargetAttributes));
		zoom.distanceModifier = 1.5f;
		zoom.stiffness = 5;
		CameraBoundsTrigger bounds = (CameraBoundsTrigger)Zone("CameraBounds", null, new Vector3(500, 10, 0), new Vector3(20, 40, 10), typeof(CameraBoundsTrigger)).GetComponent(typeof(CameraBoundsTrigger));
		// The trigger gets the LevelBounds object made first in Level, alongside its own rect.
		bounds.levelBounds = levelBounds;
		bounds.newCameraBounds = new Rect(-200, -50, 500, 250); // relative to the trigger
		// Spans x 645 to 655, inside the ground, which ends at 700.
		Zone("EndZone", null, new Vector3(650, 15, 0), new Vector3(10, 30, 10), typeof(EndTrigger));
	}

	/// <summary>Max, as placed in the level and as the prefabs for a respawn and for super Max.</summary>
	static GameObject Player(GameObject maxCamera, bool super)
	{
		// Every call makes a fresh Max at (0, 5, 0); the layer is looked up by name.
		GameObject go = Make("Max", null, typeof(Rigidbody), typeof(CapsuleCollider), typeof(ConfigurableJoint), typeof(AudioSource), typeof(MaxSounds), typeof(CharacterHealthManager), typeof(Max));
		go.layer = LayerMask.NameToLayer("Max");
		go.transform.position = new Vector3(0, 5, 0);
		CapsuleCollider body = (CapsuleCollider)go.collider;
		body.radius = 2;
		// A capsule of height 10 centred at y 5 runs from y 0 to 10, so Max starts standing
		// exactly on the ground's top.
		body.height = 10;
		Max max = (Max)go.GetComponent(typeof(Max));
		max.maxCamera = maxCamera;
		max.inAirMaterial = new PhysicMaterial();
		max.onGroundMaterial = new PhysicMaterial();
		if (super)
			max.superMaxHead = max.superMaxPants = max.superShirt = max.superShoes = new Material("super");
		MaxSounds sounds = (MaxSounds)go.GetComponent(typeof(MaxSounds));
		sounds.landSound = new AudioClip("land", 0.3f);
		sounds.runSound = new AudioClip("run", 0.4f);
		sounds.stopSound = new AudioClip("stop", 0.3f);
		sounds.slideSound = new AudioClip("slide", 0.5f);
		sounds.climbSound = new AudioClip("climb", 0.5f);
		sounds.jumpSound = new AudioClip("jump", 0.3f);
		sounds.grabSound = new AudioClip("grab", 0.3f);
		sounds.quickClimbSound = new AudioClip("quickClimb", 0.5f);
		Make("FrozenMax", go.transform, typeof(MeshRenderer));
		// When the die pane ends it sends "DeathAnimationComplete" to Max's own object; the spawn
		// pane keeps Pane's defaults.
		PaneAnimation die = Pane("MaxDieAnimation", go.transform);
		die.playOnStart = false;
		die.sendMessageOnComplete = true;
		die.messageTarget = go;
		die.message = "DeathAnimationComplete";
		Pane("MaxSpawnAnimation", go.transform);
		Make("RenderPlane", go.transform, typeof(MeshRenderer), typeof(FollowTarget2D));
		Make("HangArms", go.transform, typeof(MaxHangArms));
		((MaxSpeedTrail)Make("SpeedTrail", go.transform, typeof(ParticleEmitter), typeof(MaxSpeedTrail)).GetComponent(typeof(MaxSpeedTrail))).velocityMin = 60;
		return go;
	}

	/// <summary>A one-shot sprite animation of eight frames that runs on real time, as Max's die and spawn panes do.</summary>
	static PaneAnimation Pane(string name, Transform parent)
	{
		// Eight columns, frames 0 to 7 at 0.05 each, so one run lasts 0.4 seconds; playInPauseMode
		// lets it run while the game is paused.
		PaneAnimation pane = (PaneAnimation)Make(name, parent, typeof(MeshRenderer), typeof(PaneAnimation)).GetComponent(typeof(PaneAnimation));
		pane.numColumns = 8;
		pane.endFrame = 7;
		pane.frameTime = 0.05f;
		pane.loop = false;
		pane.playInPauseMode = true;
		return pane;
	}

	/// <summary>The pen with its ink gauge; strokes are made from the drawing prefab.</summary>
	static Pen MarkerPen()
	{
		GameObject go = Make("Pen", null, typeof(MeshRenderer), typeof(Pen));
		Pen pen = (Pen)go.GetComponent(typeof(Pen));
		pen.useMouseInput = true;
		pen.inkCapacity = 100;
		// The pen starts half full: 50 of its 100 ink already used.
		pen.inkUsed = 50;
		pen.penEnd = Make("PenEnd", go.transform);
		pen.lookPoint = Make("LookPoint", go.transform);
		pen.combineCircle = Engine.MakePrefab(Make("CombineCircle", null, typeof(MeshRenderer)));
		// Strokes are copies of this prefab, each with its own Rigidbody and joint.
		pen.drawingPrefab = Engine.MakePrefab(Make("Drawing", null, typeof(Rigidbody), typeof(ConfigurableJoint)));
		pen.walkSound = new AudioClip("drawingStep", 0.3f);
		pen.drawingAttributes = new DrawingAttributes();
		pen.drawingAttributes.material = new Material("ink");
		pen.drawingAttributes.notPhysicalYet = new Material("wet ink");
		pen.drawingAttributes.physicsMaterial = new PhysicMaterial();
		pen.drawingAttributes.particleOnDeleteEffect = Engine.MakePrefab(Make("InkSplash", null, typeof(ParticleEmitter)));
		pen.drawingAttributes.hardHit = new AudioClip("hardHit", 0.3f);
		pen.drawingAttributes.fallSound = new AudioClip("fall", 1);
		GameObject ink = Make("Ink", go.transform, typeof(MeshRenderer), typeof(Ink));
		((Ink)ink.GetComponent(typeof(Ink))).pen = pen;
		Make("InkEnd", ink.transform, typeof(MeshRenderer));
		return pen;
	}

	/// <summary>The pause menu prefab that GameHandler instantiates: a title and three buttons.</summary>
	static GameObject PauseMenu()
	{
		GameObject go = Make("IngameMenu", null, typeof(IngameMenu));
		IngameMenu menu = (IngameMenu)go.GetComponent(typeof(IngameMenu));
		Label title = (Label)Caption("Title", go.transform, typeof(Label)).GetComponent(typeof(Label));
		// Caption already put a ChangeText on the same object, so the Label picks that one up.
		title.changeText = (ChangeText)title.GetComponent(typeof(ChangeText));
		menu.title = title;
		// Each button is parented to the menu object and holds the menu back, so the whole tree
		// goes into the prefab made at the end.
		menu.resumeBtn = PauseButton("Resume", menu);
		menu.retryBtn = PauseButton("Retry", menu);
		menu.menuBtn = PauseButton("Menu", menu);
		return Engine.MakePrefab(go);
	}

	static IngameMenuButton PauseButton(string name, IngameMenu menu)
	{
		IngameMenuButton button = (IngameMenuButton)Caption(name, menu.transform, typeof(BoxCollider), typeof(AudioSource), typeof(ScaleTween), typeof(IngameMenuButton)).GetComponent(typeof(IngameMenuButton));
		button.menu = menu;
		button.mouseOverSound = new AudioClip("buttonOver", 0.2f);
		return button;
	}

	/// <summary>The level-complete screen under the pen camera, with the texts EndLevelFeedback finds by name.</summary>
	static void EndScreen(Transform penCam)
	{
		GameObject go = Make("EndLevelFeedbackHolder", penCam, typeof(AudioSource), typeof(EndLevelFeedback));
		EndLevelFeedback elf = (EndLevelFeedback)go.GetComponent(typeof(EndLevelFeedback));
		go.audio.clip = new AudioClip("levelComplete", 2);
		// Turned off so the level-complete clip does not start when the screen's object wakes.
		go.audio.playOnAwake = false;
		elf.countSound = new AudioClip("count", 0.1f);
		elf.achievementSound = new AudioClip("achievement", 1);
		elf.endLevelMusic = new AudioClip("endLevelMusic", 20);
		Make("EndLevelFeedback", go.transform, typeof(MeshRenderer));
		elf.title = Caption("Title", go.transform);
		Caption("PickupsScore", go.transform);
		Caption("SecretsScore", go.transform);
		Caption("TimeScore", go.transform);
		Caption("SpeedRunTime", go.transform);
		elf.tryAgainBtn = EndButton("TryAgain", go.transform);
		elf.nxtLvlBtn = EndButton("Continue", go.transform);
		elf.menuBtn = EndButton("Menu", go.transform);
		elf.medal = (AlphaTween)Make("Medal", go.transform, typeof(MeshRenderer), typeof(AlphaTween)).GetComponent(typeof(AlphaTween));
		// The medal fades to full alpha over one second.
		elf.medal.duration = 1;
		elf.medal.targetAlpha = 1;
		elf.smallMedal = Make("SmallMedal", go.transform, typeof(MeshRenderer));
		elf.stage1 = Make("Stage1", go.transform);
		elf.stage2 = Make("Stage2", go.transform);
		elf.stage2text = (Label)Caption("Stage2Text", elf.stage2.transform, typeof(Label)).GetComponent(typeof(Label));
		// The stage-two text lives under Stage2, not directly under the holder.
		elf.stage2text.changeText = (ChangeText)elf.stage2text.GetComponent(typeof(ChangeText));
	}

	static EndscreenButton EndButton(string name, Transform parent)
	{
		return (EndscreenButton)Caption(name, parent, typeof(BoxCollider), typeof(AudioSource), typeof(ScaleTween), typeof(EndscreenButton)).GetComponent(typeof(EndscreenButton));
	}

	/// <summary>A 3D text (TextMesh) driven by ChangeText, with the given scripts after it.</summary>
	static ChangeText Caption(string name, Transform parent, params Type[] scripts)
	{
		GameObject go = Make(name, parent, typeof(TextMesh), typeof(MeshRenderer), typeof(ChangeText));
		// TextMesh, renderer and ChangeText come first, so the extra scripts are added to an
		// object that already has the ChangeText that Label and the buttons look up.
		foreach (Type t in scripts)
			go.AddComponent(t);
		ChangeText text = (ChangeText)go.GetComponent(typeof(ChangeText));
		text.text = ""; // as the editor keeps an empty text
		return text;
	}

	/// <summary>A box that Max stands on or hangs from and the pen cannot draw through.</summary>
	static GameObject Solid(string name, Transform parent, Vector3 position, Vector3 size)
	{
		GameObject go = Make(name, parent, typeof(BoxCollider));
		// Local position, so the boundary strips sit relative to DrawingBoundary; with no parent
		// it is a world position.
		go.transform.localPosition = position;
		((BoxCollider)go.collider).size = size;
		return go;
	}

	/// <summary>A box trigger with the given scripts, on the Triggers layer, which Max's probes and the pen pass through.</summary>
	static GameObject Zone(string name, Transform parent, Vector3 position, Vector3 size, params Type[] scripts)
	{
		// Built on Solid, so the placement and box size work the same; only the layer, the trigger
		// flag and the scripts are added.
		GameObject go = Solid(name, parent, position, size);
		go.layer = LayerMask.NameToLayer("Triggers");
		go.collider.isTrigger = true;
		foreach (Type t in scripts)
			go.AddComponent(t);
		return go;
	}

	/// <summary>A small thing to pick up: a sphere trigger on the Triggers layer, with a renderer and the script.</summary>
	static GameObject Token(string name, Transform parent, Vector3 position, Type script)
	{
		GameObject go = Make(name, parent, typeof(SphereCollider), typeof(MeshRenderer), script);
		// Unlike Solid, this sets the world position, so the Section1 pickups land at the given
		// spot wherever Section1 itself sits.
		go.transform.position = position;
		go.layer = LayerMask.NameToLayer("Triggers");
		go.collider.isTrigger = true;
		return go;
	}

	static Material[] Materials(int count)
	{
		Material[] materials = new Material[count];
		for (int i = 0; i < count; i++)
			materials[i] = new Material("");
		return materials;
	}
}
