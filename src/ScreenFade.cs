using System.Collections;
using Holoville.HOTween;
using UnityEngine;


/// <summary>
/// The colour laid over the whole screen for scene transitions; fades run in real time.
/// </summary>
public class ScreenFade
{
    private const float DEFAULT_FADE_TIME = 0.5f;

    private static ScreenFade _instance;
    private Tweener _tweener;

    /// <summary>
    /// Gets the screen fade.
    /// </summary>
    public static ScreenFade Instance
    {
        get { return _instance ?? (_instance = new ScreenFade()); }
    }

    /// <summary>
    /// Gets / sets the colour over the screen; an alpha of 0 leaves the scene clear.
    /// </summary>
    public Color Color { get; set; }

    public void FadeToBlack()
    {
        FadeTo(Color.black, DEFAULT_FADE_TIME);
    }

    public void FadeFromBlack()
    {
        FadeFrom(Color.black, DEFAULT_FADE_TIME);
    }

    /// <summary>
    /// Covers the scene with the colour over the duration.
    /// </summary>
    public void FadeTo(Color color, float duration)
    {
        Fade(UnityUtil.ApplyColorAlpha(color, Color.a), color, duration);
    }

    /// <summary>
    /// Uncovers the scene from the colour over the duration.
    /// </summary>
    public void FadeFrom(Color color, float duration)
    {
        Fade(color, UnityUtil.ApplyColorAlpha(color, 0.0f), duration);
    }

    /// <summary>
    /// Waits until the fade is over.
    /// </summary>
    public IEnumerator WaitForFade()
    {
        return _tweener.WaitForCompletion();
    }

    private void Fade(Color from, Color to, float duration)
    {
        HOTween.Kill(this);
        Color = from;
        _tweener = HOTween.To(this, duration, new TweenParms().Prop("Color", to).Ease(EaseType.Linear)
                                                          .UpdateType(UpdateType.TimeScaleIndependentUpdate));
    }
}
