/*
 * Drives the Max avatar's state machine, one setState call at a time. setState reads the avatar's
 * ground, jump, grab, climb and input flags and picks a top-level state. setSubState then refines
 * it into a sub state, and the facing direction is updated last. stateDuration and
 * subStateDuration count ticks in the current state and sub state; they reset on change, and most
 * transitions compare them with the threshold fields. Awake starts the avatar standing idle on the
 * ground.
 */
using UnityEngine;

[System.Serializable]
public class MaxStates {
    //states
    //local states
    public States state;
    public SubStates subState;		
    private States prevState;	
    //time the state is in action.. 
    public float stateDuration;
    public float subStateDuration;
    private float durStep;
    public Direction lookingDir = Direction.RIGHT;
    public Direction lastLookingDir = Direction.RIGHT;
    public int LAND_THRESHOLD = 20;
    private int RUN_THRESHOLD = 10;
    public int SETTING_OFF_THRESHOLD = 20;
    public int SLIDE_THRESHOLD = 50;
    public int IDLE_THRESHOLD = 50;
	
    public enum States { ON_GROUND=1, JUMP, SLOPE_TOO_STEEP, DEAD, RESPAWNING, LEVEL_COMPLETE};
    public enum SubStates { JUMP_UP=1, JUMP_DOWN, JUMP_SETOFF, JUMP_HANGING, JUMP_CLIMB, JUMP_QUICK_CLIMB, ON_GROUND_LAND, ON_GROUND_WALK, ON_GROUND_RUN, ON_GROUND_SLIDE, ON_GROUND_STAND, ON_GROUND_IDLE, SLOP_TOO_STEEP_UPHILL, SLOP_TOO_STEEP_DOWNHILL, ON_GROUND_PUSH, ON_GROUND_PULL};
    public enum Direction { LEFT=-1, RIGHT=1 }

    public void Awake() {
        SetStateIdle();
    }

    public void SetStateIdle() {
        state = States.ON_GROUND;
        subState = SubStates.ON_GROUND_IDLE;
        subStateDuration = IDLE_THRESHOLD + 1;
    }

    public void setState(Max avatar) {
        // If setState runs once per physics step, both cases count 50 units per second: 100 steps
        // × 0.5 at 0.01 s, or 50 steps × 1 at 0.02 s.
        if (Time.fixedDeltaTime == 0.01f)
        durStep = 0.5f;
        else
        durStep = 1;
        prevState = state;	

        //lets be sure
        float groundAngle = avatar.transform.localRotation.ToEulerAngles().z*Mathf.Rad2Deg;
        if (groundAngle > 180) groundAngle -= 360;

        if (avatar.onGround && !avatar.inJump) {

                if (state!=States.ON_GROUND) stateDuration = 0;
                state = States.ON_GROUND;
                stateDuration += durStep;		
        }

        if (avatar.onGround && !avatar.inJump && (Mathf.Abs(avatar.groundAngle) > avatar.MAX_SLOPE || (avatar.vertical < -0.5f && Mathf.Abs(avatar.groundAngle) > 10f)))
		{

			if (state!=States.SLOPE_TOO_STEEP) stateDuration = 0;
			state = States.SLOPE_TOO_STEEP;
			stateDuration += durStep;		

		}	
		else if (!avatar.onGround || avatar.inJump) {
			// In a set-off, entering JUMP keeps stateDuration counting from the ground state,
			// which the set-off threshold checks below depend on; any other entry into JUMP
			// restarts it.
			if (subState == SubStates.JUMP_SETOFF && avatar.settingOff) {
				state = States.JUMP;
			} else if (state!=States.JUMP) stateDuration = 0;
			state = States.JUMP;
			stateDuration += durStep;		
		}

        // The sub state is picked after the state, from the new stateDuration. lookingDir changes
        // only after that, so the flip checks inside compare the last two directions seen before
        // this call.
        setSubState(avatar);
        //set the looking direction
        if (avatar.direction != 0) {
            lastLookingDir = lookingDir;
            lookingDir = avatar.direction > 0 ? Direction.RIGHT : Direction.LEFT;
        }
    }

    private void setSubState(Max avatar) {
        switch (state) {
            //jump states
            case States.JUMP:
                //setting off
                if (avatar.isHanging) {
                    if (subState!=SubStates.JUMP_HANGING) subStateDuration = 0;
                    subState = SubStates.JUMP_HANGING;
				}
				else if (avatar.climbingUp) {
					if (avatar.quickClimb) {
						subState = SubStates.JUMP_QUICK_CLIMB;
					} else {
						subState = SubStates.JUMP_CLIMB;
					}					
				}
				else if (avatar.settingOff || ((subState == SubStates.JUMP_SETOFF && stateDuration <= SETTING_OFF_THRESHOLD) || (avatar.jump && stateDuration <= SETTING_OFF_THRESHOLD && stateDuration <= 1))) {
					if (subState!=SubStates.JUMP_SETOFF) {
						avatar.settingOff = true;
					}
					subState = SubStates.JUMP_SETOFF;
				//up and down
				} else if (avatar.rigidbody.velocity.y > 0) {
					subState = SubStates.JUMP_UP;
				} else if (avatar.rigidbody.velocity.y < 0) {
                    if (subState!=SubStates.JUMP_DOWN) subStateDuration = 0;
   	            subState = SubStates.JUMP_DOWN;
				}
                break;

            case States.ON_GROUND:
				// landing after jump
					if ((prevState==States.JUMP || subState==SubStates.ON_GROUND_LAND)
					 && stateDuration < LAND_THRESHOLD && Mathf.Abs(avatar.rigidbody.velocity.x) < 300)
				   {
				   	if (subState!=SubStates.ON_GROUND_LAND) subStateDuration = 0;
    	            subState = SubStates.ON_GROUND_LAND;

					if (Mathf.Abs(avatar.horizontal) > 0.7f) subState = SubStates.ON_GROUND_RUN;

				} else if (avatar.isGrabbing && avatar.actionDir == -1 && lookingDir == Direction.RIGHT || avatar.isGrabbing && avatar.actionDir == 1 && lookingDir == Direction.LEFT) {
					subState = SubStates.ON_GROUND_PULL;
				} else if (avatar.isGrabbing && avatar.actionDir == 1 && lookingDir == Direction.RIGHT || avatar.isGrabbing && avatar.actionDir == -1 && lookingDir == Direction.LEFT) {
					subState = SubStates.ON_GROUND_PUSH;
				}
				// sliding after run
				else if (subState == SubStates.ON_GROUND_RUN && Mathf.Abs(avatar.horizontal) < 0.1f && subStateDuration > 50 ||
					   (subState == SubStates.ON_GROUND_SLIDE && subStateDuration < SLIDE_THRESHOLD) ||
					   (subState == SubStates.ON_GROUND_RUN && lastLookingDir != lookingDir && subStateDuration > 50)) {
				if (subState!=SubStates.ON_GROUND_SLIDE || lookingDir!=lastLookingDir) subStateDuration = 0;
				subState = SubStates.ON_GROUND_SLIDE;
				//available on controller over joyinput
        	} else if (subState == SubStates.ON_GROUND_WALK && subStateDuration < 10) {
				if (subState!=SubStates.ON_GROUND_WALK) subStateDuration = 0;
				subState = SubStates.ON_GROUND_WALK;
				//available on keyboard only in extreme casesARROWS + A || ARROWS + D
				} else if (Mathf.Abs(avatar.horizontal) > 0.1f && Mathf.Abs(avatar.horizontal) <= 0.7f &&
						 (!(subState == SubStates.ON_GROUND_SLIDE) || subStateDuration>=SLIDE_THRESHOLD)
						 ) {
				if (subState!=SubStates.ON_GROUND_WALK || lookingDir!=lastLookingDir) subStateDuration = 0;
				subState = SubStates.ON_GROUND_WALK;
				//running
				} else if (Mathf.Abs(avatar.horizontal) > 0.7f && !(subState == SubStates.ON_GROUND_SLIDE && subStateDuration<SLIDE_THRESHOLD)) {
 				// Going from walk to run keeps the timer, so the slide checks' 50 ticks include
 				// the walking time; a facing flip restarts it.
 				if ((subState != SubStates.ON_GROUND_RUN && subState != SubStates.ON_GROUND_WALK) || lookingDir!=lastLookingDir) subStateDuration = 0;
   				subState = SubStates.ON_GROUND_RUN;				
				//standing
				} else if (Mathf.Abs(avatar.horizontal) < 0.1f && subState == SubStates.ON_GROUND_IDLE || subState==SubStates.ON_GROUND_STAND && subStateDuration > IDLE_THRESHOLD) {
				if (subState!=SubStates.ON_GROUND_IDLE || lookingDir!=lastLookingDir) subStateDuration = 0;
				subState = SubStates.ON_GROUND_IDLE;
				} else if (Mathf.Abs(avatar.horizontal) < 0.1f) {
				if (subState!=SubStates.ON_GROUND_STAND || lookingDir!=lastLookingDir) subStateDuration = 0;
				subState = SubStates.ON_GROUND_STAND;
				}
                break;

        }
        // The timer advances after any reset, so a sub state entered this tick reads durStep, not
        // zero, next time.
        subStateDuration+=durStep;

    }
}
