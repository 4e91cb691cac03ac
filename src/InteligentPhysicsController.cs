/*
 * Drives a PhysicsTweaker's constant force and torque from up to three timed steps while run is
 * set, signing each value by which side of the target the object is on. Update counts frames in
 * counter for the whole run and in stepCounter for the current step. When counter reaches
 * duration, run is cleared and the forces are zeroed. While idle, counter drops by one per frame,
 * and OnProximityToMax restarts only once it is back at zero.
 */
using UnityEngine;

/// <summary>
/// Inteligent physics controller.
/// Uses PhysicsTweaker
/// Run behavior for specified duration
/// </summary>
[RequireComponent(typeof(PhysicsTweaker))]
public class InteligentPhysicsController : MonoBehaviour {
	
	public bool run, reactToTarget;
	public GameObject target;
	public bool approachTargetOnX, leaveTargetOnX, ignoreTargetOnX;
	public bool approachTargetOnY, leaveTargetOnY, ignoreTargetOnY;
	public bool spinTowardsTarget, spinAwayFromTarget, ignoreTargetForSpin;
	
	/// <summary>
	/// Whole-run length in Update frames; zero makes the run endless.
	/// </summary>
	public int duration;
	public float constantToque1;
    public float constantLinear1ForceX;
    public float constantLinear1ForceY;

    public int duration1;
    public float constantTorque2;
    public float constantLinear2ForceX;
    public float constantLinear2ForceY;

    public int duration2;
	public float constantTorque3;
    public float constantLinear3ForceX;
    public float constantLinear3ForceY;

	public int duration3;
	
	public int counter, stepCounter, curStep, totalSteps;
	
	private PhysicsTweaker pt;
	private int stepDur;
	/// <summary>
	/// Filled from the per-step fields in Awake, so later edits to those fields are not seen.
	/// </summary>
	private Vector2 LF1, LF2, LF3, constantLinearForce;
	private float constantTorque;

    private void OnProximityToMax()
    {
        if (counter == 0)
        {
            this.run = true;
        }
    }
	
	public void Awake() {
		pt = (PhysicsTweaker)gameObject.GetComponent(typeof(PhysicsTweaker));
		LF1 = new Vector2(constantLinear1ForceX, constantLinear1ForceY);
		LF2 = new Vector2(constantLinear2ForceX, constantLinear2ForceY);
		LF3 = new Vector2(constantLinear3ForceX, constantLinear3ForceY);
	}
	
	public void ResetCounter() {
		
		counter=0;
		stepCounter=0;
		curStep=1;
	}	
	
	public void Update() {
		Vector3 tPos = target.transform.position;
		Vector3 objPos = gameObject.transform.position;
		float xOffset = objPos.x - tPos.x;
		float yOffset = objPos.y - tPos.y;
		
		if (run) {
			
			if (counter<duration || duration==0) {

                if (this.totalSteps > 1)
                {

                    // stepDur is the current step's duration, chosen on an earlier frame, so a
                    // step lasts its duration plus two frames: with duration1 = 3 it holds for
                    // five frames while stepCounter climbs from 0 to 4.
                    if (stepCounter > stepDur)
                    {
                        stepCounter = 0;
                        curStep++;
                        if (curStep > totalSteps)
                            curStep = 1;

                        // Zeroes the tweaker and ConstantForce at each step change; new values are
                        // written back in the same frame only when reactToTarget is set.
                        if (gameObject.constantForce)
                            ResetConstForce();

                    }
                    else
                    {
                        stepCounter++;
                    }

                }

				if (curStep==1) {
					constantLinearForce = LF1;
					constantTorque = constantToque1;
					stepDur=duration1;
				} else if (curStep==2) {
					constantLinearForce = LF2;
					constantTorque = constantTorque2;
					stepDur=duration2;
				} else if (curStep==3) {
					constantLinearForce = LF3;
					constantTorque = constantTorque3;
					stepDur=duration3;
				}
			
				// Without reactToTarget, the step values are chosen but never passed to the
				// tweaker.
				if (reactToTarget) {
					
					// Example: LF1.x = 5, object at x = 2, target at x = 6 gives xOffset = -4, so
					// approach writes +5, pushing toward the target, and leave writes -5.
					if (approachTargetOnX) {
						if (xOffset < 0)
							pt.constantLinearForce.x = constantLinearForce.x;
						else
							pt.constantLinearForce.x = constantLinearForce.x*-1;
					} else if (leaveTargetOnX) {
						if (xOffset < 0)
							pt.constantLinearForce.x = constantLinearForce.x*-1;
						else
							pt.constantLinearForce.x = constantLinearForce.x;
					} else if (ignoreTargetOnX) {
						pt.constantLinearForce.x = constantLinearForce.x;
					}
					
					// On Y the sign rule is as on X: an object below the target (yOffset < 0) gets
					// the force as given.
					if (approachTargetOnY) {
						if (yOffset < 0)
							pt.constantLinearForce.y = constantLinearForce.y;
						else
							pt.constantLinearForce.y = constantLinearForce.y*-1;
					} else if (leaveTargetOnY) {
						if (yOffset < 0)
							pt.constantLinearForce.y = constantLinearForce.y*-1;
						else
							pt.constantLinearForce.y = constantLinearForce.y;
					} else if (ignoreTargetOnY) {
						pt.constantLinearForce.y = constantLinearForce.y;
					}
					
					// Torque uses the same xOffset as the X force; with the object left of the
					// target, spinning towards negates the step torque.
					if (spinTowardsTarget) {
						if (xOffset < 0)
							pt.constantTorque = constantTorque*-1;
						else
							pt.constantTorque = constantTorque;
					} else if (spinAwayFromTarget) {
						if (xOffset < 0)
							pt.constantTorque = constantTorque;
						else
							pt.constantTorque = constantTorque*-1;
					} else if (ignoreTargetForSpin) {
						pt.constantTorque = constantTorque;
					}
				}
			
				counter++;
					
			} else {
				run=false;
				ResetConstForce();
			}
				
		} else {
				
			// Each idle frame takes one off counter, so a run of n frames blocks a restart for n
			// more frames.
			if (counter>0) {
				counter--;
				if (gameObject.constantForce)
					ResetConstForce();
			} else if (counter<0) {
				ResetCounter();
				ResetConstForce();
			}
		}
		
	}
	
	private void ResetConstForce() {
		if (gameObject.constantForce) {
			pt.constantLinearForce = Vector3.zero;
			pt.constantTorque = 0;
			gameObject.constantForce.force = Vector3.zero;
			gameObject.constantForce.torque = Vector3.zero;
		}
	}
}
