// Stand-in for LTDescr (LeanTween): one running tween and its settings.
using System;
using UnityEngine;

/// <summary>
/// One tween from a start value to an end value over a time, advanced each frame by <see cref="LeanTween"/>.
/// The setters return the tween so that calls chain.
/// </summary>
public class LTDescr
{
    private static readonly float PunchScale = 1f / MaxOfPunch();

    private readonly int _id;
    private readonly float _from;
    private readonly float _to;
    private readonly float _time;
    private float _delay;
    private float _passed;
    private float _direction = 1f;
    private bool _pingPong;
    private LeanTweenType _ease = LeanTweenType.linear;
    private Action<float> _onUpdate;
    private Action _onComplete;

    internal LTDescr(int id, GameObject target, float from, float to, float time, Action<float> onUpdate)
    {
        _id = id;
        Target = target;
        _from = from;
        _to = to;
        _time = time;
        _onUpdate = onUpdate;
        CreatedFrame = Time.frameCount;
    }

    /// <summary>The unique id of this tween, for <see cref="LeanTween.cancel(int)"/>.</summary>
    public int id => _id;

    internal GameObject Target { get; }

    internal int CreatedFrame { get; }

    internal bool IgnoreTimeScale { get; private set; }

    internal bool Removed { get; set; }

    /// <summary>Calls <paramref name="onUpdate"/> with the current value on each step.</summary>
    public LTDescr setOnUpdate(Action<float> onUpdate)
    {
        _onUpdate = onUpdate;
        return this;
    }

    /// <summary>Calls <paramref name="onComplete"/> once the tween has reached its end.</summary>
    public LTDescr setOnComplete(Action onComplete)
    {
        _onComplete = onComplete;
        return this;
    }

    /// <summary>Sets the easing curve.</summary>
    public LTDescr setEase(LeanTweenType easeType)
    {
        _ease = easeType;
        return this;
    }

    /// <summary>Waits <paramref name="delay"/> seconds before starting.</summary>
    public LTDescr setDelay(float delay)
    {
        _delay = delay;
        return this;
    }

    /// <summary>Goes back and forth between start and end without end; onComplete is never called.</summary>
    public LTDescr setLoopPingPong()
    {
        _pingPong = true;
        return this;
    }

    /// <summary>When true the tween advances in real time, whatever <see cref="Time.timeScale"/> is.</summary>
    public LTDescr setIgnoreTimeScale(bool useUnScaledTime)
    {
        IgnoreTimeScale = useUnScaledTime;
        return this;
    }

    internal void CallOnComplete()
    {
        _onComplete?.Invoke();
    }

    /// <summary>
    /// Advances by <paramref name="deltaTime"/> seconds and calls onUpdate. Returns true when the tween has ended.
    /// </summary>
    internal bool Advance(float deltaTime)
    {
        if (_delay > 0f)
        {
            _delay -= deltaTime;
            if (_delay > 0f)
                return false;

            deltaTime = -_delay;
            _delay = 0f;
        }

        if (_time <= 0f)
        {
            if (!_pingPong)
            {
                _onUpdate?.Invoke(Evaluate(1f));
                return true;
            }

            _onUpdate?.Invoke(Evaluate(_direction > 0f ? 1f : 0f));
            _direction = -_direction;
            return false;
        }

        bool ended = false;
        if (_pingPong)
        {
            // Phase on a there-and-back cycle of length 2 * time: forward in its first half, back in its second.
            float cycle = 2f * _time;
            float phase = _direction > 0f ? _passed : cycle - _passed;
            phase = (phase + deltaTime) % cycle;
            if (phase <= _time)
            {
                _passed = phase;
                _direction = 1f;
            }
            else
            {
                _passed = cycle - phase;
                _direction = -1f;
            }
        }
        else
        {
            _passed += deltaTime;
        }

        if (!_pingPong && _passed >= _time)
        {
            _passed = _time;
            ended = true;
        }

        _onUpdate?.Invoke(Evaluate(_passed / _time));
        return ended;
    }

    private float Evaluate(float ratio)
    {
        if (_ease == LeanTweenType.punch)
            return _from + _to * Punch(ratio);

        return _from + (_to - _from) * Ease(_ease, ratio);
    }

    private static float Ease(LeanTweenType ease, float t)
    {
        switch (ease)
        {
            case LeanTweenType.easeInOutQuad:
                return t < 0.5f ? 2f * t * t : 1f - Mathf.Pow(-2f * t + 2f, 2f) / 2f;
            case LeanTweenType.easeOutCubic:
                return 1f - Mathf.Pow(1f - t, 3f);
            case LeanTweenType.easeInOutCubic:
                return t < 0.5f ? 4f * t * t * t : 1f - Mathf.Pow(-2f * t + 2f, 3f) / 2f;
            case LeanTweenType.easeOutBounce:
                return BounceOut(t);
            default:
                return t;
        }
    }

    private static float BounceOut(float t)
    {
        const float n = 7.5625f;
        const float d = 2.75f;
        if (t < 1f / d)
            return n * t * t;
        if (t < 2f / d)
        {
            t -= 1.5f / d;
            return n * t * t + 0.75f;
        }
        if (t < 2.5f / d)
        {
            t -= 2.25f / d;
            return n * t * t + 0.9375f;
        }
        t -= 2.625f / d;
        return n * t * t + 0.984375f;
    }

    // A damped oscillation that starts and ends at 0 and peaks at 1 early on.
    private static float RawPunch(float t)
    {
        return (float)(Math.Exp(-5.0 * t) * Math.Sin(4.0 * Math.PI * t));
    }

    private static float Punch(float t)
    {
        if (t <= 0f || t >= 1f)
            return 0f;

        return RawPunch(t) * PunchScale;
    }

    private static float MaxOfPunch()
    {
        // The first peak lies where tan(4πt) = 4π/5.
        double t = Math.Atan(4.0 * Math.PI / 5.0) / (4.0 * Math.PI);
        return RawPunch((float)t);
    }
}
