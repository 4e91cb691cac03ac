/*
 * Plays a monster's sprite animation from the state of the TheMonster component on the parent.
 * Frames are numbered across several 64-cell sheets, one per entry of materials. Each render call
 * lets the handler for the current state advance curFrame on its own timer and reset it on a state
 * change. It then draws the frame, switching material when the frame crosses into another sheet.
 */
using UnityEngine;
public partial class MonsterAnimation : MonoBehaviour
{
	private int rowNumber;
	private int colNumber;
	private int sheet;
	private Vector2 offset;
	private Renderer theRenderer;
	private int colCount = 8;
	private int rowCount = 8;
	private int totalCells = 64;
	public Material[] materials;
	private int curFrame;
	private float lastTime;
	private TheMonster monster;
	private TheMonster.States prevState;
	private int prevFrame = -1;
	private GameObject animationPane;
	private bool firstTime = true;
	private Vector3 localPosition;
	private int[] runCycle = new int[2] { 0, 23 };
	private int[] turn = new int[2] { 24, 30 };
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
	private int[] kick = new int[2] { 128, 141 };
	private int[] die = new int[2] { 142, 172 };
	private int[] loadCannon = new int[2] { 178, 191 };
	private void Start()
	{
		// The TheMonster component sits on the parent object.
		monster = (TheMonster)transform.parent.GetComponent(typeof(TheMonster));
		theRenderer = renderer;
	}
	private void OnTurning()
	{
		// The turn plays backwards from 30 toward 24, spending monster.turnTime over 6 steps; a
		// turnTime of 0.3 gives 0.05 s per frame.
		if ((double)(Time.time - lastTime) > (double)monster.turnTime / (double)(turn[1] - turn[0]))
		{
			lastTime = Time.time;
			curFrame--;
		}
		if (monster.state != prevState)
		{
			curFrame = turn[1];
		}
	}
	private void OnShooting()
	{
		if ((double)(Time.time - lastTime) > 0.025)
		{
			lastTime = Time.time;
			curFrame++;
		}
		if (monster.state != prevState)
		{
			curFrame = shootCycle[0];
		}
		if (curFrame >= shootCycle[1])
		{
			curFrame = shootCycle[0];
		}
	}
	/// <summary>
	/// Sucking starts at enterShoot[0] (31), plays through to 48, and then loops 43 to 48 like the
	/// shooting cycle.
	/// </summary>
	private void OnSucking()
	{
		if ((double)(Time.time - lastTime) > 0.025)
		{
			lastTime = Time.time;
			curFrame++;
		}
		if (monster.state != prevState)
		{
			curFrame = enterShoot[0];
		}
		if (curFrame >= shootCycle[1])
		{
			curFrame = shootCycle[0];
		}
	}
	private void OnWalkcycle()
	{
		// The frame interval is 0.6 / speed, so a speed of 20 gives 0.03 s per frame.
		if ((double)(Time.time - lastTime) > 0.6f / monster.speed)
		{
			lastTime = Time.time;
			curFrame++;
		}
		if (monster.state != prevState)
		{
			curFrame = runCycle[0];
		}
		// The frame resets to 0 when it is at or below 0 or at or above 23, so after the first
		// tick it cycles through 1 to 22.
		if (runCycle[0] >= curFrame || curFrame >= runCycle[1])
		{
			curFrame = runCycle[0];
		}
	}
	/// <summary>
	/// Stunned plays the hit-to-stunned frames 64 to 72, then loops 73 to 78.
	/// </summary>
	private void OnStunned()
	{
		if ((double)(Time.time - lastTime) > 0.05)
		{
			lastTime = Time.time;
			curFrame++;
		}
		if (monster.state != prevState)
		{
			curFrame = hitToStunned[0];
		}
		if (curFrame >= stunned[1])
		{
			curFrame = stunned[0];
		}
	}
	/// <summary>
	/// The spawn attack plays 80 to 111 once, then loops 98 to 111.
	/// </summary>
	private void OnSpawnAttack()
	{
		if ((double)(Time.time - lastTime) > 0.04)
		{
			lastTime = Time.time;
			curFrame++;
		}
		if (monster.state != prevState)
		{
			curFrame = stunnedToSpawnAttack[0];
		}
		if (curFrame >= spawnAttack[1])
		{
			curFrame = spawnAttack[0];
		}
	}
	private void OnLaughing()
	{
		if ((double)(Time.time - lastTime) > 0.05)
		{
			lastTime = Time.time;
			curFrame++;
		}
		if (monster.state != prevState)
		{
			curFrame = laugh[0];
		}
		if (curFrame >= laugh[1])
		{
			curFrame = laugh[0];
		}
	}
	/// <summary>
	/// On entry the frame is set to 142 without advancing. Later calls step it every dieTime / 30
	/// seconds, and it holds at 172.
	/// </summary>
	private void OnDying()
	{
		if (monster.state != prevState)
		{
			curFrame = die[0];
		}
		else if ((double)(Time.time - lastTime) > (double)monster.dieTime / (double)(die[1] - die[0]))
		{
			lastTime = Time.time;
			curFrame++;
		}
		if (curFrame > die[1])
		{
			curFrame = die[1];
		}
		Debug.Log("OnDie frame : " + curFrame);
	}
	private void OnIdle()
	{
		if ((double)(Time.time - lastTime) > 0.05)
		{
			lastTime = Time.time;
			curFrame++;
		}
		if (monster.state != prevState)
		{
			curFrame = runCycle[0];
		}
		if (runCycle[0] >= curFrame || curFrame >= runCycle[1])
		{
			curFrame = runCycle[0];
		}
	}
	private void OnDead()
	{
		// DEAD pins the frame to 1.
		curFrame = 1;
	}
	public void OnWillRenderObject()
	{
		// States without a case keep their last frame.
		switch (monster.state)
		{
		case TheMonster.States.TURNING:
			OnTurning();
			break;
		case TheMonster.States.BURBING:
			OnShooting();
			break;
		case TheMonster.States.WALKING:
			OnWalkcycle();
			break;
		case TheMonster.States.VACUM_DRAWING:
			OnSucking();
			break;
		case TheMonster.States.STUNNED:
			OnStunned();
			break;
		case TheMonster.States.SPAWN_ATTACK:
			OnSpawnAttack();
			break;
		case TheMonster.States.DYING:
			OnDying();
			break;
		case TheMonster.States.LAUGHING:
			OnLaughing();
			break;
		case TheMonster.States.DEAD:
			OnDead();
			break;
		}
		prevState = monster.state;
		firstTime = false;
		// The frame is redrawn on every render call, even when unchanged.
		SetSpriteAnimation(curFrame, colCount, rowCount, rowNumber, colNumber, totalCells);
		prevFrame = curFrame;
	}
	
	void SetSpriteAnimation(int index, int colCount, int rowCount, int rowNumber, int colNumber, int totalCells)
	{
		// Each of the materials holds one sheet of totalCells frames; the renderer starts on sheet 0.
		if (index / totalCells != sheet)
		{
			// Going from frame 63 to 64 switches from materials[0] to materials[1].
			sheet = index / totalCells;
			theRenderer.material = materials[sheet];
		}
		// Frame 142 falls in sheet 2 at cell 14 (142 % 64).
		offset = Tools.ShowSpriteFrame(theRenderer.material, index % totalCells, colCount, rowCount, rowNumber, colNumber);
	}
}
