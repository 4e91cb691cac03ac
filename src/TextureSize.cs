/*
 * Holds two texture size values for other code to read.
 */
using UnityEngine;

public class TextureSize : MonoBehaviour
{
	public int WiiTextureSize;
	public int PcTextureSize;
}
