/*
 * Overrides a rigidbody each physics step while run is set. It snaps frozen axes back to origPos,
 * holds nonzero constant velocities, adds the constant force and torque, and stops the body when
 * it leaves motionLimits. Start applies the one-off settings and impulses. The sequencer,
 * controller and trigger scripts here switch run and write the constant fields.
 */
using UnityEngine;

[RequireComponent(typeof(Rigidbody))]
public class PhysicsTweaker : MonoBehaviour {
	
	public bool run;
	public float impulseAngularVelocity;
    public Vector2 impulseLinearVelocity;
	public float constantAngularVelocity;
    public Vector2 constantLinearVelocity;
	public float constantTorque;
    public Vector2 constantLinearForce;
	public bool useMotionLimits;
	public Color limitsDisplayColor;
    public Rect motionLimits;
	private Rect bounds;
	
	public int solverIterations;
	public bool freezePosition,freezeMotionX,freezeMotionY;
	public float angularVelocityLimit;
	public bool dectectCollisions;
	public float denisty;
	
	public Quaternion origRot;
	public Vector3 origPos;
	
    public void Start() {
		
		// && binds tighter than ||, so the mass test guards only freezeMotionY; freezePosition or
		// freezeMotionX alone always record origPos and set the mass to 100.
		if (freezePosition || freezeMotionX || freezeMotionY && rigidbody.mass < 100) {
			origPos = transform.position;
			rigidbody.mass = 100;
		}
		
		// A nonzero density recomputes the mass from the colliders, replacing the 100 set above.
		if (denisty!=0)
			rigidbody.SetDensity(denisty);
		
		if (!dectectCollisions)
			rigidbody.detectCollisions=false;
		
		if (!rigidbody.isKinematic) {
			rigidbody.angularVelocity = new Vector3(0,0,impulseAngularVelocity);
			rigidbody.velocity = impulseLinearVelocity;
			rigidbody.maxAngularVelocity = angularVelocityLimit;
		}
		
	}
	
    public void FixedUpdate() {
        if (run)
        {

            if (rigidbody.isKinematic)
                return;

            // Position is reset each step, not constrained; with freezePosition set, the two axis
            // checks below change nothing.
            if (freezePosition)
            {
                transform.position = origPos;
            }

            if (freezeMotionX)
            {
                transform.position = new Vector3(origPos.x, transform.position.y, transform.position.z);
            }

            if (freezeMotionY)
            {
                transform.position = new Vector3(transform.position.x, origPos.y, transform.position.z);
            }

            
            // A zero value leaves the current velocity alone rather than holding it at zero.
            if (constantAngularVelocity != 0)
            {
                rigidbody.angularVelocity = new Vector3(0, 0, constantAngularVelocity);
            }

            if (constantLinearVelocity.sqrMagnitude != 0)
            {
                rigidbody.velocity = constantLinearVelocity;
            }

            if (constantLinearForce.sqrMagnitude != 0 || constantTorque != 0)
            {

                rigidbody.AddForce(constantLinearForce);
                rigidbody.AddTorque(Vector3.forward * constantTorque);
            }

            // The limits are world x/y; a zero width or height leaves the motion unlimited.
            bounds = motionLimits;
            if (useMotionLimits && bounds.width != 0 && bounds.height != 0)
            {
                // By precedence this reads y < yMin || (y > yMax && force.y != 0): below the box
                // always stops, above only with vertical force. Stopping clears
                // constantLinearForce until something writes it again, and the X test runs only
                // when Y did not fire.
                if (transform.position.y < bounds.yMin || transform.position.y > bounds.yMax
                    && constantLinearForce.y != 0)
                {
                    constantLinearForce = Vector2.zero;
                    rigidbody.velocity = Vector3.zero;
                }
                else if (transform.position.x < bounds.xMin || transform.position.x > bounds.xMax
                    && constantLinearForce.x != 0)
                {
                    constantLinearForce = Vector2.zero;
                    rigidbody.velocity = Vector3.zero;
                }
            }
        }

    }
}
