// Stand-in for NGUI's tweens (UITweener, TweenPosition, TweenScale), which are not on NuGet: they
// really move and scale an object's local position or scale over their duration, frame by frame.
using UnityEngine;

public abstract class UITweener : MonoBehaviour
{
    public enum Method { Linear, EaseIn, EaseOut, EaseInOut }
    public enum Style { Once, Loop, PingPong }

    public Method method = Method.Linear;
    public Style style = Style.Once;
    public float duration = 1f;
    float m_Factor;
    int m_Direction = 1;

    /// <summary>Plays towards the end; a tween that already stands at that end starts over.</summary>
    public void PlayForward() => Play(true);
    public void PlayReverse() => Play(false);
    void Play(bool forward)
    {
        m_Direction = forward ? 1 : -1;
        if (style == Style.Once && m_Factor == (forward ? 1f : 0f)) m_Factor = forward ? 0f : 1f;
        enabled = true;
        Sample(m_Factor);
    }

    void Update()
    {
        float step = duration > 0f ? Time.deltaTime / duration : 1f;
        m_Factor += step * m_Direction;
        if (style == Style.Loop)
        {
            if (m_Factor > 1f) m_Factor -= Mathf.Floor(m_Factor);
            else if (m_Factor < 0f) m_Factor += Mathf.Ceil(-m_Factor);
        }
        else if (style == Style.PingPong)
        {
            if (m_Factor > 1f) { m_Factor = 2f - m_Factor; m_Direction = -1; }
            else if (m_Factor < 0f) { m_Factor = -m_Factor; m_Direction = 1; }
        }
        bool done = style == Style.Once && (m_Factor >= 1f || m_Factor <= 0f);
        m_Factor = Mathf.Clamp01(m_Factor);
        Sample(m_Factor);
        if (done) enabled = false;
    }

    void Sample(float factor)
    {
        float t = factor;
        switch (method)
        {
            case Method.EaseIn: t = 1f - Mathf.Sin(0.5f * Mathf.PI * (1f - t)); break;
            case Method.EaseOut: t = Mathf.Sin(0.5f * Mathf.PI * t); break;
            case Method.EaseInOut: t = t - Mathf.Sin(2f * Mathf.PI * t) / (2f * Mathf.PI); break;
        }
        // NGUI also passes the factor through the tween's animation curve before OnUpdate; this
        // stub has no curve, so only Method shapes the motion.
        OnUpdate(t);
    }

    protected abstract void OnUpdate(float factor);

    protected static T Begin<T>(GameObject go, float duration) where T : UITweener
    {
        T comp = go.GetComponent<T>() ?? go.AddComponent<T>();
        comp.duration = duration;
        comp.style = Style.Once;
        comp.m_Factor = 0f;
        comp.m_Direction = 1;
        comp.enabled = true;
        return comp;
    }
}

/// <summary>A tween of one vector of the object, from its value now to a target.</summary>
public abstract class VectorTweener : UITweener
{
    public Vector3 from, to;
    public abstract Vector3 value { get; set; }
    protected override void OnUpdate(float factor) => value = Vector3.LerpUnclamped(from, to, factor);

    /// <summary>
    /// With a duration of zero or less, NGUI's TweenPosition.Begin and TweenScale.Begin sample the
    /// end at once and disable the tween; here it stays enabled and reaches the target on the next
    /// Update.
    /// </summary>
    protected static T Begin<T>(GameObject go, float duration, Vector3 target) where T : VectorTweener
    {
        T comp = Begin<T>(go, duration);
        comp.from = comp.value;
        comp.to = target;
        return comp;
    }
}

public class TweenPosition : VectorTweener
{
    public override Vector3 value { get => transform.localPosition; set => transform.localPosition = value; }
    public static TweenPosition Begin(GameObject go, float duration, Vector3 pos) => Begin<TweenPosition>(go, duration, pos);
}

public class TweenScale : VectorTweener
{
    public TweenScale() { from = to = Vector3.one; }
    public override Vector3 value { get => transform.localScale; set => transform.localScale = value; }
    public static TweenScale Begin(GameObject go, float duration, Vector3 scale) => Begin<TweenScale>(go, duration, scale);
}
