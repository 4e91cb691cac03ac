using UnityEngine;

/// <summary>
/// Gives the level's scripts the Japanese image labels. GameHandler finds it on start and clears
/// instance on a load.
/// </summary>
public class MessageHandler : MonoBehaviour {

	public static MessageHandler instance;

	public JapTextureHolder japHolder;
}
