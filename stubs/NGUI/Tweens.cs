// Stand-in for NGUI's tweens (UITweener, TweenAlpha, TweenColor, TweenPosition, TweenScale, TweenOrthoSize): after delay a tween goes from its from-value to its to-value over duration seconds of scaled time, then disables itself.
using UnityEngine;

public abstract class UITweener : MonoBehaviour
{
    public float delay;
    public float duration = 1f;
    float elapsed;
    bool playing;

    /// <summary>Enabling plays the tween again from its from-value.</summary>
    void OnEnable() { playing = false; }

    void Update()
    {
        if (!playing)
        {
            playing = true;
            elapsed = -delay;
        }
        elapsed += Time.deltaTime;
        if (elapsed < 0f) return;
        // A zero or negative duration gives factor 1, so the tween jumps to its to-value on its
        // first Update after the delay. NGUI's Begin with such a duration applies the end value
        // before it returns.
        float factor = duration > 0f ? Mathf.Clamp01(elapsed / duration) : 1f;
        Sample(factor);
        if (factor >= 1f) enabled = false;
    }

    protected abstract void Sample(float factor);

    /// <summary>Reuses the tween of type T on go, or adds one, and plays it.</summary>
    protected static T Begin<T>(GameObject go, float duration) where T : UITweener
    {
        T comp = go.GetComponent<T>();
        if (comp == null) comp = go.AddComponent<T>();
        comp.playing = false;
        comp.duration = duration;
        comp.delay = 0f;
        comp.enabled = true;
        return comp;
    }
}

public class TweenAlpha : UITweener
{
    public float from = 1f;
    public float to = 1f;

    UIRect Rect()
    {
        UIRect rect = GetComponent<UIRect>();
        return rect != null ? rect : GetComponentInChildren<UIRect>();
    }

    protected override void Sample(float factor)
    {
        UIRect rect = Rect();
        if (rect != null) rect.alpha = Mathf.Lerp(from, to, factor);
    }

    public static TweenAlpha Begin(GameObject go, float duration, float alpha, float delay = 0f)
    {
        TweenAlpha comp = Begin<TweenAlpha>(go, duration);
        UIRect rect = comp.Rect();
        comp.from = rect != null ? rect.alpha : 1f;
        comp.to = alpha;
        comp.delay = delay;
        return comp;
    }
}

public class TweenColor : UITweener
{
    public Color from = Color.white;
    public Color to = Color.white;

    UIWidget Widget()
    {
        UIWidget widget = GetComponent<UIWidget>();
        return widget != null ? widget : GetComponentInChildren<UIWidget>();
    }

    protected override void Sample(float factor)
    {
        UIWidget widget = Widget();
        if (widget != null) widget.color = Color.Lerp(from, to, factor);
    }

    public static TweenColor Begin(GameObject go, float duration, Color color)
    {
        TweenColor comp = Begin<TweenColor>(go, duration);
        UIWidget widget = comp.Widget();
        comp.from = widget != null ? widget.color : Color.white;
        comp.to = color;
        return comp;
    }
}

public class TweenPosition : UITweener
{
    public Vector3 from;
    public Vector3 to;
    public bool worldSpace;

    protected override void Sample(float factor)
    {
        Vector3 pos = Vector3.Lerp(from, to, factor);
        if (worldSpace) transform.position = pos;
        else transform.localPosition = pos;
    }

    public static TweenPosition Begin(GameObject go, float duration, Vector3 pos, bool worldSpace = false)
    {
        TweenPosition comp = Begin<TweenPosition>(go, duration);
        comp.worldSpace = worldSpace;
        comp.from = worldSpace ? go.transform.position : go.transform.localPosition;
        comp.to = pos;
        return comp;
    }
}

public class TweenScale : UITweener
{
    public Vector3 from = Vector3.one;
    public Vector3 to = Vector3.one;

    protected override void Sample(float factor)
    {
        transform.localScale = Vector3.Lerp(from, to, factor);
    }
}

public class TweenOrthoSize : UITweener
{
    public float from = 1f;
    public float to = 1f;

    protected override void Sample(float factor)
    {
        GetComponent<Camera>().orthographicSize = Mathf.Lerp(from, to, factor);
    }

    public static TweenOrthoSize Begin(GameObject go, float duration, float to)
    {
        TweenOrthoSize comp = Begin<TweenOrthoSize>(go, duration);
        comp.from = go.GetComponent<Camera>().orthographicSize;
        comp.to = to;
        return comp;
    }
}
