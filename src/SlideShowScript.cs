/*
 * Cycles through the Slide components under this object, switching every timeForEachFrame real
 * seconds and cross-fading over fadeDuration. The outgoing slide fades down while the incoming one
 * fades up, with alpha taken from the time since lastSwitchTime. The other public methods open
 * external shop pages through the hosting web page and reload scene 0.
 */
using UnityEngine;

public class SlideShowScript : MonoBehaviour 
{
	public float	timeForEachFrame;
	public float	fadeDuration;
	
	
	private	Component[] slideHolderArr;
	private	float		lastSwitchTime = 0.0f;
	
	private int			counter = 0;

	private	Component	fadeUpObj;
	private	Component	fadeDownObj;
	
	private float 		alphaValue;
	
	private void Start()
	{
		Component[] slides = gameObject.GetComponentsInChildren(typeof(Slide));
		
		slideHolderArr = new Slide[slides.Length];
		
		Debug.Log("slideHolderArr.Length = " + slideHolderArr.Length);
		
		
		for (int i = 0; i < slides.Length; i++)
		{
			slideHolderArr[i] = (Slide)slides[i];
			// Only the first slide starts visible, and every other slide starts at alpha 0.
			if (i != 0)
			{
				slideHolderArr[i].renderer.material.color = new Color(slideHolderArr[i].renderer.material.color.r, slideHolderArr[i].renderer.material.color.g, slideHolderArr[i].renderer.material.color.b, 0.0f);
			}
		}
	}

	private void Update()
	{
		// The first switch comes once real time passes timeForEachFrame, because lastSwitchTime
		// starts at 0. At least one Slide must exist.
		if (Time.realtimeSinceStartup > lastSwitchTime + timeForEachFrame)
		{
			lastSwitchTime = Time.realtimeSinceStartup;
			
			// Setting alpha to 0 puts it below 1, so fadeDown runs this same frame, where the
			// alpha jumps to nearly 1 and falls from there.
			slideHolderArr[counter].renderer.material.color = new Color(slideHolderArr[counter].renderer.material.color.r, slideHolderArr[counter].renderer.material.color.g, slideHolderArr[counter].renderer.material.color.b, 0.0f);
			fadeDownObj = slideHolderArr[counter];
			
			Debug.Log(" fadeDown counter = " + counter);

			counter++;
			if (counter > slideHolderArr.Length-1)
			{
				counter = 0;
			}
			fadeUpObj = slideHolderArr[counter];
			
			Debug.Log(" fadeUp counter = " + counter);
		}
		
		if (fadeDownObj != null)
		{
			fadeDown();
		}
		if (fadeUpObj != null)
		{
			fadeUp();
		}
	}
	
	private void fadeDown()
	{
		
		Color c = fadeDownObj.renderer.material.color;
		
		if (c.a < 1.0f)
		{		
			alphaValue = 1.0f - ((Time.realtimeSinceStartup - lastSwitchTime) / fadeDuration);
			
			fadeDownObj.renderer.material.color = new Color(fadeDownObj.renderer.material.color.r, fadeDownObj.renderer.material.color.g, fadeDownObj.renderer.material.color.b, alphaValue);
		}
		else
		{
			fadeDownObj = null;
		}
	}
	
		private void fadeUp()
	{
		
		Color c = fadeUpObj.renderer.material.color;
		
		if (c.a < 1.0f)
		{		
			// Rises from 0, and once alpha reaches 1 the next call drops fadeUpObj. With
			// fadeDuration 2, one second after a switch this gives 0.5.
			alphaValue = (Time.realtimeSinceStartup - lastSwitchTime) / fadeDuration;
			
			fadeUpObj.renderer.material.color = new Color(fadeUpObj.renderer.material.color.r, fadeUpObj.renderer.material.color.g, fadeUpObj.renderer.material.color.b, alphaValue);
		}
		else
		{
			fadeUpObj = null;
		}
	}
	
	public void BuyPP()
	{
		Application.ExternalEval("window.open('http://www.game-store.example/shop/');");
	}
	
	public void BuyD2D()
	{
		Application.ExternalEval("window.open('http://www.direct2drive.com');");
	}

	public void Restart()
	{
		Application.LoadLevel(0);
	}
}
