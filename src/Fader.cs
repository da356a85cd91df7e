using UnityEngine;

/// <summary>
/// The full-screen fader the menu and the mission hold: FadeOut clears it from black over the given
/// seconds, then hides it.
/// </summary>
public class Fader : Singleton<Fader>
{
    public void FadeOut(float seconds)
    {
        TweenAlpha tween = GetComponent<TweenAlpha>();
        if (tween == null)
        {
            tween = gameObject.AddComponent<TweenAlpha>();
        }
        tween.from = 1f;
        tween.to = 0f;
        tween.duration = seconds;
        tween.onFinished.Clear();
        EventDelegate.Add(tween.onFinished, Hide);
        tween.ResetToBeginning();
        tween.PlayForward();
    }

    private void Hide()
    {
        gameObject.SetActive(false);
    }
}
