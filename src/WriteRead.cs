/*
 * Keeps a status code and text for file operations, with IsBusy true for any nonzero code; the
 * save, load, update, delete and banner coroutines each yield once and then finish.
 */
using UnityEngine;
using System.Collections;

public class WriteRead : MonoBehaviour {
	
	public string _filename;
	
	private string _statusText = "Waiting for a command";
	private int _currentState;

	
	public Texture2D bannerTexture;
	public Texture2D iconTexture;
	
	/// <summary>
	/// Rounds up to a multiple of 32: 40 becomes 39|31 = 63, plus 1 = 64, while 32 stays 32.
	/// </summary>
	private uint roundLength(uint l) { return ((l-1) | 31) + 1; }
	
	// Helper function to set status
	private void setStatus(int state, string txt)
	{
		_currentState = state;
		_statusText = txt;
	}
	
	public bool IsBusy()
	{
		return _currentState!=0;
	}
	
	public IEnumerator deleteFile(string filename)
	{
		yield return 0;
	}
	
	public IEnumerator SaveBanner()
	{
		Debug.Log ("SaveBanner ");
	
		yield return 0;
	}
	
	public IEnumerator saveFile(string filename)
	{
		yield return 0;
	}
	
	public IEnumerator updateFile(string filename)
	{
		yield return 0;
	}
	
	public IEnumerator loadFile(string filename)
	{
		yield return 0;
	}
}
