/*
 * Drives the legacy Animation on this object from the Enemy component found under the same parent.
 * In Awake it cuts the run, lookup and duck clips out of the single source clip by frame range.
 * While the enemy is walking, each frame loops the run clip and turns the model a few degrees
 * toward the side the enemy faces.
 */
using UnityEngine;
public class EvilGoboAnimator : MonoBehaviour
{
	private AnimationState animState;
	private Enemy enemy;
	private void Awake()
	{
		// The Enemy is searched among the parent's children, so this animator can sit on a sibling
		// object of the enemy.
		enemy = (Enemy)transform.parent.GetComponentInChildren(typeof(Enemy));
		if (enemy == null)
		{
			Debug.Log(" enemy problem name= " + transform.parent.gameObject.name);
		}
		animation.wrapMode = WrapMode.Loop;
		animation.AddClip(animation.clip, "run", 0, 16);
		animation.AddClip(animation.clip, "lookup", 89, 93);
		animation.AddClip(animation.clip, "duck", 96, 100);
		animation["duck"].wrapMode = WrapMode.Once;
	}
	private void Update()
	{
		if (enemy == null)
		{
			// The lookup is retried every frame until it succeeds, and frames before that do
			// nothing.
			enemy = (Enemy)transform.parent.GetComponentInChildren(typeof(Enemy));
			if (enemy == null)
			{
				return;
			}
		}
		if (enemy.state == Enemy.States.WALKING)
		{
			animation.Play("run");
			HandleDirection(5);
			animState = animation["run"];
		}
	}
	/// <summary>
	/// For dir -1 the yaw climbs by step per call and stops at 270; for dir 1 it falls by step and
	/// stops at 90. Starting at 90 with step 5, the yaw reaches 265 after 35 calls and snaps to 270
	/// on the 36th.
	/// </summary>
	private void HandleDirection(int step)
	{
		if (enemy.dir == -1)
		{
			if (transform.localRotation.eulerAngles.y < (float)(270 - step))
			{
				transform.localRotation = Quaternion.AngleAxis(transform.localRotation.eulerAngles.y + (float)step, new Vector3(0f, 1f, 0f));
			}
			else
			{
				transform.localRotation = Quaternion.AngleAxis(270f, new Vector3(0f, 1f, 0f));
			}
		}
		if (enemy.dir == 1)
		{
			if (transform.localRotation.eulerAngles.y > (float)(90 + step))
			{
				transform.localRotation = Quaternion.AngleAxis(transform.localRotation.eulerAngles.y - (float)step, new Vector3(0f, 1f, 0f));
			}
			else
			{
				transform.localRotation = Quaternion.AngleAxis(90f, new Vector3(0f, 1f, 0f));
			}
		}
	}
}
