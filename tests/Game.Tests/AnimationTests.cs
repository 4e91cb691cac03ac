/*
 * Builds small GameObjects that carry the game's tween, fade, sprite-sheet and texture scripts,
 * then drives them through the frame loop. Engine.Step advances one frame and Run advances a span
 * of seconds. The tests then assert on transforms, material colours, tiling and offsets, and on
 * message counts. Receiver counts each "Done" message, so a test can check how many scripts
 * reported completion. Shown gives scripts that read renderer.material a MeshRenderer, and Sheet
 * sets up a sheet with one frame per column. Two tests set Application.isEditor and isPlaying so
 * that TileTexture runs as it does in the editor.
 */
using System;
using UnityEngine;
using Xunit;

/// <summary>Job 31: tweens, fades, sprite sheets and the texture scripts, on small objects as a scene holds them.</summary>
public class AnimationTests : Host
{
	/// <summary>Counts the completion messages sent to it.</summary>
	public class Receiver : MonoBehaviour
	{
		/// <summary>
		/// Raised by one for each "Done" message; tests compare it with the number of scripts whose
		/// message was set to "Done" and expected to fire.
		/// </summary>
		public int done;

		/// <summary>
		/// Private and never called directly here, so it is reached only by a message named "Done".
		/// </summary>
		void Done()
		{
			done++;
		}
	}

	static Receiver MakeReceiver()
	{
		// The component type is passed to the constructor, so GetComponent finds that component
		// and the cast always succeeds.
		return (Receiver)new GameObject("receiver", typeof(Receiver)).GetComponent(typeof(Receiver));
	}

	// An object with a renderer (for fades and sheets) and the given script.
	static Component Shown(string name, Type script)
	{
		// The MeshRenderer is on the object before the script is added, so the script finds a
		// renderer from its first callback on.
		return new GameObject(name, typeof(MeshRenderer)).AddComponent(script);
	}

	/// <summary>
	/// endFrame is columns - 1, so the sheet shows every column, at 0.05 s each. For example, 3
	/// columns play frames 0, 1 and 2, and the last frame's x offset is 2/3.
	/// </summary>
	static PaneAnimation Sheet(string name, int columns, bool loop)
	{
		PaneAnimation pane = (PaneAnimation)Shown(name, typeof(PaneAnimation));
		pane.numColumns = columns;
		pane.endFrame = columns - 1;
		pane.frameTime = 0.05f;
		pane.loop = loop;
		return pane;
	}

	static float Alpha(Component c)
	{
		return c.renderer.material.color.a;
	}

	[Fact]
	public void TweensReachTheirTargetsFadesFadeAndSheetsShowTheirFrames()
	{
		Receiver receiver = MakeReceiver();
		PositionTween move = (PositionTween)new GameObject("box").AddComponent(typeof(PositionTween));
		move.targetPos = new Vector3(10, 0, 0);
		move.duration = 1;
		move.tween = PositionTween.TweenMethod.LINEAR;
		move.messageTarget = receiver.gameObject;
		move.message = "Done";
		AlphaTween fade = (AlphaTween)Shown("fader", typeof(AlphaTween));
		fade.playOnStart = fade.sendMessageOnComplete = true;
		fade.targetAlpha = 1;
		fade.duration = 1;
		fade.messageTarget = receiver.gameObject;
		fade.message = "Done";
		PaneAnimation pane = Sheet("sheet", 4, true);
		// With 4 columns each frame is 0.25 of the texture wide, and it stays on screen for 0.1 s.
		pane.frameTime = 0.1f;
		SpriteManager sprites = (SpriteManager)new GameObject("sprites").AddComponent(typeof(SpriteManager));
		sprites.material = new Material("");
		sprites.material.mainTexture = new Texture2D(256, 256);
		SpriteClientScript client = (SpriteClientScript)Shown("client", typeof(SpriteClientScript));
		client.sM_go = sprites.gameObject;

		// After a single frame, the sheet has already set its tiling to one column and is on frame
		// 0. The fade toward alpha 1 has only just begun.
		Engine.Step();
		Assert.Equal(new Vector2(0.25f, 1), pane.renderer.material.mainTextureScale);
		Assert.Equal(0, pane.renderer.material.mainTextureOffset.x);
		Assert.InRange(Alpha(fade), 0, 0.5f);
		Run(0.08f);
		// Sampled early in the one-second linear move to x = 10, so it must have left 0 but not
		// reached halfway.
		float early = move.transform.position.x;
		Run(0.12f);
		// About 0.2 s in at 0.1 s per frame, the sheet is on frame 1 of 4, which gives an x offset
		// of 1/4.
		Assert.Equal(0.25f, pane.renderer.material.mainTextureOffset.x);
		Run(2);
		Assert.InRange(early, 0.01f, 5);
		// Well past the one-second duration, the move should sit at or near its target and report
		// that it is no longer playing.
		Assert.InRange(move.transform.position.x, 8, 10);
		Assert.False(move.isPlaying);
		Assert.InRange(Alpha(fade), 0.9f, 1);
		// Two completion messages: one from the move and one from the fade, both aimed at the
		// receiver.
		Assert.Equal(2, receiver.done);
		Assert.Same(sprites.material.mainTexture, client.renderer.material.mainTexture);
		// The client shows the manager's texture but through its own material instance.
		Assert.NotSame(sprites.material, client.renderer.material);
		NoErrors();
	}

	[Fact]
	public void EasingCurvesRunFromTheStartValueToTheTargetAndValueTweenStopsAtItsEnd()
	{
		Func<float, float, float, float, float>[] curves = {
			Tween.easeInOutQuad, Tween.easeOutBounce, Tween.easeInStrong, Tween.easeOutStrong, Tween.easeInRegular,
			Tween.easeOutRegular, Tween.easeInOutRegular, Tween.easeInBack, Tween.easeOutBack };
		foreach (Func<float, float, float, float, float> curve in curves)
		{
			// Called as (time, start, change, duration). At time 0 every curve gives the start
			// value 2, and at time 4, the full duration, it gives 2 + 10 = 12, to three decimals.
			Assert.Equal(2, curve(0, 2, 10, 4), 3);
			Assert.Equal(12, curve(4, 2, 10, 4), 3);
		}
		// At half the duration, the symmetric in-out curves reach the midpoint 2 + 10 / 2 = 7.
		Assert.Equal(7, Tween.easeInOutQuad(2, 2, 10, 4), 3);
		Assert.Equal(7, Tween.easeInOutRegular(2, 2, 10, 4), 3);

		ValueTween.Instance.startTween(0, 10, 2);
		Run(0.5f);
		// A quarter of the way through the two-second tween from 0 to 10 gives 2.5.
		Assert.Equal(2.5f, ValueTween.Instance.getValue(), 3);
		Run(2);
		// Run well past the end, the value is exactly the target 10, with no overshoot.
		Assert.Equal(10, ValueTween.Instance.getValue());
	}

	[Fact]
	public void PositionTweenYoyoLoopsBackAndForthAndACompletedTweenResetsAndStartsItsLinkedTween()
	{
		PositionTween swing = (PositionTween)new GameObject("swing").AddComponent(typeof(PositionTween));
		swing.targetPos = new Vector3(10, 0, 0);
		// Relative to its start, yoyo and loop make the swing go to x = 10 and back again, over
		// and over.
		swing.targetPosInRelationToStartPos = swing.yoyo = swing.loop = true;
		swing.duration = 1;
		swing.tween = PositionTween.TweenMethod.LINEAR;
		PositionTween first = (PositionTween)new GameObject("first").AddComponent(typeof(PositionTween));
		first.targetPos = new Vector3(10, 0, 0);
		first.duration = 1;
		// The first tween snaps back to its start when it completes, and linkedTween then starts
		// the second, which does not play on start.
		first.resetPosOnComplete = true;
		PositionTween second = (PositionTween)new GameObject("second").AddComponent(typeof(PositionTween));
		second.targetPos = new Vector3(0, 10, 0);
		second.duration = 1;
		second.playOnStart = false;
		first.linkedTween = second;

		bool out_ = false, back = false;
		for (int i = 0; i < 50; i++)
		{
			Engine.Step();
			if (i == 5)
				Assert.Equal(Vector3.zero, second.transform.position);
			out_ |= swing.transform.position.x > 8;
			// The swing must first pass x = 8 before a return below x = 2 counts as coming back.
			back |= out_ && swing.transform.position.x < 2;
		}
		Assert.True(out_ && back && swing.isPlaying);
		Assert.Equal(Vector3.zero, first.transform.position);
		// Within the 50 frames the first tween has finished and reset, and the second has run to
		// near y = 10.
		Assert.InRange(second.transform.position.y, 8, 10.5f);
		NoErrors();
	}

	[Fact]
	public void RotationTweenEndsOnItsTargetPlaysBackOnTheNextStartLoopsAndMessagesOnlyWhenAsked()
	{
		Receiver receiver = MakeReceiver();
		RotationTween turn = (RotationTween)new GameObject("turn").AddComponent(typeof(RotationTween));
		RotationTween swing = (RotationTween)new GameObject("swing").AddComponent(typeof(RotationTween));
		foreach (RotationTween t in new RotationTween[] { turn, swing })
		{
			t.playOnStart = true;
			t.targetRot = 90;
			t.duration = 1;
			t.rotationAxis = Vector3.forward;
			t.tween = RotationTween.TweenMethod.NORMAL_OUT;
			t.messageTarget = receiver.gameObject;
			t.message = "Done";
		}
		// turn yoyos but does not loop, and it is the only tween that messages; swing yoyos and
		// loops without messaging.
		turn.sendMessageOnComplete = turn.yoyo = true;
		swing.yoyo = swing.loop = true;

		bool out_ = false, back = false, within = true;
		for (int i = 0; i < 50; i++)
		{
			Engine.Step();
			float z = swing.transform.eulerAngles.z;
			out_ |= z > 80 && z < 100;
			back |= out_ && (z < 10 || z > 350);
			// An angle just under 0 reads as just under 360, so both ranges accept a swing that
			// restarts exactly at 0 and never passes 90.
			within &= z < 90.5f || z > 359.5f; // each restart shows the start angle
		}
		Assert.InRange(turn.transform.eulerAngles.z, 85, 95);
		Assert.True(out_ && back && within);
		// Only turn sent a message, and it sent it once, when it reached 90.
		Assert.Equal(1, receiver.done);
		turn.StartTween();
		Run(1);
		// Started again, the yoyo plays back to 0. Adding 5 modulo 360 accepts angles either side
		// of 0: 358 becomes 3 and 2 becomes 7.
		Assert.InRange((turn.transform.eulerAngles.z + 5) % 360, 0, 10);
		Assert.Equal(2, receiver.done);
		NoErrors();
	}

	[Fact]
	public void AlphaTweenWaitsItsDelayEndsOnItsTargetYoyosBackOnRestartAndAOneShotRemovesItself()
	{
		new GameObject("Tools", typeof(Tools));
		AlphaTween delayed = (AlphaTween)Shown("delayed", typeof(AlphaTween));
		delayed.playOnStart = delayed.yoyo = true;
		delayed.startAlpha = 1;
		// The fade starts from alpha 1 and waits 0.5 s before it moves.
		delayed.startDelay = 0.5f;
		delayed.duration = 1;
		AlphaTween once = (AlphaTween)Shown("once", typeof(AlphaTween));
		once.playOnStart = once.oneShot = true;
		once.duration = 1;

		Run(0.2f);
		// At 0.2 s the delay has not run out, so the alpha is still exactly the start value.
		Assert.Equal(1, Alpha(delayed));
		Run(2);
		Assert.InRange(Alpha(delayed), 0, 0.1f);
		// Restarted, the yoyo runs the fade backwards to alpha 1.
		delayed.StartTween();
		Run(1);
		Assert.InRange(Alpha(delayed), 0.9f, 1);
		// oneShot removes the AlphaTween component itself once its run is over, which leaves the
		// object in place.
		Assert.Null(once.GetComponent(typeof(AlphaTween)));
		NoErrors();
	}

	[Fact]
	public void TimedFadesGoUpAndDownOnTheirDelaysAndALabelFadesInWithItsCopiedTexts()
	{
		new GameObject("Tools", typeof(Tools));
		AlphaTweenOffAfterSecs blink = (AlphaTweenOffAfterSecs)Shown("blink", typeof(AlphaTweenOffAfterSecs));
		blink.AlphaUpDelay = 0.2f;
		// The fade goes up after 0.2 s over 0.4 s, and goes down after 1 s over 0.4 s.
		blink.AlphaUpDuration = 0.4f;
		blink.AlphaDownDelay = 1;
		blink.AlphaDownDuration = 0.4f;
		GameObject text = new GameObject("label", typeof(TextMesh), typeof(MeshRenderer), typeof(ChangeText), typeof(Label));
		GameObject copy = Scenes.Make("copy", text.transform, typeof(TextMesh), typeof(MeshRenderer), typeof(ChangeText), typeof(CopyTextFromParent));
		((CopyTextFromParent)copy.GetComponent(typeof(CopyTextFromParent))).copyAlpha = true;
		((ChangeText)text.GetComponent(typeof(ChangeText))).text = ((ChangeText)copy.GetComponent(typeof(ChangeText))).text = "Play";
		Label label = (Label)text.GetComponent(typeof(Label));

		Run(0.4f);
		// At 0.4 s the upward fade is halfway through its 0.2 s to 0.6 s window, so the alpha is
		// about 0.5.
		Assert.InRange(Alpha(blink), 0.2f, 0.8f);
		label.FadeIn();
		Run(0.3f);
		Assert.InRange(Alpha(blink), 0.95f, 1.1f);
		// 0.3 s after FadeIn, the label's text is about halfway in.
		Assert.InRange(label.changeText.color.a, 0.3f, 0.7f);
		Run(0.3f);
		Assert.Equal(1, label.changeText.color.a);
		// With copyAlpha set, the copy's text alpha follows the label's alpha to 1.
		Assert.Equal(1, ((ChangeText)copy.GetComponent(typeof(ChangeText))).color.a);
		Run(1);
		// By 1.7 s the downward fade has ended near 0; the range allows a small overshoot.
		Assert.InRange(Alpha(blink), -0.1f, 0.05f);
		NoErrors();
	}

	[Fact]
	public void ASheetThatDoesNotLoopHoldsItsLastFrameThenHidesDestroysOrMessagesOnceAndPlayRestartsIt()
	{
		Receiver receiver = MakeReceiver();
		PaneAnimation hide = Sheet("hide", 3, false);
		// 3 frames at 0.05 s each; the sheet holds its last frame, then hides 0.2 s later.
		hide.hideAfterSecs = 0.2f;
		PaneAnimation destroy = Sheet("destroy", 3, false);
		destroy.destroyAfterSecs = 0.2f;
		PaneAnimation tell = Sheet("tell", 3, false);
		tell.sendMessageOnComplete = true;
		tell.messageTarget = receiver.gameObject;
		tell.message = "Done";

		Run(0.2f);
		// At 0.2 s the sheet is on its last column, 2/3, and stays there while the renderer is
		// still on.
		Assert.Equal(2 / 3f, hide.renderer.material.mainTextureOffset.x, 4);
		Assert.True(hide.renderer.enabled);
		Run(0.4f);
		Assert.False(hide.renderer.enabled);
		// The destroyed component compares equal to null, as Unity objects do once destroyed.
		Assert.True(destroy == null);
		Assert.Equal(2 / 3f, tell.renderer.material.mainTextureOffset.x, 4);
		// tell messages once and keeps showing its last frame.
		Assert.Equal(1, receiver.done);
		hide.Play();
		Assert.True(hide.renderer.enabled);
		// Play turns the renderer back on and resets to frame 0 at once, without waiting for a
		// frame.
		Assert.Equal(0, hide.renderer.material.mainTextureOffset.x);
		Run(0.2f);
		Assert.Equal(2 / 3f, hide.renderer.material.mainTextureOffset.x, 4);
		NoErrors();
	}

	[Fact]
	public void ASheetThatMessagesStillHidesOrIsDestroyedAfterItsEndAndPlayRestartsAtItsStartFrame()
	{
		Receiver receiver = MakeReceiver();
		PaneAnimation hide = Sheet("hide", 3, false);
		PaneAnimation destroy = Sheet("destroy", 3, false);
		hide.hideAfterSecs = destroy.destroyAfterSecs = 0.2f;
		hide.sendMessageOnComplete = destroy.sendMessageOnComplete = true;
		hide.messageTarget = destroy.messageTarget = receiver.gameObject;
		hide.message = destroy.message = "Done";
		PaneAnimation loop = Sheet("loop", 8, true);
		loop.startFrame = 2;
		loop.endFrame = 5;

		Run(0.6f);
		Assert.False(hide.renderer.enabled);
		Assert.True(destroy == null);
		// Both sheets message once and still hide or destroy themselves afterwards.
		Assert.Equal(2, receiver.done);
		loop.Play();
		// Play jumps to startFrame 2 of 8 columns, an offset of 2/8 = 0.25.
		Assert.Equal(0.25f, loop.renderer.material.mainTextureOffset.x);
		Engine.Step();
		// One frame later the sheet shows frame 2 or 3, which is an offset of 0.25 to 0.375.
		Assert.InRange(loop.renderer.material.mainTextureOffset.x, 0.25f, 0.375f);
		NoErrors();
	}

	[Fact]
	public void LabelButtonGrowsThroughItsScaleTweenAndShrinksBackAtOnce()
	{
		new GameObject("GUI Camera");
		GameObject button = new GameObject("button", typeof(ScaleTween), typeof(LabelButton));
		button.transform.localScale = new Vector3(2, 2, 1);
		LabelButton label = (LabelButton)button.GetComponent(typeof(LabelButton));
		ScaleTween st = (ScaleTween)button.GetComponent(typeof(ScaleTween));

		Engine.Step();
		label.Activate();
		// Activate does not change the scale in the same frame; the tween moves it over later
		// frames.
		Assert.Equal(new Vector3(2, 2, 1), button.transform.localScale);
		Run(1);
		Assert.True(st.complete);
		// Fully grown, each axis is 1.2 times the start scale: 2 × 1.2 = 2.4 and 1 × 1.2 = 1.2.
		Assert.Equal(new Vector3(2.4f, 2.4f, 1.2f), button.transform.localScale);
		label.DeActivate();
		label.Activate();
		Engine.Step();
		// The button is deactivated again part-way through a second grow.
		label.DeActivate();
		Run(0.5f);
		// After the second DeActivate the scale is back at exactly the start scale.
		Assert.Equal(new Vector3(2, 2, 1), button.transform.localScale);
		NoErrors();
	}

	[Fact]
	public void TextureScriptsSetTilingOffsetsMirrorAndRenderQueues()
	{
		TextureTiler tiler = (TextureTiler)Shown("tiler", typeof(TextureTiler));
		tiler.transform.localScale = new Vector3(30, 1, 1);
		GameObject tiled = new GameObject("tiled", typeof(MeshRenderer));
		tiled.renderer.sharedMaterial.mainTexture = new Texture2D(512, 256);
		tiled.transform.localScale = new Vector3(4, 1, 1);
		TileTexture tile = (TileTexture)tiled.AddComponent(typeof(TileTexture));
		tile.tileX = 3;
		tile.offsetX = 0.5f;
		tile.lockAspectRatioFromX = true;
		GameObject mirrored = new GameObject("mirrored", typeof(MeshRenderer));
		mirrored.renderer.sharedMaterial.mainTexture = new Texture2D(64, 64);
		((TextureManipulator)mirrored.AddComponent(typeof(TextureManipulator))).mirror = true;
		GameObject layered = new GameObject("layered", typeof(MeshRenderer));
		layered.renderer.sharedMaterials = new Material[] { new Material(""), new Material(""), new Material("") };
		((Layer)layered.AddComponent(typeof(Layer))).layers = new int[] { 10, 20 };
		Waves waves = (Waves)Shown("waves", typeof(Waves));
		waves.renderer.sharedMaterials = new Material[] { new Material(""), new Material(""), new Material("") };
		waves.wavespeed_front = 0.1f;
		waves.wavespeed_back = -0.05f;

		Run(0.2f);
		Assert.Equal(new Vector2(3, 1), tiler.renderer.sharedMaterial.mainTextureScale);
		// The y tiling of 1.5 equals 3 × (1 / 4) × (512 / 256): the x tiling times the object's
		// y:x scale times the texture's width:height.
		Assert.Equal(new Vector2(3, 1.5f), tiled.renderer.material.mainTextureScale);
		Assert.Equal(new Vector2(0.5f, 0), tiled.renderer.material.mainTextureOffset);
		Assert.Equal(new Vector2(-1, 1), mirrored.renderer.material.mainTextureScale);
		// A scale of -1 with an offset of 1 shows the texture flipped left to right.
		Assert.Equal(new Vector2(1, 0), mirrored.renderer.material.mainTextureOffset);
		Material[] queues = layered.renderer.sharedMaterials;
		// Two queue values for three materials: the last material takes the last value, 20.
		Assert.Equal(new int[] { 10, 20, 20 }, new int[] { queues[0].renderQueue, queues[1].renderQueue, queues[2].renderQueue });
		Assert.Equal(1, waves.renderer.materials[1].mainTextureOffset.x, 3);
		// The offsets 1 and -0.5 keep the ratio and signs of the speeds 0.1 and -0.05.
		Assert.Equal(-0.5f, waves.renderer.materials[2].mainTextureOffset.x, 3);
		NoErrors();
	}

	[Fact]
	public void TextureTilerKeepsOneCopyOfItsMaterial()
	{
		TextureTiler tiler = (TextureTiler)Shown("tiler", typeof(TextureTiler));
		Engine.Step();
		// The material is read after the first frame; later frames must keep using this same
		// instance.
		Material copy = tiler.renderer.sharedMaterial;
		Run(0.2f);
		Assert.Same(copy, tiler.renderer.sharedMaterial);
		NoErrors();
	}

	[Fact]
	public void InTheEditorTileTextureAppliesItsGridDivisionToTheSharedMaterialOnce()
	{
		Application.isEditor = true;
		Application.isPlaying = false;
		GameObject tiled = new GameObject("tiled", typeof(MeshRenderer));
		tiled.renderer.sharedMaterial.mainTexture = new Texture2D(64, 64);
		tiled.transform.localScale = new Vector3(8, 4, 1);
		TileTexture tile = (TileTexture)tiled.AddComponent(typeof(TileTexture));
		tile.divideBy4 = tile.showMe = true;
		Material shared = tiled.renderer.sharedMaterial;

		Engine.Step();
		// Outside play mode the shared material itself is changed in place, not swapped for a
		// copy.
		Assert.Same(shared, tiled.renderer.sharedMaterial);
		// Dividing the scale of 8 by 4 gives an x tiling of 2, and dividing 4 by 4 gives a y
		// tiling of 1.
		Assert.Equal(new Vector2(2, 1), shared.mainTextureScale);
		// showMe is cleared after the one application.
		Assert.False(tile.showMe);
		NoErrors();
	}

	[Fact]
	public void InTheEditorTileTextureLocksTheAspectToTheScaleAtTheTimeShowMeIsTicked()
	{
		Application.isEditor = true;
		Application.isPlaying = false;
		GameObject tiled = new GameObject("tiled", typeof(MeshRenderer));
		tiled.renderer.sharedMaterial.mainTexture = new Texture2D(128, 64);
		tiled.transform.localScale = new Vector3(4, 1, 1);
		TileTexture tile = (TileTexture)tiled.AddComponent(typeof(TileTexture));
		tile.tileX = 3;
		tile.lockAspectRatioFromX = true;
		Engine.Step();
		tiled.transform.localScale = new Vector3(4, 2, 1);
		tile.showMe = true;

		Engine.Step();
		// The aspect is taken from the scale at the tick, 4 × 2: 3 × (2 / 4) × (128 / 64) = 3, not
		// the 1.5 the earlier scale of 4 × 1 gives.
		Assert.Equal(new Vector2(3, 3), tiled.renderer.sharedMaterial.mainTextureScale);
		NoErrors();
	}

	[Fact]
	public void BackgroundTurnsOnlyWhileRenderedPulsatorWobblesAboutItsStartAndAFlagGlowsWhileHovered()
	{
		BackgroundMover background = (BackgroundMover)Shown("background", typeof(BackgroundMover));
		Pulsator pulse = (Pulsator)Shown("pulse", typeof(Pulsator));
		pulse.transform.position = new Vector3(5, 5, 0);
		FlagGlow glow = (FlagGlow)Scenes.Make("Glow1", new GameObject("flags").transform, typeof(MeshRenderer), typeof(FlagGlow)).GetComponent(typeof(FlagGlow));

		float low = 5, high = 5;
		for (int i = 0; i < 100; i++)
		{
			Engine.Step();
			low = Mathf.Min(low, pulse.transform.position.y);
			high = Mathf.Max(high, pulse.transform.position.y);
			Assert.Equal(5, pulse.transform.position.x);
		}
		// After 100 frames the background has turned to 60 degrees about z.
		Assert.Equal(60, background.transform.eulerAngles.z, 1);
		Assert.True(high - low > 0.1f && low >= 4 && high <= 6);
		background.renderer.enabled = false;
		Run(1);
		// With its renderer off, the background does not turn any further.
		Assert.Equal(60, background.transform.eulerAngles.z, 1);

		// The glow starts hidden and shows only between OnMouseOver and OnMouseExit.
		Assert.False(glow.renderer.enabled);
		glow.SendMessage("OnMouseOver");
		Assert.True(glow.renderer.enabled);
		glow.SendMessage("OnMouseExit");
		Assert.False(glow.renderer.enabled);
		NoErrors();
	}
}
