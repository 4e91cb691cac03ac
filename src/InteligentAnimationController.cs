/*
 * Chooses which frame range the PaneAnimation on the same object plays, based on where a target
 * lies relative to the object. Awake caches the PaneAnimation, and Start defaults the target to
 * the object named "Max" and sets the centre range. While run and reactToTarget are set, Update
 * remaps the four direction ranges for the object's current rotation and assigns one of them to
 * pa.animationCycle.
 */
using UnityEngine;

[RequireComponent(typeof(PaneAnimation))]
public class InteligentAnimationController : MonoBehaviour
{		
	public int[] centerCycle = new int[2];
	public int[] leftCycle =  new int[]{1,1};
	public int[] topCycle =  new int[]{2,2};
	public int[] rightCycle =  new int[]{3,3};
	public int[] bottomCycle =  new int[]{4,4};
	public int[] leftCycleTemp = new int[]{1,1};
	public int[] topCycleTemp = new int[]{2,2};
	public int[] rightCycleTemp = new int[]{3,3};
	public int[] bottomCycleTemp = new int[]{4,4};
	public bool run;
	public bool reactToTarget;
	public GameObject target;
	public bool ignoreTargetOnX;
	public bool ignoreTargetOnY;
	public float curAngle;
	public Vector3 curAxis = Vector3.forward;
	PaneAnimation pa;
	
	void OnProximityToMax ()
	{
	}
	
	public void Awake(){
		pa = (PaneAnimation)gameObject.GetComponent(typeof(PaneAnimation));
	}
	
	void Start ()
	{
		if( target == null)
		{
			target = GameObject.Find("Max");
		}
		
		
		pa.animationCycle = centerCycle;
		
		leftCycleTemp = leftCycle;
		topCycleTemp = topCycle;
		rightCycleTemp = rightCycle;
		bottomCycleTemp = bottomCycle;
	}
	
	public void Update ()	
	{
		// Nothing changes while the game runs at under a tenth of normal speed.
		if (Time.timeScale < 0.1) { return; }
		if( run && reactToTarget)
		{
			gameObject.transform.rotation.ToAngleAxis(out curAngle, out curAxis);
			
			Vector3 targetPos = target.transform.position;
			Vector3 myPos = gameObject.transform.position;

			float x = myPos.x - targetPos.x;
			float y = myPos.y - targetPos.y;
			
			// The mapping turns in quarter steps: e.g. at 90 degrees the left slot plays topCycle
			// and the top slot rightCycle.
			if( curAngle <= 45 || curAngle > 315) {
				leftCycleTemp = leftCycle;
				topCycleTemp = topCycle;
				rightCycleTemp = rightCycle;
				bottomCycleTemp = bottomCycle;
			} else if( curAngle <= 135 && curAngle > 45) {
				leftCycleTemp = topCycle;
				topCycleTemp = rightCycle;
				rightCycleTemp = bottomCycle;
				bottomCycleTemp = leftCycle;
			} else if( curAngle <= 225 && curAngle > 135) {
				leftCycleTemp = rightCycle;
				topCycleTemp = bottomCycle;
				rightCycleTemp = leftCycle;
				bottomCycleTemp = topCycle;
			} else if( curAngle <= 315 && curAngle > 225) {
				leftCycleTemp = bottomCycle;
				topCycleTemp = leftCycle;
				rightCycleTemp = topCycle;
				bottomCycleTemp = rightCycle;
			}
			
			// The larger offset picks the axis: with the object at (0,0) and target at (-3,1), x
			// is 3 and y is -1, so the left range plays.
			if( Mathf.Abs(x) > Mathf.Abs(y))
			{
				if( !ignoreTargetOnX) {
					if( x > 0)
					{			
						pa.animationCycle = leftCycleTemp;
					}
					else
					{
						pa.animationCycle = rightCycleTemp;
					}
				}
			}
			else
			{
				if( !ignoreTargetOnY) {
					if( y > 0)
					{			
						pa.animationCycle = bottomCycleTemp;
					}
					else
					{
						pa.animationCycle = topCycleTemp;
					}
				}
			}
		}
	}
}
