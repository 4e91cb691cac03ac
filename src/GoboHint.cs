/*
 * Shows the object's first child as a hint graphic. Start hides it, ShowHint shows it, and
 * Tools.Invoke calls HideHint hideAfterSecs seconds later.
 */
using UnityEngine;

public class GoboHint : MonoBehaviour
{
    GameObject hintGfx;
    public float hideAfterSecs;
	// Use this for initialization
	void Start ()
	{
        hintGfx = transform.GetChild(0).gameObject;
        hintGfx.active = false;


	}
	
	// Update is called once per frame
	void Update ()
	{

	}

    public void ShowHint()
    {
        Debug.Log("SHOW HINT " + Time.realtimeSinceStartup);
       
        hintGfx.active = true;

        Tools.Invoke("HideHint", hideAfterSecs, gameObject);
    }

    public void HideHint()
    {
        hintGfx.active = false;
    }

    void OnDisable()
    {
        StopAllCoroutines();
    }
}
