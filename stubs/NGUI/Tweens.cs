// Stand-in of NGUI's tweens (UITweener, TweenAlpha, TweenScale) for this project: linear tweens from `from` to `to` on unscaled time
// (a results screen still fades in at timeScale 0.01).
using System.Collections.Generic;
using UnityEngine;

public abstract class UITweener : MonoBehaviour
{
    public float duration = 1f;
    public float delay;
    public List<EventDelegate> onFinished = new List<EventDelegate>();

    float progress;
    bool running;
    float delayLeft;

    // An enabled tween plays; a component enabled in a scene therefore plays forward from its start.
    public void PlayForward()
    {
        if (!enabled) running = false;
        enabled = true;
    }

    // Back to the start, stopped; the start value is applied at once.
    public void ResetToBeginning()
    {
        running = false;
        progress = 0f;
        enabled = false;
        Sample();
    }

    void Update()
    {
        float dt = Time.unscaledDeltaTime;
        if (!running) { running = true; delayLeft = delay; }
        if (delayLeft > 0f)
        {
            delayLeft -= dt;
            if (delayLeft > 0f) return;
            dt = -delayLeft;
            delayLeft = 0f;
        }
        progress = duration > 0f ? Mathf.Clamp01(progress + dt / duration) : 1f;
        Sample();
        if (progress < 1f) return;

        running = false;
        enabled = false;
        EventDelegate.Execute(onFinished);
    }

    void Sample() => OnUpdate(progress);

    protected abstract void OnUpdate(float factor);
}

public class TweenAlpha : UITweener
{
    public float from = 0f;
    public float to = 1f;

    // Applied to the UIPanel on this object, else its UIWidget, else the widgets below it.
    protected override void OnUpdate(float factor)
    {
        float value = Mathf.Clamp01(Mathf.Lerp(from, to, factor));
        var panel = GetComponent<UIPanel>();
        var widget = GetComponent<UIWidget>();
        if (panel != null) panel.alpha = value;
        else if (widget != null) widget.alpha = value;
        else foreach (var w in GetComponentsInChildren<UIWidget>(true)) w.alpha = value;
    }
}

public class TweenScale : UITweener
{
    public Vector3 from = Vector3.one;
    public Vector3 to = Vector3.one;

    protected override void OnUpdate(float factor) => transform.localScale = Vector3.Lerp(from, to, factor);
}
