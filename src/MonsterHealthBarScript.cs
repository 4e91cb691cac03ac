/*
 * Shows a health bar that reparents itself to the pen camera and runs one timed display. It fades
 * in, tweens the fill from one fraction to another, holds, then fades out. Update runs at most one
 * phase per frame, in the order fade-in, fill, stay, fade-out. So fading in holds back the fill,
 * and the stay timer, which starts when Fill is called, holds back the fade-out. The fades and the
 * fill count frames, not seconds.
 */
using UnityEngine;

public class MonsterHealthBarScript : MonoBehaviour {
	private bool fadeIn, fadeOut;
	private bool filling;
	private int count;
	/// <summary>
	/// The length of each fade in frames. With COUNT_TO at 30, a fade takes 30 Update calls.
	/// </summary>
	private int COUNT_TO = 30;
	private int fillCount;
	private int FILL_COUNT_TO = 60;
	private float fillTo, fillFrom;
	private Vector3 origPos;
	private float stayStartTime;
	private float stayTime;
	private bool stay;
	// Use this for initialization
	void Start () {
		origPos = transform.GetChild(0).localPosition;
		gameObject.SetActiveRecursively(false);

		Vector3 savePosition = transform.localPosition;
		Vector3 saveScale = transform.localScale;

		// The local position and scale are saved and restored, so the bar keeps the same local
		// offset and size under the camera.
		transform.parent = GameHandler.instance.penCam.transform;

		transform.localPosition = savePosition;
		transform.localScale = saveScale;

		Hide();
	}
	
	// Update is called once per frame
	void Update () {
		if(fadeIn)
			FadeInExec();
		else if(filling)
			FillInExec();
		else if(stay)
			StayExec();
		else if(fadeOut)
			FadeOutExec();
	}

	public void SetScale(float percentage)
	{
		// Child 0 is reset to local x 4.8 and then moved in world x by 9.6 times the fraction.
		// Example: 0.5 moves it 4.8 and halves its x scale. The texture scale also shrinks so the
		// image is cropped, not squashed.
		transform.GetChild(0).localPosition = new Vector3(4.8f, 0, 0);
		transform.GetChild(0).position += new Vector3(9.6f*percentage, 0, 0);
		transform.GetChild(0).localScale = new Vector3(percentage, 0.7f, 1);

		transform.GetChild(0).renderer.material.SetTextureScale ("_MainTex", new Vector2(percentage, 1));
	}

	private void Stay(float _stayTime)
	{
		Debug.Log("stay");
		stayTime = _stayTime;
		stay = true;
		stayStartTime = Time.time;
	}

	private void StayExec()
	{
		if(Time.time > stayStartTime+stayTime)
			stay = false;
	}

	private void FillInExec()
	{
		fillCount++;
		SetScale(Tween.easeInOutRegular(fillCount, fillFrom, fillTo,FILL_COUNT_TO));
		if(fillCount >= FILL_COUNT_TO)
		{
			fillCount = 0;
			filling = false;
			// FadeOut sets its flag now, but Update runs the fade only once the stay time set in
			// Fill has passed.
			FadeOut();
		}
	}

	public void Fill(float _fillFrom, float _fillTo, float _stayTime)
	{
		gameObject.SetActiveRecursively(true);
		SetScale(0);
		fillFrom = _fillFrom;
		// Stored as a change from fillFrom, not an end value. Example: Fill(0.2, 0.8, t) gives
		// fillTo 0.6.
		fillTo = _fillTo-_fillFrom;
		filling = true;
		// The first fill step runs at once. After that, the fill waits until the 30-frame fade-in
		// has finished.
		FillInExec();
		Stay(_stayTime);
		FadeIn();
	}

	private void FadeInExec()
	{
		count++;
		// The root and its first three children fade together, so the bar needs at least three
		// child renderers.
		renderer.material.color = new Color(1, 1, 1, Tween.easeInOutRegular(count, 0, 1, COUNT_TO));
		transform.GetChild(0).renderer.material.color = new Color(1, 1, 1, Tween.easeInOutRegular(count, 0, 1, COUNT_TO));
		transform.GetChild(1).renderer.material.color = new Color(1, 1, 1, Tween.easeInOutRegular(count, 0, 1, COUNT_TO));
		transform.GetChild(2).renderer.material.color = new Color(1, 1, 1, Tween.easeInOutRegular(count, 0, 1, COUNT_TO));
		if(count >= COUNT_TO)
		{
			count = 0;
			fadeIn = false;
		}
	}
		
	public void FadeIn()
	{
		Debug.Log("Fade in");
		renderer.material.color = new Color(1, 1, 1, 0);
		transform.GetChild(0).renderer.material.color = new Color(1, 1, 1, 0);
		transform.GetChild(1).renderer.material.color = new Color(1, 1, 1, 0);
		transform.GetChild(2).renderer.material.color = new Color(1, 1, 1, 0);
		count = 0;
		fadeIn = true;
	}

	private void FadeOutExec()
	{
		count++;
		renderer.material.color = new Color(1, 1, 1, 1-Tween.easeInOutRegular(count, 0, 1, COUNT_TO));
		transform.GetChild(0).renderer.material.color = new Color(1, 1, 1, 1-Tween.easeInOutRegular(count, 0, 1, COUNT_TO));
		transform.GetChild(1).renderer.material.color = new Color(1, 1, 1, 1-Tween.easeInOutRegular(count, 0, 1, COUNT_TO));
		transform.GetChild(2).renderer.material.color = new Color(1, 1, 1, 1-Tween.easeInOutRegular(count, 0, 1, COUNT_TO));
		if(count >= COUNT_TO)
		{
			count = 0;
			fadeOut = false;
		}
	}

	public void FadeOut()
	{
		Debug.Log("Fade out");
		renderer.material.color = new Color(1, 1, 1, 1);
		transform.GetChild(0).renderer.material.color = new Color(1, 1, 1, 1);
		transform.GetChild(1).renderer.material.color = new Color(1, 1, 1, 1);
		transform.GetChild(2).renderer.material.color = new Color(1, 1, 1, 1);
		count = 0;
		fadeOut = true;
	}

	public void Hide()
	{
		renderer.material.color = new Color(1, 1, 1, 0);
		transform.GetChild(0).renderer.material.color = new Color(1, 1, 1, 0);
		transform.GetChild(1).renderer.material.color = new Color(1, 1, 1, 0);
		transform.GetChild(2).renderer.material.color = new Color(1, 1, 1, 0);
	}
}
