/*
 * Serializable holder of six integers describing a sprite sheet grid and cell range, with no
 * behaviour.
 */
using UnityEngine;

[System.Serializable]
public class MaxSpriteSheet {

	public int colCount;
	public int rowCount;
	public int rowNumber;
	public int colNumber;
	public int startCell;
	public int endCell;
}
