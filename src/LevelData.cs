/*
 * Holds one level's progress: pickup count, secrets, best time and a speed-run flag.
 */
using UnityEngine;

public class LevelData {

	public int pickups;

	public int[] secretsArr;

	public int bestTime;

	public bool speedRun;

}
