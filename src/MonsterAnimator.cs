/*
 * Plays queued legacy animation clips in order and freezes the camera scroller while they play.
 * Each Update moves to the next clip once the current one is past 90% of its length. When the
 * queue empties it releases the camera, activates activateOnDestroy and destroys the object three
 * levels up.
 */
using System.Collections;
using UnityEngine;
public class MonsterAnimator : MonoBehaviour
{
	private AnimationState animState;
	public GameObject activateOnDestroy;
	public ArrayList animQueue = new ArrayList();
	private void Awake()
	{
	}
	private void Start()
	{
		if (animation != null)
		{
			animation.wrapMode = WrapMode.Loop;
			// Clips are cut from the main clip only when tease is not already present.
			if (animation["tease"] == null)
			{
				animation.AddClip(animation.clip, "tease", 126, 141);
				animation.AddClip(animation.clip, "turnAndRun", 143, 188);
				animation.AddClip(animation.clip, "idle", 48, 74);
				animation.AddClip(animation.clip, "laugh", 108, 125);
				animation.AddClip(animation.clip, "kickAndRun", 192, 259);
				// These clips play once, so the queue advances past each of them.
				animation["laugh"].wrapMode = WrapMode.Once;
				animation["tease"].wrapMode = WrapMode.Once;
				animation["turnAndRun"].wrapMode = WrapMode.Once;
				animation["kickAndRun"].wrapMode = WrapMode.Once;
			}
			if (animation["idle"] != null)
			{
				animation.Play("idle");
			}
			transform.localRotation = Quaternion.AngleAxis(270f, new Vector3(0f, 1f, 0f));
		}
	}
	public void PlayStartTease()
	{
		// Each sequence sets dontMove to true, and Update clears it when the queue runs out.
		GameHandler.instance.camScroller.dontMove = true;
		transform.localRotation = Quaternion.AngleAxis(90f, new Vector3(0f, 1f, 0f));
		animQueue = new ArrayList();
		animQueue.Add("tease");
		animQueue.Add("turnAndRun");
		animation.Play((string)animQueue[0]);
		animState = animation[(string)animQueue[0]];
	}
	public void PlayKickAndRun()
	{
		GameHandler.instance.camScroller.dontMove = true;
		transform.localRotation = Quaternion.AngleAxis(90f, new Vector3(0f, 1f, 0f));
		animQueue = new ArrayList();
		animQueue.Add("kickAndRun");
		animation.Play((string)animQueue[0]);
		animState = animation[(string)animQueue[0]];
	}
	private void Update()
	{
		// A clip counts as done past 90% of its length; a 2 s clip hands over after 1.8 s.
		if (animation != null && animQueue.Count > 0 && !(animState.time <= 0.9f * animState.length))
		{
			animQueue.RemoveAt(0);
			if (animQueue.Count > 0)
			{
				animation.Play((string)animQueue[0]);
				animState = animation[(string)animQueue[0]];
			}
			else
			{
				GameHandler.instance.camScroller.dontMove = false;
				if (activateOnDestroy)
				{
					Tools.ActivateObjectAndChildren(activateOnDestroy);
				}
				// The great-grandparent object is destroyed, taking this one with it.
				UnityEngine.Object.Destroy(transform.parent.parent.parent.gameObject);
			}
		}
	}
	private void HandleDirection(int step)
	{
	}
}
