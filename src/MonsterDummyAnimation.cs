/*
 * Plays a dummy monster's sprite animation from the state of the MonsterDummyScript on the parent.
 * Frames span several 64-cell sheets, each held in one entry of materials. Each render call runs
 * the handler for the current state, which advances or resets curFrame. It then draws the frame,
 * changing material when the frame crosses into another sheet. Awake renders once so a frame shows
 * at once.
 */
using UnityEngine;
public partial class MonsterDummyAnimation : MonoBehaviour
{
	private int rowNumber;
	private int colNumber;
	private int sheet;
	private Vector2 offset;
	private Renderer theRenderer;
	private int colCount = 8;
	private int rowCount = 8;
	private int totalCells = 64;
	public int curFrame;
	private float lastTime;
	private MonsterDummyScript monsterDummy;
	private MonsterDummyScript.States prevState;
	public Material[] materials;
	private int prevFrame = -1;
	private GameObject animationPane;
	private bool firstTime = true;
	private Vector3 localPosition;
	private int[] runCycle = new int[2] { 0, 23 };
	public int[] turn = new int[2] { 24, 30 };
	private int[] enterShoot = new int[2] { 31, 42 };
	private int[] shootCycle = new int[2] { 43, 49 };
	private int[] exitShoot = new int[2] { 50, 53 };
	private int[] hit = new int[2] { 54, 63 };
	private int[] hitToStunned = new int[2] { 64, 72 };
	private int[] stunned = new int[2] { 73, 79 };
	private int[] stunnedToSpawnAttack = new int[2] { 80, 97 };
	private int[] spawnAttack = new int[2] { 98, 112 };
	private int[] spawnAttackToRun = new int[2] { 113, 116 };
	private int[] laugh = new int[2] { 117, 126 };
	private int[] kick = new int[2] { 128, 136 };
	private int[] die = new int[2] { 142, 177 };
	private int[] loadCannon = new int[2] { 178, 191 };
	private int invisible = 127;
	private void Awake()
	{
		monsterDummy = (MonsterDummyScript)transform.parent.GetComponent(typeof(MonsterDummyScript));
		theRenderer = renderer;
		// Awake runs before any render, so this call sets the first frame straight away.
		OnWillRenderObject();
	}
	private void OnTurning()
	{
		// The turn runs backwards from 30 over 0.15 s in total, 0.025 s per frame, and stops at
		// 24.
		if ((double)(Time.time - lastTime) > (double)0.15f / (double)(turn[1] - turn[0]))
		{
			lastTime = Time.time;
			curFrame--;
		}
		if (curFrame < turn[0])
		{
			curFrame = turn[0];
		}
		// This reset runs last, so a new turn always shows frame 30 first.
		if (monsterDummy.state != prevState)
		{
			curFrame = turn[1];
		}
	}
	private void OnWalkcycle()
	{
		// RUN_LEFT and RUN_RIGHT share this cycle; its interval is 0.6 / moveSpeed seconds.
		if ((double)(Time.time - lastTime) > 0.6f / monsterDummy.moveSpeed)
		{
			lastTime = Time.time;
			curFrame++;
		}
		if (monsterDummy.state != prevState)
		{
			curFrame = runCycle[0];
		}
		if (runCycle[0] >= curFrame || curFrame >= runCycle[1])
		{
			curFrame = runCycle[0];
		}
	}
	private void OnKick()
	{
		if (monsterDummy.state != prevState)
		{
			curFrame = kick[0];
		}
		else if ((double)(Time.time - lastTime) > (double)monsterDummy.animationTime / (double)(kick[1] - kick[0]))
		{
			// Lagged frames are caught up. With animationTime 0.8 each of the 8 steps takes 0.1 s,
			// so 0.25 s elapsed advances 2 frames.
			int skippedFrames = (int)Mathf.Floor((Time.time - lastTime) / (monsterDummy.animationTime / (float)(kick[1] - kick[0])));
			lastTime = Time.time;
			curFrame += skippedFrames;
		}
	}
	private void OnLoadCannon()
	{
		// The frame steps once every animationTime / 13 seconds, starting from 178.
		if (monsterDummy.state != prevState)
		{
			curFrame = loadCannon[0];
		}
		else if ((double)(Time.time - lastTime) > (double)monsterDummy.animationTime / (double)(loadCannon[1] - loadCannon[0]))
		{
			lastTime = Time.time;
			curFrame++;
		}
	}
	private void OnIdle()
	{
		// IDLE and READY_FOR_TRIGGER both loop the laugh frames 117 to 126, one every 0.08 s.
		if ((double)(Time.time - lastTime) > 0.08)
		{
			lastTime = Time.time;
			curFrame++;
		}
		if (monsterDummy.state != prevState)
		{
			curFrame = laugh[0];
		}
		// Both bounds are checked, so arriving from another range jumps straight to 117.
		if (curFrame > laugh[1] || curFrame < laugh[0])
		{
			curFrame = laugh[0];
		}
	}
	public void OnWillRenderObject()
	{
		// States without a case keep their last frame.
		switch (monsterDummy.state)
		{
		case MonsterDummyScript.States.IDLE:
			OnIdle();
			break;
		case MonsterDummyScript.States.KICK:
			OnKick();
			break;
		case MonsterDummyScript.States.LOAD_CANNON:
			OnLoadCannon();
			break;
		case MonsterDummyScript.States.READY_FOR_TRIGGER:
			OnIdle();
			break;
		case MonsterDummyScript.States.RUN_LEFT:
			OnWalkcycle();
			break;
		case MonsterDummyScript.States.RUN_RIGHT:
			OnWalkcycle();
			break;
		case MonsterDummyScript.States.TURNING:
			OnTurning();
			break;
		}
		prevState = monsterDummy.state;
		firstTime = false;
		SetSpriteAnimation(curFrame, colCount, rowCount, rowNumber, colNumber, totalCells);
		prevFrame = curFrame;
	}
	
	void SetSpriteAnimation(int index, int colCount, int rowCount, int rowNumber, int colNumber, int totalCells)
	{
		// Each of the materials holds one sheet of totalCells frames; the renderer starts on sheet 0.
		if (index / totalCells != sheet)
		{
			// Frame 64 moves the renderer to materials[1].
			sheet = index / totalCells;
			theRenderer.material = materials[sheet];
		}
		// Frame 178 falls in sheet 2 at cell 50 (178 % 64).
		offset = Tools.ShowSpriteFrame(theRenderer.material, index % totalCells, colCount, rowCount, rowNumber, colNumber);
	}
}
