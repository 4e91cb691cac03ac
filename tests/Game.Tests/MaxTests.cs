/*
 * Drives Max through a started level by setting input axes and buttons, advancing time with Run,
 * and moving his body by hand where the physics would carry him. It then checks his state and
 * substate, facing, joint drive, the playing animation and the sounds played. All three tests use
 * the level's ledge, whose top is at y 45 and left face at x 40. They cover grabbing and climbing
 * it, the pause after letting go before he can grab again, and the quick climb with its single
 * hinge joint.
 */
using UnityEngine;
using Xunit;

public class MaxTests : Host
{
	/// <summary>
	/// Finds the model by name on every call, so each check reads the current animation state.
	/// </summary>
	static Animation Model()
	{
		return GameObject.Find("max3D").animation;
	}

	[Fact]
	public void InputRunsMaxJumpsLandsSlidesAndClimbsALedgeWithTheAnimationsAndSounds()
	{
		GameHandler gh = InLevel.Start();
		Max max = gh.maxScript;
		MaxSounds sounds = gh.maxSounds;
		ConfigurableJoint drive = (ConfigurableJoint)max.GetComponent(typeof(ConfigurableJoint));
		// Holding right for 0.3 s is long enough to reach the run substate and start the run
		// sound.
		Input.SetAxis("Horizontal", 1);
		Run(0.3f);
		Assert.Equal(MaxStates.SubStates.ON_GROUND_RUN, max.state.subState);
		Assert.Equal(MaxStates.Direction.RIGHT, max.state.lookingDir);
		Assert.Equal(-max.RUN_V, drive.targetVelocity.x); // the joint drives against the facing
		Assert.True(Model().IsPlaying("run"));
		Assert.True(Played(sounds.runSound));

		// Reversing the axis flips the facing, and with it the sign of the joint's target
		// velocity.
		Input.SetAxis("Horizontal", -1);
		Run(1.4f);
		Assert.Equal(MaxStates.Direction.LEFT, max.state.lookingDir);
		Assert.Equal(max.RUN_V, drive.targetVelocity.x);
		// Letting go after running left gives the slide substate and the stop sound, not an
		// instant halt.
		Input.SetAxis("Horizontal", 0);
		Run(0.1f);
		Assert.Equal(MaxStates.SubStates.ON_GROUND_SLIDE, max.state.subState);
		Assert.True(Model().IsPlaying("slide"));
		Assert.True(Played(sounds.stopSound));
		Run(0.5f);

		// A press of 0.06 s is enough to start the setoff with upward velocity.
		Input.SetButton("Jump", true);
		Run(0.06f);
		Input.SetButton("Jump", false);
		Assert.Equal(MaxStates.SubStates.JUMP_SETOFF, max.state.subState);
		Assert.True(max.rigidbody.velocity.y > 0);
		Assert.True(Model().IsPlaying("jump"));
		Assert.True(Played(sounds.jumpSound));
		max.transform.position += Vector3.up * 20; // the physics carries him up
		Run(0.5f);
		Assert.Equal(MaxStates.SubStates.JUMP_UP, max.state.subState);
		Assert.True(Model().IsPlaying("goingUp"));
		// The downward speed and the drop of 20 undo the lift of 20, so the next frames see him
		// touch down and land.
		max.rigidbody.velocity = Vector3.down * 30;
		max.transform.position += Vector3.down * 20; // and down on the ground again
		Run(0.1f);
		Assert.Equal(MaxStates.SubStates.ON_GROUND_LAND, max.state.subState);
		Assert.True(max.onGround);
		Assert.True(Model().IsPlaying("landing"));
		Assert.True(Played(sounds.landSound));
		Run(0.5f);

		// Falling past the ledge's edge (top at y 45, left face at x 40) and steering to it, he
		// grabs it; up climbs.
		max.transform.position = new Vector3(36, 41, 0);
		max.rigidbody.velocity = Vector3.down * 10;
		Input.SetAxis("Horizontal", 1);
		Run(0.04f);
		Input.SetAxis("Horizontal", 0);
		Assert.True(max.isHanging);
		Assert.Equal(MaxStates.SubStates.JUMP_HANGING, max.state.subState);
		Assert.True(Model().IsPlaying("hang"));
		Assert.True(Played(sounds.grabSound));
		Assert.True(Hints.instance.showClimbHint);
		// Holding up while hanging starts the climb; after a further second he stands on the ledge
		// and climbingUp is cleared.
		Input.SetAxis("Vertical", 1);
		Run(0.2f);
		Assert.Equal(MaxStates.SubStates.JUMP_CLIMB, max.state.subState);
		Assert.True(Model().IsPlaying("climb"));
		Assert.True(Played(sounds.climbSound));
		Run(1);
		Assert.Equal(MaxStates.States.ON_GROUND, max.state.state);
		Assert.True(max.transform.position.y - 5 > 45); // his feet are on top of the ledge
		Assert.False(max.climbingUp);
		NoErrors();
	}

	[Fact]
	public void LettingGoOfALedgeKeepsMaxFromGrabbingItForASecondAndANoHangLedgeIsNotGrabbed()
	{
		Max max = InLevel.Start().maxScript;
		max.transform.position = new Vector3(36, 41, 0); // at the ledge's edge, falling
		max.rigidbody.velocity = Vector3.down * 10;
		Run(0.04f);
		Assert.True(max.isHanging);
		// Pressing down lets go of the ledge.
		Input.SetAxis("Vertical", -1);
		Run(0.04f);
		Input.SetAxis("Vertical", 0);
		Assert.False(max.isHanging);
		// Falling past the edge again, he is still not hanging after 0.5 s but is hanging by 1.1
		// s, so a regrab is blocked for a time in between.
		max.rigidbody.velocity = Vector3.down * 20; // falling past the edge again
		Run(0.5f);
		Assert.False(max.isHanging);
		Run(0.6f);
		Assert.True(max.isHanging);

		((ObjectAttributes)GameObject.Find("Ledge").AddComponent(typeof(ObjectAttributes))).noHang = true;
		// With noHang set on the ledge, he lets go and then falls past the edge for 1.5 s without
		// grabbing it.
		Input.SetAxis("Vertical", -1);
		Run(0.04f);
		Input.SetAxis("Vertical", 0);
		max.rigidbody.velocity = Vector3.down * 20;
		Run(1.5f);
		Assert.False(max.isHanging);
		NoErrors();
	}

	[Fact]
	public void AQuickClimbWithActionAndJumpHeldAddsOneHangJointAndEndsOnTheLedge()
	{
		Max max = InLevel.Start().maxScript;
		// Rising by the top edge while holding toward it with Push/Pull and Jump starts the climb
		// within 0.1 s and adds exactly one hinge joint, which is gone once he is back on the
		// ground.
		max.transform.position = new Vector3(36, 44.5f, 0); // rising by the ledge's top edge
		max.rigidbody.velocity = Vector3.up * 10;
		Input.SetAxis("Horizontal", 1);
		Input.SetButton("Push/Pull", true);
		Input.SetButton("Jump", true);
		Run(0.1f);
		Assert.True(max.climbingUp);
		Assert.Single(max.GetComponents(typeof(HingeJoint)));
		Input.SetAxis("Horizontal", 0);
		Input.SetButton("Push/Pull", false);
		Input.SetButton("Jump", false);
		Run(1.5f);
		Assert.Equal(MaxStates.States.ON_GROUND, max.state.state);
		Assert.True(max.transform.position.y - 5 > 45);
		Assert.Empty(max.GetComponents(typeof(HingeJoint)));
		NoErrors();
	}
}
