// Stand-in for LeanTween (LeanTween): creates tweens and advances them each frame from a hidden MonoBehaviour.
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Starts and cancels tweens. The tweens advance in the Update of a LeanTween component on a
/// hidden GameObject kept across scene loads, made on first use. A tween whose GameObject has been
/// destroyed is dropped without callbacks.
/// </summary>
public class LeanTween : MonoBehaviour
{
    private static readonly List<LTDescr> _tweens = new List<LTDescr>();
    private static LeanTween _driver;
    private static int _nextId;

    /// <summary>
    /// Tweens a float from <paramref name="from"/> to <paramref name="to"/> over <paramref name="time"/>
    /// seconds, calling <paramref name="callOnUpdate"/> with each value.
    /// </summary>
    public static LTDescr value(GameObject gameObject, Action<float> callOnUpdate, float from, float to, float time)
    {
        return Add(gameObject, from, to, time, callOnUpdate);
    }

    /// <summary>
    /// Tweens a float from <paramref name="from"/> to <paramref name="to"/> over <paramref name="time"/>
    /// seconds; see <see cref="LTDescr.setOnUpdate"/>.
    /// </summary>
    public static LTDescr value(GameObject gameObject, float from, float to, float time)
    {
        return Add(gameObject, from, to, time, null);
    }

    /// <summary>
    /// Stops every tween on <paramref name="gameObject"/>, calling their onComplete when <paramref name="callOnComplete"/> is true.
    /// </summary>
    public static void cancel(GameObject gameObject, bool callOnComplete = false)
    {
        var stopped = new List<LTDescr>();
        foreach (var tween in _tweens)
        {
            if (ReferenceEquals(tween.Target, gameObject))
                stopped.Add(tween);
        }

        foreach (var tween in stopped)
            Remove(tween);

        if (callOnComplete)
        {
            foreach (var tween in stopped)
                tween.CallOnComplete();
        }
    }

    /// <summary>
    /// Stops the tween with the given <see cref="LTDescr.id"/>.
    /// </summary>
    public static void cancel(int uniqueId)
    {
        var tween = _tweens.Find(t => t.id == uniqueId);
        if (tween != null)
            Remove(tween);
    }

    private static LTDescr Add(GameObject gameObject, float from, float to, float time, Action<float> onUpdate)
    {
        EnsureDriver();
        var tween = new LTDescr(++_nextId, gameObject, from, to, time, onUpdate);
        _tweens.Add(tween);
        return tween;
    }

    private static void EnsureDriver()
    {
        if (_driver != null)
            return;

        // A destroyed driver (e.g. after the engine was reset) takes its tweens with it.
        _tweens.Clear();
        var host = new GameObject("~LeanTween");
        DontDestroyOnLoad(host);
        _driver = host.AddComponent<LeanTween>();
    }

    private static void Remove(LTDescr tween)
    {
        tween.Removed = true;
        _tweens.Remove(tween);
    }

    private void Update()
    {
        if (_driver != this)
            return;

        int frame = Time.frameCount;
        float scaled = Time.deltaTime;
        float unscaled = Time.unscaledDeltaTime;
        foreach (var tween in _tweens.ToArray())
        {
            if (tween.Removed || tween.CreatedFrame == frame)
                continue;

            if (tween.Target == null)
            {
                Remove(tween);
                continue;
            }

            bool ended;
            try
            {
                ended = tween.Advance(tween.IgnoreTimeScale ? unscaled : scaled);
            }
            catch (Exception exception)
            {
                Debug.LogException(exception);
                Remove(tween);
                continue;
            }

            if (ended && !tween.Removed)
            {
                Remove(tween);
                tween.CallOnComplete();
            }
        }
    }
}
