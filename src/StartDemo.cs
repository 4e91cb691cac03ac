/*
 * Demo start screen. Start removes the frame cap and makes sure a LoadHandler exists, and Update
 * raises showGoFullScreen after two seconds of real time. Public methods start the demo fullscreen
 * or windowed through LoadHandler's load screen, open store pages, or load the level directly. The
 * play and buy methods return early once transStarted is set.
 */
using UnityEngine;

public class StartDemo : MonoBehaviour {
	
	public bool showGoFullScreen;
	
	private bool isPirated;
	private bool transStarted;
	
	// Use this for initialization
	void Start () {
		
		Application.targetFrameRate = -1;
		
		if (LoadHandler.instance == null)
		{
			GameObject vLoadHandlerObject = new GameObject("LoadHandler");
			vLoadHandlerObject.AddComponent(typeof(LoadHandler));
		}
		
		
		// create a LoadHandler object
	}
	
	void Update()
	{
		if (Time.realtimeSinceStartup > 2)
		{
			ShowGoFullScreen();
		}
	}
	
	public void ShowGoFullScreen()
	{
		showGoFullScreen = true;
	}
	
	void OnGUI()
	{
	}
	
	public void PlayDemoFullscreen()
	{
		if (transStarted)
			return;
		
		Resolution vCurrentResolution = Screen.currentResolution;
		float vAspectRatio = (float)vCurrentResolution.width / (float)Screen.currentResolution.height;
		
		Resolution[] vResolutions = Screen.resolutions;
		
		int vResolutionIndex = -1;
		for (int i = 0; i < vResolutions.Length; i++)
		{
			float vThisAspectRatio = (float)vResolutions[i].width / (float)vResolutions[i].height;
			// Keeps the last listed resolution at most 1500 wide with exactly the desktop's
			// aspect. On a 1920x1080 desktop, 1280x720 matches, since both divide to the same
			// float.
			if (vResolutions[i].width <= 1500 && object.Equals(vAspectRatio, vThisAspectRatio))
			{
				vResolutionIndex = i;
			}
		}
		
		// With no match, the resolution is left unchanged and fullscreen is not requested.
		if (vResolutionIndex != -1)
		{
			Screen.SetResolution(vResolutions[vResolutionIndex].width, vResolutions[vResolutionIndex].height, true);
		}

		
		// Set Full Screen
		
		LoadHandler.instance.levelToLoad = 1;
		LoadHandler.GotoLoadScreen();
	}
	
	public void PlayDemoWindowed()
	{
		
		if (transStarted)
			return;
		
		LoadHandler.instance.levelToLoad = 1;
		LoadHandler.GotoLoadScreen();
	}
	
	public void BuyPP()
	{
		if (transStarted)
			return;
		
		// Standalone Windows and Mac players open the browser; other platforms run window.open in
		// the hosting page.
		if (Application.platform == RuntimePlatform.WindowsPlayer || Application.platform == RuntimePlatform.OSXPlayer)
		{
			Application.OpenURL("http://www.store.example/shop/");
		}
		else
		{
			Application.ExternalEval("window.open('http://www.store.example/shop/');");
		}
	}
	
	public void BuyD2D()
	{
		
		if (transStarted)
			return;
		
		if (Application.platform == RuntimePlatform.WindowsPlayer || Application.platform == RuntimePlatform.OSXPlayer)
		{
			Application.OpenURL("http://www.direct2drive.com");
		}
		else
		{
			Application.ExternalEval("window.open('http://www.direct2drive.com');");
		}
	}
	
	public void LoadWithoutLoadScreen()
	{
		// Hides the transition camera, then loads levelToLoad directly.
		Transition.instance.camera.enabled = false;
		Application.LoadLevel(LoadHandler.instance.levelToLoad);
	}
	
	public void StartDemoNow()
	{
		Debug.Log("StartDemo");
	}
}
