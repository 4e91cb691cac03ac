/*
 * Drives the character's legacy Animation component from the state held in the Max script. Start
 * cuts one imported clip into named frame ranges, sets wrap modes and speeds, caches the Max
 * reference and starts idle. UpdateAnimation has no Update of its own to call it, so it only runs
 * when another script calls it. It maps max.state.state and subState to a clip, mostly playing it
 * only when the remembered animState changes. It then turns the transform about Y toward 90
 * (right) or 270 (left) degrees in fixed steps. During climbs it sets max.climbDone, either
 * through the ClimDone coroutine or once the clip passes 80 percent.
 */
using UnityEngine;
using System.Collections;

public class MaxAnimator : MonoBehaviour {
	/// <summary>
	/// Fetched from GameHandler.instance in Start and fetched again in UpdateAnimation while still
	/// null.
	/// </summary>
	private Max max;

	// various anim states
	private AnimationState animState, run, slide, idle, jump, goingUp, goingDown, preLand, landing, 
		hang, climb, climbAttempt,
		quickClimb,
		pull, push, walk,
		slope_too_steep_uphill, slope_too_steep_downhill,
		end_level_jump;

	// Use this for initialization
	void Start () {
		// Loop is the component's wrap mode; clips that must stop get Once or ClampForever further
		// down.
		animation.wrapMode = WrapMode.Loop;	
		
		// add new anim clips from single imported animation file 
		animation.AddClip(animation.clip, "run", 0, 23);
		// Each clip is a frame range of the one default clip, read back by name so it can be tuned
		// and later compared with animState.
		run = animation["run"];
		
		animation.AddClip(animation.clip, "slide", 27, 40);
		slide = animation["slide"];
		
		animation.AddClip(animation.clip, "idle", 160, 171);
		idle = animation["idle"];
		
		animation.AddClip(animation.clip, "jump", 48, 52);
		jump = animation["jump"];
		
		animation.AddClip(animation.clip, "goingUp", 53, 60);
		goingUp = animation["goingUp"];
		
		animation.AddClip(animation.clip, "goingDown", 61, 68);
		goingDown = animation["goingDown"];
		
		animation.AddClip(animation.clip, "preLand", 69, 75);
		preLand = animation["preLand"];
		
		animation.AddClip(animation.clip, "landing", 76, 82);
		landing = animation["landing"];
		
		animation.AddClip(animation.clip, "hang", 86, 95);
		hang = animation["hang"];
		
		animation.AddClip(animation.clip, "climb", 96, 120);
		climb = animation["climb"];
		
		animation.AddClip(animation.clip, "quickClimb", 173, 194);
		quickClimb = animation["quickClimb"];
		// At 1.7 the quick climb plays faster than the 1.5 used for climb.
		quickClimb.speed = 1.7f;
		
		// Reuses frames 96–104, the start of climb. ClampForever holds the last pose while its
		// time keeps growing, which UpdateAnimation needs to reach the 0.5 threshold that switches
		// to hang.
		animation.AddClip(animation.clip, "climbAttempt", 96, 104);
		climbAttempt = animation["climbAttempt"];
		climbAttempt.wrapMode = WrapMode.ClampForever;
		climbAttempt.speed = 1;
		
		animation.AddClip(animation.clip, "pull", 122, 137);
		pull = animation["pull"];
		
		animation.AddClip(animation.clip, "push", 139, 154);
		push = animation["push"];
		
		animation.AddClip(animation.clip, "walk", 198, 221);
		walk = animation["walk"];
		
		animation.AddClip(animation.clip, "slope_too_steep_uphill", 225, 237);
		slope_too_steep_uphill = animation["slope_too_steep_uphill"];
		
		animation.AddClip(animation.clip, "slope_too_steep_downhill", 267, 283);
		slope_too_steep_downhill = animation["slope_too_steep_downhill"];
		
		animation.AddClip(animation.clip, "end_level_jump", 250, 264);
		end_level_jump = animation["end_level_jump"];
		end_level_jump.wrapMode = WrapMode.Once;
		

		
		
		
		run.speed = 1.5f;
		walk.speed = 1.5f;
		
		hang.wrapMode = WrapMode.Loop;
		hang.layer = 0;
		jump.wrapMode = WrapMode.Once;
		
		preLand.wrapMode = WrapMode.Once;
		slide.wrapMode = WrapMode.Once;
		goingUp.wrapMode = WrapMode.Once;
		climb.wrapMode = WrapMode.Once;
		climb.speed = 1.5f;
		
		quickClimb.wrapMode = WrapMode.Once;
		goingDown.wrapMode = WrapMode.Once;
		push.wrapMode = WrapMode.Loop;
		push.speed = 0.5f;
		pull.wrapMode = WrapMode.Loop;
		pull.speed = 0.5f;
		landing.wrapMode = WrapMode.Once;
		landing.speed = 1.0f;

		
		// Requires GameHandler.instance to exist by Start; a null maxScript here is retried in
		// UpdateAnimation.
		max = GameHandler.instance.maxScript;
		
		// animState is still null, so the first matching branch in UpdateAnimation will call Play
		// or CrossFade.
		animation.Play("idle");
		
	}
	
	/// <summary>
	/// The guard keeps repeated calls from restarting the clip; UpdateAnimation later replaces it
	/// with hang.
	/// </summary>
	public void ShowClimbAttempt(){
		if(animState != climbAttempt){
			animState = climbAttempt;
			animation.Play("climbAttempt");
		}
	}
	
	/// <summary>
	/// Two separate if-chains run on every call. The first covers climbAttempt, slide, run, walk
	/// and jump setoff, and the second covers every other state. Both can act in one call, which is
	/// why the hanging branch also refuses to override climbAttempt.
	/// </summary>
	public void UpdateAnimation () {
		if( max == null){
			max = GameHandler.instance.maxScript;
		}
		if( animState != null && animState == climbAttempt ){
			// Time is in seconds of clip playback; once past 0.5 the pose switches to hang and
			// this branch stops matching.
			if(climbAttempt.time >= 0.5f){
					animState = hang;
					animation.Play("hang");
			}
		}else if(max.state.state == MaxStates.States.ON_GROUND && max.state.subState == MaxStates.SubStates.ON_GROUND_SLIDE){
				// Play and the 0.5 speed are applied on every call while sliding, not only on
				// entry.
				animState = slide;
				animation.Play("slide");
			slide.speed = 0.5f;
			if(max.state.lookingDir == MaxStates.Direction.LEFT){ // if direction left
				// Unlike HandleDirection this steps 10 degrees without snapping, so it can
				// overshoot the target: 265 becomes 275 and then stops.
				if ((transform.localRotation.eulerAngles.y <= 270)){
					transform.localRotation = Quaternion.AngleAxis(transform.rotation.eulerAngles.y + 10, new Vector3(0,1,0));
				}
			}
			if(max.state.lookingDir == MaxStates.Direction.RIGHT){ // if direction right
				if ((transform.localRotation.eulerAngles.y >= 90)){ 
					transform.localRotation = Quaternion.AngleAxis(transform.rotation.eulerAngles.y - 10, new Vector3(0,1,0));
				}
			}
		}else if(max.state.state == MaxStates.States.ON_GROUND && max.state.subState == MaxStates.SubStates.ON_GROUND_RUN){
			// No animState check here, so Play is called on every call while running.
			animState = run;
			animation.Play("run");
			HandleDirection(30);
		}else if(max.state.state == MaxStates.States.ON_GROUND && max.state.subState == MaxStates.SubStates.ON_GROUND_WALK){
				if(animState != walk){
					animState = walk;
					animation.Play("walk");
				}
				HandleDirection(30);
		}else if(max.state.state == MaxStates.States.JUMP && max.state.subState == MaxStates.SubStates.JUMP_SETOFF){
			if(animState != jump){
					animation.Play("jump");
					animState = jump;
			}
			HandleDirection(30);
		}
		
		// goingUp
		if(max.state.state == MaxStates.States.JUMP && max.state.subState == MaxStates.SubStates.JUMP_UP){
			if(animState != goingUp){
					animState = goingUp;
					animation.Play("goingUp");
			}
			HandleDirection(30);
		}
		// goingDown or preLand
		else if(max.state.state == MaxStates.States.JUMP && max.state.subState == MaxStates.SubStates.JUMP_DOWN){
			// Starts goingDown on entering the fall unless landing is near, then switches once to
			// preLand when soonToLand turns true. If the fall begins with soonToLand already true,
			// neither branch fires and the previous clip keeps playing.
			if(animState != goingDown && !max.soonToLand && animState != preLand){
					animation.Play("goingDown");
					animState = goingDown;
			}else if(animState == goingDown && max.soonToLand){
					animation.Play("preLand");
					animState = preLand;
			}
			HandleDirection(30);
		}
		
		// landing
		else if(max.state.state == MaxStates.States.ON_GROUND && max.state.subState == MaxStates.SubStates.ON_GROUND_LAND){
			if(animState != landing){
					animation.Play("landing");
					animState = landing;
			}
		}
		// idle
		else if(max.state.state == MaxStates.States.ON_GROUND && max.state.subState == MaxStates.SubStates.ON_GROUND_STAND){
			if(animState != idle){
					// CrossFade blends from the current clip instead of cutting to idle.
					animation.CrossFade("idle");
					animState = idle;
			}
		}else if(max.state.state == MaxStates.States.LEVEL_COMPLETE){
				if(animState != end_level_jump){
					animState = end_level_jump;
					animation.CrossFade("end_level_jump");
				
				// Runs only together with the first CrossFade, so the turn to 90 degrees is a
				// single snap.
				if(max.direction == -1){ // right
					transform.rotation = Quaternion.AngleAxis(90, new Vector3(0,1,0));	
				}
				}
		}else if(max.state.state == MaxStates.States.SLOPE_TOO_STEEP){
			// Downhill when actionDir agrees with lookingDir (1 with RIGHT or -1 with LEFT),
			// otherwise uphill; the clip is cross-faded on every call.
			if( (max.actionDir == 1 && max.state.lookingDir == MaxStates.Direction.RIGHT) || (max.actionDir == -1 && max.state.lookingDir == MaxStates.Direction.LEFT)){
				animState = slope_too_steep_downhill;
				animation.CrossFade("slope_too_steep_downhill");
			}else{
				animState = slope_too_steep_uphill;
				animation.CrossFade("slope_too_steep_uphill");
			}
			HandleDirection(60);
		}
		
		// on ground but idle
		else if(max.state.state == MaxStates.States.ON_GROUND && max.state.subState == MaxStates.SubStates.ON_GROUND_IDLE){
			if(animState != idle){
				animState = idle;
				animation.Play("idle");
			}
			// Within 10 degrees of 180 it snaps to 180, the facing LookAtCamera uses. Otherwise it
			// steps 10 toward it; for example 165 goes to 175 and then snaps. The snap keeps the
			// two following tests from both firing in one call.
			if(Mathf.Abs(180 - transform.rotation.eulerAngles.y )<10){
				transform.localRotation = Quaternion.AngleAxis(180, new Vector3(0,1,0));
			}else{
				if(transform.localRotation.eulerAngles.y <= 180){ // if went past, rotate back to 180
					transform.localRotation = Quaternion.AngleAxis(transform.localRotation.eulerAngles.y + 10, new Vector3(0,1,0));
				}
				if(transform.localRotation.eulerAngles.y > 180){
					transform.localRotation = Quaternion.AngleAxis(transform.localRotation.eulerAngles.y - 10, new Vector3(0,1,0));
				}
			}
		}
		// on ledge	
		else if(max.state.state == MaxStates.States.JUMP && max.state.subState == MaxStates.SubStates.JUMP_HANGING){
			// Leaves a running climbAttempt alone; the climbAttempt branch above hands over to
			// hang itself.
			if(animState != hang && animState != climbAttempt){
				animState = hang;
				animation.Play("hang");
				
			}
			HandleDirection(60);
		}
		// completing climb
		else if(max.state.state == MaxStates.States.JUMP && max.state.subState == MaxStates.SubStates.JUMP_CLIMB){
			
			if(animState != climb){
				animState = climb;
				animation.Play("climb");
				// The coroutine fires after length × speed × 0.5 seconds; a clip of length 2 at
				// speed 1.5 gives 1.5 seconds.
				StartCoroutine(ClimDone(climb.length * climb.speed * 0.5f));	
			}
			// This also marks the climb done past 80 percent of the clip. StopAllCoroutines then
			// cancels the pending ClimDone, so whichever comes first sets climbDone.
			if(climb.time >= climb.length * 0.8f){
					max.climbDone = true;	
					StopAllCoroutines();
			}
		}
		// quick climb
		else if(max.state.state == MaxStates.States.JUMP && max.state.subState == MaxStates.SubStates.JUMP_QUICK_CLIMB){
				
						if(animState != quickClimb){
							animState = quickClimb;
							animation.Play("quickClimb");
							// Same scheme as climb, with factor 0.3 and speed 1.7.
							StartCoroutine(ClimDone(quickClimb.length * quickClimb.speed * 0.3f));	
						}
						if(quickClimb.time >= quickClimb.length * 0.8f){
								max.climbDone = true;
								StopAllCoroutines();
						}
						HandleDirection(60);
		}
		else if(max.state.state == MaxStates.States.ON_GROUND && max.state.subState == MaxStates.SubStates.ON_GROUND_PUSH){
			if(animState != push){
				animState = push;
			}
				
			// With almost no horizontal input (below 0.1) after subStateDuration exceeds 30, the
			// push clip is stopped; otherwise Play runs on every call.
			if(Mathf.Abs(max.horizontal) < 0.1f && max.state.subStateDuration > 30f){
				animation.Stop("push");
			}else{
				animation.Play("push");
			}
			// Push and pull turn toward actionDir rather than lookingDir.
			HandleActionDirection(60);
		}
		else if(max.state.state == MaxStates.States.ON_GROUND && max.state.subState == MaxStates.SubStates.ON_GROUND_PULL){
			if(animState != pull){
				animState = pull;
			}
			if(Mathf.Abs(max.horizontal) < 0.1f && max.state.subStateDuration > 30f){
				animation.Stop("pull");
			}else{
				animation.Play("pull");
			}
			HandleActionDirection(60);
		}
		
	
	}
	 
	/// <summary>
	/// Sets max.climbDone after the delay unless StopAllCoroutines cancels it first.
	/// </summary>
	IEnumerator ClimDone(float time)
    {
        yield return new WaitForSeconds(time);
       
		    max.climbDone = true;
    }
	
	public void LookAtCamera(){
		transform.localRotation = Quaternion.AngleAxis(180, new Vector3(0,1,0));	
	}
	
	/// <summary>
	/// Turns toward 270 for LEFT or 90 for RIGHT by step degrees, snapping once the next step would
	/// reach the target. With step 30 looking left, 180 goes to 210, then 240, then snaps to 270.
	/// Any angle on the far side of the target also snaps straight to it.
	/// </summary>
	void HandleDirection(int step){
		if(max.state.lookingDir == MaxStates.Direction.LEFT){ // if direction left
		 		if ((transform.localRotation.eulerAngles.y < 270-step)){
					transform.localRotation = Quaternion.AngleAxis(transform.localRotation.eulerAngles.y + step, new Vector3(0,1,0));
				}else{
					transform.localRotation = Quaternion.AngleAxis(270, new Vector3(0,1,0));
				}
		}
		
		if(max.state.lookingDir == MaxStates.Direction.RIGHT){ // if direction right
				if ((transform.localRotation.eulerAngles.y > 90+step)){ 
					transform.localRotation = Quaternion.AngleAxis(transform.localRotation.eulerAngles.y - step, new Vector3(0,1,0));
				}else{
					transform.localRotation = Quaternion.AngleAxis(90, new Vector3(0,1,0));
				}		
		}
	}
	
	/// <summary>
	/// Same stepping as HandleDirection, but driven by actionDir: -1 turns toward 270 and 1 toward
	/// 90, and any other value leaves the rotation unchanged.
	/// </summary>
	void HandleActionDirection(int step){
		if(max.actionDir == -1){ // if direction left
		 		if ((transform.rotation.eulerAngles.y < 270-step)){
					transform.rotation = Quaternion.AngleAxis(transform.rotation.eulerAngles.y + step, new Vector3(0,1,0));
				}else{
					transform.rotation = Quaternion.AngleAxis(270, new Vector3(0,1,0));
				}
		}
		
		if(max.actionDir == 1){ // if direction right
				if ((transform.rotation.eulerAngles.y > 90+step)){ 
					transform.localRotation = Quaternion.AngleAxis(transform.localRotation.eulerAngles.y - step, new Vector3(0,1,0));
				}else{
					transform.localRotation = Quaternion.AngleAxis(90, new Vector3(0,1,0));
				}		
		}
	}

}
