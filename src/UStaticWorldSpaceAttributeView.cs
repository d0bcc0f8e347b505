/*
 * World-space view that shows an attribute as a radial bar. Show resets the view and starts a MEC
 * coroutine, which sets the fill once, activates the canvas group, and then eases the fill toward
 * the attribute's value every frame until the attribute is destroyed. Hide stops that coroutine
 * and fades the group out over 0.2 seconds before resetting.
 */
using Prinelix.Utilities;
using System.Collections.Generic;
using System.Timers;
using UnityEngine;
using MEC;
using Prinelix.UI;

public class UStaticWorldSpaceAttributeView : WorldSpaceAttributeViewBase
{
    [SerializeField]
    private UCanvasGroupViewAdapter _canvasGroup;
    [SerializeField]
    private UFilledImageViewAdapter _radialBar;

    private CoroutineHandle _showSequence;

    private void Start()
    {
        Reset();
    }

    public override void Show(IHaveAttribute attribute)
    {
        if (attribute.IsNullOrDestroyed()) return;

        Reset();
        _showSequence = Timing.RunCoroutine(Show_Sequence(attribute));
    }

    public override void Hide()
    {
        Timing.KillCoroutines(_showSequence);
        FadeOutAndReset();
    }

    private void FadeOutAndReset()
    {
        LeanTween.value(gameObject, FadeCallback, 1f, 0f, 0.2f).setOnComplete(Reset);
    }

    /// <summary>
    /// Cancels any running fade, restores full alpha and deactivates the group, so the group is
    /// fully opaque the next time it is activated.
    /// </summary>
    private void Reset()
    {
        LeanTween.cancel(gameObject);
        _canvasGroup.Alpha = 1f;
        _canvasGroup.transform.gameObject.SetActive(false);
    }

    private IEnumerator<float> Show_Sequence(IHaveAttribute attribute)
    {
        // Negative values are clamped to 0. The first fill is set immediately, and later ones go
        // through SmoothFill.
        _radialBar.Fill = Mathf.Max(0f, attribute.GetValue());
        _canvasGroup.transform.gameObject.SetActive(true);

        // When the attribute is destroyed, the loop ends and the bar stays active with its last
        // fill until Hide.
        while (!attribute.IsNullOrDestroyed())
        {
            _radialBar.SmoothFill(Mathf.Max(0f, attribute.GetValue()), 15f);
            yield return 0f;
        }
    }

    private void FadeCallback(float value)
    {
        _canvasGroup.Alpha = value;
    }
}
