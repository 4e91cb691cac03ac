/*
 * An end-screen button that enlarges itself while active, fades its label in, and plays hover and
 * click sounds. Awake caches its ChangeText and ScaleTween and records the starting scale that
 * Activate and DeActivate work from. Hovering reports the button to the end-level panel through
 * GameHandler.instance.elf. FadeIn starts a fade that Update advances each frame until
 * Tools.FadeTextIn returns false.
 */
using UnityEngine;

public partial class EndscreenButton : MonoBehaviour
{
	public Vector3 origScale;
    /// <summary>
    /// The number of frames the label fade takes.
    /// </summary>
    private int COUNT_TO = 30;

    private MenuContent menuContent;
    public string message;
    public Object messageParams;
    public GameObject messageTarget;
    public ChangeText changeText;
    private CopyTextFromParent[] childTextsArr;
    private bool fadeIn;
    private int count;
    public bool locked;
    private ScaleTween st;

    public AudioClip mouseOverSound;
    public AudioClip mouseClick;
    bool mouseOver;


	// Update is called once per frame
	void Update ()
	{
        if (fadeIn)
        {
            FadeInExec();
        }

	}


    void OnMouseUp()
    {
        if (mouseClick)
        {
            audio.PlayOneShot(mouseClick);
        }

    }

    void OnMouseOver()
    {
        // mouseOver latches, so hover handling runs once per entry; OnMouseExit resets it.
        if (mouseOver)
            return;

        Debug.Log("OnMouseOver= " + name);
        GameHandler.instance.elf.ActivateButton(this);

        if (mouseOverSound != null && !audio.isPlaying && !mouseOver)
        {
            audio.clip = mouseOverSound;
            audio.Play();
        }

        mouseOver = true;
    }


    void OnMouseExit()
    {
        mouseOver = false;
    }

    public void Activate()
    {
        // Without a ScaleTween the button never changes size.
        if (st == null)
        {
            return;
        }

        // An original scale of 1 becomes 1.2.
        transform.localScale = origScale * 1.2f;
        // The tween restarts only after the previous one has completed.
        if (st.complete)
        {

            st.startScale = origScale;
            st.targetScale = transform.localScale;
            st.StartTween();


        }
    }

    public void DeActivate()
    {
        if (st == null)
        {
            return;
        }

        st.StopTween();
        transform.localScale = origScale;
    }

    void Awake()
    {
        changeText = (ChangeText)GetComponent(typeof(ChangeText));
        st = (ScaleTween)GetComponent(typeof(ScaleTween));
        if (st != null)
        {
            st.duration = 3;
        }
        origScale = transform.localScale;
    }

    public void FadeIn()
    {
        Tools.SetTextAlpha(changeText, 0);
        count = 0;
        fadeIn = true;
    }

    public void Hide()
    {
        fadeIn = false;
        Tools.SetTextAlpha(changeText, 0);
    }

    /// <summary>
    /// fadeIn stays true, and Update keeps calling this, while FadeTextIn returns true; count
    /// advances by ref between calls.
    /// </summary>
    void FadeInExec()
    {
        fadeIn = Tools.FadeTextIn(changeText, ref count, COUNT_TO);
    }
}
