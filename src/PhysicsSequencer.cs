/*
 * Feeds a PhysicsTweaker velocities, force and torque that change sign at the start of each cycle
 * of duration physics steps, optionally ramping the linear velocity near a cycle's ends. Awake
 * negates them once, so the flip at counter 0 hands over the values as set. With pingPong, counter
 * returns to 0 at duration and the next cycle runs them reversed.
 */
using UnityEngine;

[RequireComponent(typeof(PhysicsTweaker))]
public class PhysicsSequencer : MonoBehaviour {
	
	public bool run, pingPong;
	public int duration;
	public bool useVelocityEasing;
	public float constantAngularVelocity;
    public Vector2 constantLinearVelocity;
	public float constantTorque;
    public Vector2 constantLinearForce;
    public Rect motionLimits;
	public bool freezeUnused;
	public int counter;
	
	private PhysicsTweaker pt;
	private int curStep;
	
	public void Awake() {
		pt = (PhysicsTweaker)gameObject.GetComponent(typeof(PhysicsTweaker));
		
		constantAngularVelocity *= -1;
		constantLinearVelocity *= -1;
		constantTorque *= -1;
		constantLinearForce *= -1;
		
		// Runs after the negation, which keeps zeros zero; an axis with neither velocity nor force
		// is locked by the tweaker's freeze flags, and rotation by the rigidbody.
		if (freezeUnused) {
			if (constantAngularVelocity == 0 && constantTorque == 0)
				rigidbody.freezeRotation = true;
			
			if (constantLinearVelocity.x == 0 && constantLinearForce.x == 0)
				pt.freezeMotionX = true;
			
			if (constantLinearVelocity.y == 0 && constantLinearForce.y == 0)
				pt.freezeMotionY = true;
		}
	}
	
	public void ResetCounter() {
		counter = 0;
	}
	
	public void FixedUpdate() {
		if (run) {
			
			if (counter == 0) {
				constantAngularVelocity *= -1;
				pt.constantAngularVelocity = constantAngularVelocity;
				constantLinearVelocity *= -1;
				pt.constantLinearVelocity = constantLinearVelocity;
				constantTorque *= -1;
				pt.constantTorque = constantTorque;
				constantLinearForce *= -1;
				pt.constantLinearForce = constantLinearForce;
			}
			
			if (useVelocityEasing) {
				// Axes move toward zero by whole units and zero axes are skipped: with duration 20
				// and velocity.x 8, counter 0 writes 3 and counter 4 writes 7; counters 5 to 15
				// write nothing, so 7 stays until ease-out lowers it from counter 17.
				if (counter < duration * 0.25f) {
					int easeIn = Mathf.CeilToInt(duration * 0.25f - counter);
					if (constantLinearVelocity.x != 0)
						pt.constantLinearVelocity.x = constantLinearVelocity.x - easeIn * (constantLinearVelocity.x / Mathf.Abs(constantLinearVelocity.x));
					if (constantLinearVelocity.y != 0)
						pt.constantLinearVelocity.y = constantLinearVelocity.y - easeIn * (constantLinearVelocity.y / Mathf.Abs(constantLinearVelocity.y));
				} else if (counter > duration * 0.75f) {
					int easeOut = Mathf.CeilToInt(counter - duration * 0.75f);
					if (constantLinearVelocity.x != 0)
						pt.constantLinearVelocity.x = constantLinearVelocity.x - easeOut * (constantLinearVelocity.x / Mathf.Abs(constantLinearVelocity.x));
					if (constantLinearVelocity.y != 0)
						pt.constantLinearVelocity.y = constantLinearVelocity.y - easeOut * (constantLinearVelocity.y / Mathf.Abs(constantLinearVelocity.y));
				}
			}
			
			counter++;
			
			// Without pingPong, counter keeps rising past duration, so the ease-out amount keeps
			// growing.
			if (counter >= duration && pingPong)
				ResetCounter();
		}
	}
}
