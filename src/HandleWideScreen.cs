/// <summary>
/// No behaviour of its own.
/// </summary>
public class HandleWideScreen : UnityEngine.MonoBehaviour {
    private void Start() {
    }
}
