/// <summary>
/// No behaviour of its own.
/// </summary>
public class HandleWideScreen : UnityEngine.MonoBehaviour {
    public HandleWideScreen() {
    }
    private void Start() {
    }
}
