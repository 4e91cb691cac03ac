/*
 * Static helpers used across the game: searching up the hierarchy for a component, switching
 * objects or renderers over a subtree, fading text, sprite-sheet offsets, 2D bounds tests, time
 * and text formatting, and sound setup. The scheduling helpers and the positional MakeSoundObject
 * attach components (DelayedCall, WaitForMetronome) to the object that holds the Tools instance,
 * so that object's Awake must have run first. Without an instance, the first Invoke overload and
 * that MakeSoundObject do nothing.
 */
using UnityEngine;

public class Tools : MonoBehaviour
{
    public static Tools instance;

	public void Awake ()
    {
        instance = this;
	}

    /// <summary>
    /// Walks up from t's parent and never checks t itself. Returns the first match, or null once
    /// the root is passed. The overload below does the same search by System.Type.
    /// </summary>
    public static Component GetComponentInParents(Transform t, string type)
    {
        Component found = null;
        while (t.parent != null && found == null)
        {
            t = t.parent;
            found = t.gameObject.GetComponent(type);
        }

        return found;
    }

    public static Component GetComponentInParents(Transform t, System.Type type)
    {
        Component found = null;
        while (t.parent != null && found == null)
        {
            t = t.parent;
            found = t.gameObject.GetComponent(type);
        }

        return found;
    }

    public static void DeActivateObjectAndChildren(GameObject go)
    {
        // Children are handled before go itself, so the whole subtree ends inactive.
        for (int i = 0; i < go.transform.GetChildCount(); i++)
        {
            DeActivateObjectAndChildren(go.transform.GetChild(i).gameObject);
        }
        go.active = false;
    }

    public static void ActivateObjectAndChildren(GameObject go)
    {
        for (int i = 0; i < go.transform.GetChildCount(); i++)
        {
            ActivateObjectAndChildren(go.transform.GetChild(i).gameObject);
        }
        go.active = true;
    }

    public static void DeActivateRendererInChildren(GameObject go)
    {
        // GetComponentsInChildren also returns go's own renderer.
        Component[] comps = go.GetComponentsInChildren(typeof(Renderer));
        foreach (Renderer rend in comps)
            rend.enabled = false;
    }

    public static void ActivateRendererInChildren(GameObject go)
    {
        Component[] comps = go.GetComponentsInChildren(typeof(Renderer));
        foreach (Renderer rend in comps)
            rend.enabled = true;
    }

    public static void Invoke(string method, float delay, GameObject target)
    {
        if (instance == null)
            return;

        // Each call adds its own DelayedCall, so several pending calls can exist on the Tools
        // object at once.
        DelayedCall delayedCall = instance.gameObject.AddComponent(typeof(DelayedCall)) as DelayedCall;
        delayedCall.delay = delay;
        delayedCall.message = method;
        delayedCall.target = target;
    }

    public static void Invoke(string method, float delay, GameObject target, bool runInFreezeMode)
    {
        // This overload and the next one need instance set before they are called.
        DelayedCall delayedCall = instance.gameObject.AddComponent(typeof(DelayedCall)) as DelayedCall;
        delayedCall.delay = delay;
        delayedCall.runInFreezeMode = runInFreezeMode;
        delayedCall.message = method;
        delayedCall.target = target;
    }

    public static void Invoke(string method, Object param, float delay, GameObject target, bool runInFreezeMode)
    {
        DelayedCall delayedCall = instance.gameObject.AddComponent(typeof(DelayedCall)) as DelayedCall;
        delayedCall.delay = delay;
        delayedCall.runInFreezeMode = runInFreezeMode;
        delayedCall.message = method;
        delayedCall.target = target;
        delayedCall.param = param;
    }

    /// <summary>
    /// One frame of a text's fade-in over countTo frames; returns whether the fade goes on. Child
    /// texts that copy the alpha follow in their own Update.
    /// </summary>
    public static bool FadeTextIn(ChangeText text, ref int count, int countTo)
    {
        // With countTo 30, calls 1 to 29 return true. Call 30 applies the full tween value, resets
        // count to 0 and returns false.
        count++;
        SetTextAlpha(text, Tween.easeInOutRegular(count, 0, 1, countTo));
        if (count < countTo)
            return true;
        count = 0;
        return false;
    }

    /// <summary>
    /// A label without a ChangeText (a texture in Japanese mode, or one not started yet) has
    /// nothing to fade.
    /// </summary>
    public static void SetTextAlpha(ChangeText text, float alpha)
    {
        if (text != null)
            text.color.a = alpha;
    }

    /// <summary>
    /// Shows frame index of a sheet of colCount by rowCount frames, counted along the rows from
    /// the top left and shifted by rowNumber rows and colNumber columns. Returns the offset set.
    /// </summary>
    public static Vector2 ShowSpriteFrame(Material material, int index, int colCount, int rowCount, int rowNumber, int colNumber)
    {
        Vector2 size = new Vector2(1.0f / colCount, 1.0f / rowCount);
        // Texture offsets run from the bottom, so y counts down from 1. For 4 columns, 2 rows,
        // index 5 and no shift, size is (0.25, 0.5), x is 1 * 0.25 = 0.25 and y is 1 - 0.5 - 1 *
        // 0.5 = 0, which is the bottom row.
        Vector2 offset = new Vector2((index % colCount + colNumber) * size.x, 1.0f - size.y - (index / colCount + rowNumber) * size.y);
        material.SetTextureOffset("_MainTex", offset);
        material.SetTextureScale("_MainTex", size);
        return offset;
    }

    /// <summary>
    /// 2D check on x and y only; z is ignored. Touching edges count, so x ranges [0,2] and [2,4]
    /// intersect.
    /// </summary>
    public static bool BoundsIntersect(Bounds b1, Bounds b2)
    {
        float l1 = b1.center.x - b1.extents.x;
        float l2 = b2.center.x - b2.extents.x;
        float r2 = b2.center.x + b2.extents.x;
        float r1 = b1.center.x + b1.extents.x;
        float b1b = b1.center.y - b1.extents.y;
        float b2b = b2.center.y - b2.extents.y;
        float t1b = b1.center.y + b1.extents.y;
        float t2b = b2.center.y + b2.extents.y;

        return ( l1 <= r2 && r1 >= l2 && b1b <= t2b && t1b >= b2b );
    }

    public static bool PointInsideBounds(Vector3 p, Bounds bounds)
    {
        // Every edge counts as inside, and like BoundsIntersect this ignores z.
        return ( p.x >= bounds.center.x - bounds.extents.x && p.x <= bounds.center.x + bounds.extents.x && p.y >= bounds.center.y - bounds.extents.y && p.y <= bounds.center.y + bounds.extents.y );
    }

    public static string ConvertSecsToTime(int secs)
    {
        string time = "";

        // Minutes are not wrapped into hours: 125 gives "2:05" and 3725 gives "62:05".
        int mins = secs / 60;
        int rSecs = secs % 60;

        time = "" + mins + ":";

        if (rSecs < 10)
            time += "0";

        time += "" + rSecs;

        return time;
    }

    public static string ConvertSecsToHoursMinuts(int secs)
    {
        int hours = secs / 3600;
        // Seconds are dropped. 3725 gives 1 hour and 62 - 60 = 2 minutes, padded to "02", each
        // followed by the short unit word for the current language.
        int minutes = secs / 60 - (hours * 60);

        string min = "" + minutes;
        if (min.Length == 1)
            min = "0" + min;

        return (hours + Consts.shortForHours[SettingsHandler.GET_LANGUAGE()] + min + Consts.shortForMin[SettingsHandler.GET_LANGUAGE()]);
    }

    public static void AddSound(GameObject go, AudioClip clip, bool looping, bool autoplay, float volume, int soundDist)
    {
        if (clip == null) return;

        AudioSource audioSource = go.AddComponent(typeof(AudioSource)) as AudioSource;
        // The AudioSource is left not playing on awake and not looping; looping, autoplay and
        // volume go to the Audio component instead.
        audioSource.playOnAwake = false;
        audioSource.rolloffFactor = 0;
        audioSource.loop = false;

        Audio sound = go.AddComponent(typeof(Audio)) as Audio;
        audioSource.clip = clip;
        sound.looping = looping;
        sound.autoPlay = autoplay;
        sound.volume = volume;
        sound.soundDist = soundDist;
        sound.externalControl = true;
    }

    public static void MakeSoundObject(GameObject go, Vector3 pos, AudioClip clip, int soundDist)
    {
        if (clip == null) return;
        // An object holds at most one WaitForMetronome; a call while one is attached does nothing.
        if (go.GetComponent(typeof(WaitForMetronome)) != null) return;

        WaitForMetronome wait = go.AddComponent(typeof(WaitForMetronome)) as WaitForMetronome;
        wait.audioClip = clip;
        wait.soundDist = soundDist;
        wait.pos = pos;
    }

    public static void MakeSoundObject(Vector3 pos, AudioClip clip, int soundDist)
    {
        if (clip == null) return;
        if (GameHandler.instance == null) return;
        if (instance == null) return;

        // This overload places the sound by pos alone and adds the component to the Tools object,
        // with no duplicate check.
        WaitForMetronome wait = instance.gameObject.AddComponent(typeof(WaitForMetronome)) as WaitForMetronome;
        wait.audioClip = clip;
        wait.soundDist = soundDist;
        wait.pos = pos;
    }

    public static string MakeMultiline(string _str, int _charsPerLine)
    {
        string[] words = _str.Split(' ');
        string line = "";
        string result = "";

        for (int i = 0; i < words.Length; i++)
        {
            // line holds the current line's words without their spaces, so a line can run past
            // _charsPerLine by its spaces. A word that holds a newline never triggers a break. For
            // "aa bb cc" and 5, "aa" and "bb" fit (length 4), "cc" would make 6, so the result is
            // "aa bb\ncc".
            if (line.Length + words[i].Length > _charsPerLine && !words[i].Contains("\n"))
            {
                // A first word longer than the limit also gets a line break before it, because the
                // empty line still fails the length test.
                line = "";
                result += "\n";
            }
            else
            {
                if (i != 0)
                    result += " ";
            }

            line += words[i];
            result += words[i];

            // After a word with an embedded newline, counting starts again for the new line.
            if (line.Contains("\n"))
                line = "";
        }

        return result;
    }
}
