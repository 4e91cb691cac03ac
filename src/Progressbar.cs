/*
 * Drives a bar made of this object and two children: child 0 is the fill, scaled and shifted along
 * x, and the object's own renderer fades together with children 0 and 1 through alpha. The public
 * calls only set start values and raise a flag (fadeIn, fadeOut, filling). Update then moves each
 * raised flag's tween on by one frame. A finished fade-in asks Tools.Invoke to call FadeOut with
 * delay 2, so FadeIn alone shows the bar and later hides it. Start hides the bar.
 */
using UnityEngine;

public class Progressbar : MonoBehaviour
{
    bool fadeIn;
    bool fadeOut;
    bool filling;
    int count;
    int fillCount;
    float fillTo;
    float fillFrom;
    Vector3 origPos;

    /// <summary>
    /// Both lengths count frames, since each Update moves a tween one step; at 60 frames per second
    /// a fade takes half a second.
    /// </summary>
    int COUNT_TO = 30;
    int FILL_COUNT_TO = 60;

    void Start()
    {
        origPos = transform.GetChild(0).localPosition;
        Hide();
    }

	void Update ()
    {
        if(fadeIn)
            FadeInExec();

        if (fadeOut)
            FadeOutExec();

        if (filling)
            FillInExec();
	}

    public void SetScale(float percentage)
    {
        // Child 0 goes back to local x 4.8 before the shift, so repeated calls don't add up. The
        // shift is 9.6 times percentage in world units, and the x scale is percentage: 0.5 gives a
        // 4.8 shift and half width.
        transform.GetChild(0).localPosition = new Vector3(4.8f, 0, 0);
        transform.GetChild(0).position = transform.GetChild(0).position + new Vector3(9.6f * percentage, 0, 0);

        transform.GetChild(0).localScale = new Vector3(percentage, 1, 1);
    }

    void FillInExec()
    {
        fillCount++;
        SetScale(Tween.easeInOutRegular(fillCount, fillFrom, fillTo, FILL_COUNT_TO));

        // After FILL_COUNT_TO frames the fill rests at the last tween value and stops updating.
        if (fillCount >= FILL_COUNT_TO)
        {
            fillCount = 0;
            filling = false;
        }
    }

    public void Fill(float _fillFrom, float _fillTo)
    {
        // The fill drops to empty at once, before the first tween frame.
        SetScale(0);

        fillFrom = _fillFrom;
        // Holds the span, not the target: Fill(0.2, 0.8) stores 0.6, which FillInExec passes to
        // the tween next to fillFrom.
        fillTo = _fillTo - _fillFrom;
        filling = true;
    }

    void FadeInExec()
    {
        count++;
        renderer.material.color = new Color(1, 1, 1, Tween.easeInOutRegular(count, 0, 1, COUNT_TO));
        transform.GetChild(0).renderer.material.color = new Color(1, 1, 1, Tween.easeInOutRegular(count, 0, 1, COUNT_TO));
        transform.GetChild(1).renderer.material.color = new Color(1, 1, 1, Tween.easeInOutRegular(count, 0, 1, COUNT_TO));

        if (count >= COUNT_TO)
        {
            count = 0;
            fadeIn = false;
            Tools.Invoke("FadeOut", 2, gameObject);
        }
    }

    public void FadeIn()
    {
        renderer.material.color = new Color(1, 1, 1, 0);
        transform.GetChild(0).renderer.material.color = new Color(1, 1, 1, 0);
        transform.GetChild(1).renderer.material.color = new Color(1, 1, 1, 0);

        // Both fades share count, so starting either one restarts the step count.
        count = 0;
        fadeIn = true;
    }

    void FadeOutExec()
    {
        count++;
        renderer.material.color = new Color(1, 1, 1, 1 - Tween.easeInOutRegular(count, 0, 1, COUNT_TO));
        transform.GetChild(0).renderer.material.color = new Color(1, 1, 1, 1 - Tween.easeInOutRegular(count, 0, 1, COUNT_TO));
        transform.GetChild(1).renderer.material.color = new Color(1, 1, 1, 1 - Tween.easeInOutRegular(count, 0, 1, COUNT_TO));

        if (count >= COUNT_TO)
        {
            count = 0;
            fadeOut = false;
        }
    }

    public void FadeOut()
    {
        renderer.material.color = new Color(1, 1, 1, 1);
        transform.GetChild(0).renderer.material.color = new Color(1, 1, 1, 1);
        transform.GetChild(1).renderer.material.color = new Color(1, 1, 1, 1);

        count = 0;
        fadeOut = true;
    }

    public void Hide()
    {
        renderer.material.color = new Color(1, 1, 1, 0);
        transform.GetChild(0).renderer.material.color = new Color(1, 1, 1, 0);
        transform.GetChild(1).renderer.material.color = new Color(1, 1, 1, 0);
    }
}
