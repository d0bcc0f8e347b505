// Stand-in for LeanTweenType (LeanTween): the easing curves a tween can follow.
/// <summary>
/// Easing curves. <see cref="punch"/> treats the tween's end value as an offset from its start: it
/// swings out to start + offset and settles back to the start.
/// </summary>
public enum LeanTweenType
{
    linear,
    easeInOutQuad,
    easeOutCubic,
    easeInOutCubic,
    easeOutBounce,
    punch,
}
