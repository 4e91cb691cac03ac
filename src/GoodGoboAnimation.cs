/*
 * Plays a Friend's sprite-sheet animation on an 8×8 grid, picking the frame range from
 * friend.state on each render call. Each state handler advances curFrame on its own timer, resets
 * to the start of its range when the state changes or on the first call, and wraps at the end.
 * curFrame and balloonCycle are public because Friend reads and rewinds them for balloon blowing.
 */
using UnityEngine;
public partial class GoodGoboAnimation : MonoBehaviour
{
	private int rowNumber;
	private int colNumber;
	private int totalCells;
	private Vector2 offset;
	private Renderer theRenderer;
	private int colCount = 8;
	private int rowCount = 8;
	public int curFrame;
	private float lastTime;
	private Friend friend;
	private Friend.States prevState;
	private int prevFrame = -1;
	private GameObject animationPane;
	private bool firstTime = true;
	private Vector3 localPosition;
	private int[] throwCycle = new int[2] { 24, 40 };
	private int[] handCycle = new int[2] { 0, 9 };
	private int[] explainCycle = new int[2] { 10, 23 };
	public int[] balloonCycle = new int[2] { 41, 63 };
	private void Start()
	{
		friend = (Friend)transform.GetComponent(typeof(Friend));
		theRenderer = renderer;
		// Calling the render hook once in Start sets the first frame before the first render.
		OnWillRenderObject();
	}
	private void OnThrowing()
	{
		// In the throw, frame 29 (throwCycle[0] + 5) is held for over a second, while the other
		// frames advance every 25 ms.
		if (curFrame == throwCycle[0] + 5)
		{
			if (Time.time - lastTime > 1f)
			{
				lastTime = Time.time;
				curFrame++;
			}
		}
		else if ((double)(Time.time - lastTime) > 0.025)
		{
			lastTime = Time.time;
			curFrame++;
		}
		// This reset runs after the advance, so a new state always shows the first frame of its
		// cycle.
		if (friend.state != prevState || firstTime)
		{
			curFrame = throwCycle[0];
		}
		// Reaching frame 40 rewinds to 24 and ends the throw through ThrowDone, which sets the
		// friend to IDLE.
		if (curFrame >= throwCycle[1])
		{
			curFrame = throwCycle[0];
			friend.ThrowDone();
		}
	}
	private void OnHandUp()
	{
		if ((double)(Time.time - lastTime) > 0.05)
		{
			lastTime = Time.time;
			curFrame++;
		}
		if (friend.state != prevState || firstTime)
		{
			curFrame = handCycle[0];
		}
		if (curFrame >= handCycle[1])
		{
			curFrame = handCycle[0];
		}
	}
	private void OnExplain()
	{
		if ((double)(Time.time - lastTime) > 0.05)
		{
			lastTime = Time.time;
			curFrame++;
		}
		if (friend.state != prevState || firstTime)
		{
			curFrame = explainCycle[0];
		}
		if (curFrame >= explainCycle[1])
		{
			curFrame = explainCycle[0];
		}
	}
	private void OnBalloonBlowing()
	{
		if ((double)(Time.time - lastTime) > 0.09)
		{
			lastTime = Time.time;
			curFrame++;
		}
		// This cycle has no end check; Friend.Update rewinds it at balloonCycle[1].
		if (friend.state != prevState || firstTime)
		{
			curFrame = balloonCycle[0];
		}
	}
	public void OnWillRenderObject()
	{
		// IDLE and WALKING have no case, so the last frame stays on screen.
		switch (friend.state)
		{
		case Friend.States.THROWING:
			OnThrowing();
			break;
		case Friend.States.HAND_UP:
			OnHandUp();
			break;
		case Friend.States.EXPLAINING:
			OnExplain();
			break;
		case Friend.States.BALLOON_BLOWING:
			OnBalloonBlowing();
			break;
		}
		prevState = friend.state;
		firstTime = false;
		// The material offset is only updated when the frame actually changed.
		if (curFrame != prevFrame)
		{
			SetSpriteAnimation(curFrame, colCount, rowCount, rowNumber, colNumber, totalCells);
		}
		prevFrame = curFrame;
	}
	
	void SetSpriteAnimation(int index, int colCount, int rowCount, int rowNumber, int colNumber, int totalCells)
	{
		offset = Tools.ShowSpriteFrame(theRenderer.material, index, colCount, rowCount, rowNumber, colNumber);
	}
}
