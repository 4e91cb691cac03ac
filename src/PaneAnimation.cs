/*
 * Plays a sprite-sheet animation by stepping a frame index and passing it to Tools.ShowSpriteFrame
 * with the renderer's material. Start checks the grid size, picks the first frame and sets
 * animationCycle to startFrame..endFrame. Draw advances one frame per frameTime, run from Update
 * or only when the object is about to render, as updateOffScreen decides. Looping wraps within
 * animationCycle; otherwise the end frame holds and can trigger a delayed destroy, a delayed hide
 * or a one-time message.
 */
using UnityEngine;

public partial class PaneAnimation : MonoBehaviour
{
	private int colCount = 16;
	private int rowCount;
	private int rowNumber;
	private int colNumber;
	private Vector2 offset = new Vector2(0,0);
	
	public Renderer theRenderer;
	private int curFrame;
	public int numColumns = 1;
	public int numRows = 1;
	public bool loop = true;
	public float frameTime = 1.0f;
	private int prevFrame = -1;	
	private float lastTime;
	
	public bool playOnStart = true;
	public bool playInPauseMode = false;
	public bool updateOffScreen = false;
	
	private Vector3 animationPaneOrigPos;
	public int[] animationCycle;
	public bool startOnRandomFrame;
	public bool playInReverse;

	public int startFrame;
	public int endFrame;
	public float destroyAfterSecs;
	public float hideAfterSecs;
	private float timeOfEnd;
	public bool sendMessageOnComplete;
	public GameObject messageTarget;
	public string message;
	private bool playing;
	private bool messageSent;
	
	void Start ()
	{
		if(playOnStart == false) {
		} else {
			playing = true;
		}
		// Start stops here before rowCount is set, so Draw's size check returns at once.
		if( numColumns <= 0 || numRows <= 0) { numColumns = 0; numRows = 0; Debug.LogError("Neither the number of Columns nor the number of Rows can be less than 1. Check the values of your 'PaneAnimation' component."); return; }
		rowCount = numRows;
		colCount = numColumns;
		animationPaneOrigPos = gameObject.transform.localPosition;
		
		if( theRenderer  == null)
		{
			theRenderer = renderer;
		}
		
		if (startOnRandomFrame) {
			// For integers the upper bound is exclusive, so a random start lies in
			// startFrame..endFrame-1.
			curFrame = UnityEngine.Random.RandomRange(startFrame, endFrame);
		} else {
			curFrame = startFrame;
		}
		// Any animationCycle assigned before this Start is replaced by startFrame..endFrame.
		animationCycle = new int[]{startFrame,endFrame};
		SetSpriteAnimation(curFrame, colCount, rowCount, rowNumber, colNumber);
	}
	
	void Update()
	{
		if(updateOffScreen == true)
		{
			Draw();
		}
	}
	
	void OnWillRenderObject ()
	{
		if(updateOffScreen == false)
		{
			Draw();
		}
	}
	
	private void Draw() {
		
		if(!playing) { return; }
		if (rowCount <= 0 || colCount <= 0) { return; }
		if (startFrame < 0 || endFrame < 0 || endFrame < startFrame) { return; }
		// Outside pause mode the clock is Time.time, which stops with timeScale; in pause mode
		// realtimeSinceStartup keeps advancing.
		if (!playInPauseMode) {
			if( Time.time - lastTime  > frameTime)
			{
				lastTime = Time.time;
				if (playInReverse) { curFrame--; } else { curFrame++; }
			}
		} else if( Time.realtimeSinceStartup - lastTime > frameTime) {
			lastTime = Time.realtimeSinceStartup;
			if (playInReverse) { curFrame--; } else { curFrame++; }
		}
		if(loop == true)
		{
			// Example: with cycle {2,5}, frame 6 becomes 2 and, when reversed, frame 1 becomes 5.
			if(curFrame < animationCycle[0])
			{
				curFrame = animationCycle[1];
			}
			else if(curFrame > animationCycle[1])
			{
				curFrame = animationCycle[0];
			}
		}
		else
		{
			// Forward play clamps at the cycle end; reversed play stops on reaching the cycle
			// start.
			if(curFrame > animationCycle[1] || (playInReverse && curFrame <= animationCycle[0]))
			{
				if (!playInReverse) {
					curFrame = animationCycle[1];
				} else {
					curFrame = animationCycle[0];
				}
				if(destroyAfterSecs != 0)
				{
					// timeOfEnd records when the end frame was first held; destroy and hide
					// measure from the same moment.
					if(timeOfEnd == 0)
					{
						timeOfEnd = Time.time;
					}
					
					if(Time.time - timeOfEnd > destroyAfterSecs)
					{
						Destroy(gameObject);
					}
				}
				
				if( hideAfterSecs != 0)
				{
					if(timeOfEnd == 0)
					{
						timeOfEnd = Time.time;
					}
					
					if(Time.time - timeOfEnd > hideAfterSecs)
					{
						renderer.enabled = false;
						playing = false;
					}				
				}
				
				if(messageTarget != null)
				{
					if(sendMessageOnComplete == true && !messageSent)
					{
						messageTarget.SendMessage(message, null, SendMessageOptions.DontRequireReceiver);
						messageSent = true;
						// A hide or destroy still to come ends the play itself.
						if(destroyAfterSecs == 0 && hideAfterSecs == 0) playing = false; 
					}
				}
			}
		}
		// The material is updated only when the frame index changed.
		if(curFrame != prevFrame)
		{
			SetSpriteAnimation(curFrame, colCount, rowCount, rowNumber, colNumber);
		}
		prevFrame = curFrame;
	}
	
	public void Play()
	{
		// Resets timeOfEnd and messageSent so the end actions can fire again.
		if( playInReverse) { curFrame = animationCycle[1]; }
		else curFrame = animationCycle[0];
		playing = true; 
		renderer.enabled = true; 
		timeOfEnd = 0;
		messageSent = false;
		
		SetSpriteAnimation(curFrame, colCount, rowCount, rowNumber, colNumber);
	}
	
	public void Hide()
	{
		timeOfEnd = Time.time; renderer.enabled = false;
	}
	
	void SetSpriteAnimation(int index, int colCount, int rowCount, int rowNumber, int colNumber)
	{
		offset = Tools.ShowSpriteFrame(theRenderer.material, index, colCount, rowCount, rowNumber, colNumber);
	}
}
