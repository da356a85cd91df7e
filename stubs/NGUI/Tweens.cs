// Stand-in of NGUI's tweens (UITweener, TweenAlpha, TweenScale) for this project: linear tweens from `from` to `to` on the engine clock.
using System.Collections.Generic;
using UnityEngine;

public abstract class UITweener : MonoBehaviour
{
    public static UITweener current;

    public float duration = 1f;
    public float delay;
    // As in NGUI, tweens run on unscaled time by default (a results screen still fades in at timeScale 0.01).
    public bool ignoreTimeScale = true;
    public List<EventDelegate> onFinished = new List<EventDelegate>();

    float mFactor;
    int mDirection = 1;
    bool mStarted;
    float mDelayLeft;

    // An enabled tween plays; a component enabled in a scene therefore plays forward from its start.
    public void PlayForward() => Play(true);

    public void Play(bool forward)
    {
        if (!enabled) mStarted = false;
        mDirection = forward ? 1 : -1;
        enabled = true;
    }

    // Back to the start of the current direction, stopped; the start value is applied at once.
    public void ResetToBeginning()
    {
        mStarted = false;
        mFactor = mDirection > 0 ? 0f : 1f;
        enabled = false;
        Sample();
    }

    void Update()
    {
        float dt = ignoreTimeScale ? Time.unscaledDeltaTime : Time.deltaTime;
        if (!mStarted) { mStarted = true; mDelayLeft = delay; }
        if (mDelayLeft > 0f)
        {
            mDelayLeft -= dt;
            if (mDelayLeft > 0f) return;
            dt = -mDelayLeft;
            mDelayLeft = 0f;
        }
        mFactor = duration > 0f ? Mathf.Clamp01(mFactor + mDirection * dt / duration) : (mDirection > 0 ? 1f : 0f);
        Sample();
        if (mDirection > 0 ? mFactor < 1f : mFactor > 0f) return;

        mStarted = false;
        enabled = false;
        var previous = current;
        current = this;
        try { EventDelegate.Execute(onFinished); }
        finally { current = previous; }
    }

    void Sample() => OnUpdate(mFactor);

    protected abstract void OnUpdate(float factor);
}

public class TweenAlpha : UITweener
{
    public float from = 0f;
    public float to = 1f;

    float mValue = 1f;

    // Applied to the UIPanel on this object, else its UIWidget, else the widgets below it.
    public float value
    {
        get
        {
            var panel = GetComponent<UIPanel>();
            if (panel != null) return panel.alpha;
            var widget = GetComponent<UIWidget>();
            return widget != null ? widget.alpha : mValue;
        }
        set
        {
            mValue = Mathf.Clamp01(value);
            var panel = GetComponent<UIPanel>();
            var widget = GetComponent<UIWidget>();
            if (panel != null) panel.alpha = mValue;
            else if (widget != null) widget.alpha = mValue;
            else foreach (var w in GetComponentsInChildren<UIWidget>(true)) w.alpha = mValue;
        }
    }

    protected override void OnUpdate(float factor) => value = Mathf.Lerp(from, to, factor);
}

public class TweenScale : UITweener
{
    public Vector3 from = Vector3.one;
    public Vector3 to = Vector3.one;

    public Vector3 value { get => transform.localScale; set => transform.localScale = value; }

    protected override void OnUpdate(float factor) => value = Vector3.Lerp(from, to, factor);
}
