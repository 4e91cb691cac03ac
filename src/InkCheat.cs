using UnityEngine;

/// <summary>
/// Only holds a Pen reference; the component does nothing on its own.
/// </summary>
public class InkCheat : MonoBehaviour
{
    public Pen pen;

	// Use this for initialization
	private void Start ()
	{
	}
	
}
