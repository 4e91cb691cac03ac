/*
 * A trigger volume that shows one button hint while the player object, GameHandler.instance.max,
 * is inside it. Entering and leaving clear all three shared flags on Hints.instance. While the
 * player is inside, Update sets this trigger's flag every frame, so the flag comes back even if
 * another trigger cleared it.
 */
using UnityEngine;

public class HintTrigger : MonoBehaviour
{
    public enum ButtonHint
    {
        JUMP,
        DRAW,
        PAUSE
    }
    public ButtonHint hint;
    bool ShowHint;

    void OnTriggerEnter(Collider other)
    {
        if (other.gameObject == GameHandler.instance.max)
        {
            Hints.instance.showDrawHint = false;
            Hints.instance.showJumpHint = false;
            Hints.instance.showPauseHint = false;
            ShowHint = true;
        }
    }

    void OnTriggerExit(Collider other)
    {
        if (other.gameObject == GameHandler.instance.max)
        {
            ShowHint = false;
            Hints.instance.showDrawHint = false;
            Hints.instance.showJumpHint = false;
            Hints.instance.showPauseHint = false;
        }
    }


    // Update is called once per frame
    void Update()
    {
        if (!ShowHint)
            return;

        if (hint == ButtonHint.JUMP)
        {
            Hints.instance.showJumpHint = true;
        }
        else if (hint == ButtonHint.DRAW)
        {
            Hints.instance.showDrawHint = true;
        }
        else if (hint == ButtonHint.PAUSE)
        {
            Hints.instance.showPauseHint = true;
        }
        else
        {
            return;
        }
    }

    public void OnDrawGizmos()
    {
        // Marks the trigger in the editor scene view.
        Gizmos.DrawIcon(transform.position, "Hint Icon.tif");
    }
}
