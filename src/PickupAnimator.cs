/*
 * Loops a sprite-sheet frame index between startFrame and endFrame on an assigned material, one
 * step per frameTime, and applies it through Tools.ShowSpriteFrame in LateUpdate.
 */
using UnityEngine;

public partial class PickupAnimator : MonoBehaviour
{
	private int colCount = 16;
	private Vector2 offset = new Vector2(0,0);
		
	private int rowCount;
	private int rowNumber;
	private int colNumber;
	private int curFrame;
	public int numColumns = 1;
	public int numRows = 1;
	public float frameTime = 1.0f;
	private int prevFrame = -1;	
	private float lastTime;
	
	private Vector3 animationPaneOrigPos;
	public int[] animationCycle;

	public int startFrame;
	public int endFrame;
	public Material material;
	
	void Start ()
	{
		rowCount = numRows;
		colCount = numColumns;
		animationPaneOrigPos = gameObject.transform.localPosition;

		animationCycle = new int[]{startFrame,endFrame};
		// curFrame is still 0 here; if startFrame is above 0, the first LateUpdate moves it to
		// endFrame.
		SetSpriteAnimation(curFrame, colCount, rowCount, rowNumber, colNumber);
	}
		
	void LateUpdate()
	{
		if( Time.time - lastTime  > frameTime)
		{
			lastTime = Time.time;
			curFrame++;
		}
	
		// Frames wrap in both directions: e.g. with cycle {3,7}, 8 becomes 3.
		if(curFrame < animationCycle[0])
		{
			curFrame = animationCycle[1];
		}
		else if(curFrame > animationCycle[1])
		{
			curFrame = animationCycle[0];
		}
		if(curFrame != prevFrame)
		{
			SetSpriteAnimation(curFrame, colCount, rowCount, rowNumber, colNumber);
		}
		prevFrame = curFrame;
	}
	
	// The pickups share one material, so one animator moves them all.
	void SetSpriteAnimation(int index, int colCount, int rowCount, int rowNumber, int colNumber)
	{
		offset = Tools.ShowSpriteFrame(material, index, colCount, rowCount, rowNumber, colNumber);
	}
}
