using UnityEngine;

/// <summary>
/// Easing curves over a linear step from 0 to 1: EaseIn starts slow, EaseOut ends slow; both
/// give 0 at 0 and 1 at 1.
/// </summary>
public static class Easing
{
    public static float EaseIn(float linearStep, EasingType type)
    {
        switch (type)
        {
            case EasingType.Step:      return Step(linearStep);
            case EasingType.Linear:    return linearStep;
            case EasingType.Sine:      return 1f - Mathf.Cos(linearStep * Mathf.PI * 0.5f);
            case EasingType.Quadratic: return PowerIn(linearStep, 2);
            case EasingType.Cubic:     return PowerIn(linearStep, 3);
            case EasingType.Quartic:   return PowerIn(linearStep, 4);
            case EasingType.Quintic:   return PowerIn(linearStep, 5);
        }
        return linearStep;
    }

    public static float EaseOut(float linearStep, EasingType type)
    {
        switch (type)
        {
            case EasingType.Step:      return Step(linearStep);
            case EasingType.Linear:    return linearStep;
            case EasingType.Sine:      return Mathf.Sin(linearStep * Mathf.PI * 0.5f);
            case EasingType.Quadratic: return PowerOut(linearStep, 2);
            case EasingType.Cubic:     return PowerOut(linearStep, 3);
            case EasingType.Quartic:   return PowerOut(linearStep, 4);
            case EasingType.Quintic:   return PowerOut(linearStep, 5);
        }
        return linearStep;
    }

    // At the target as soon as the step has begun.
    private static float Step(float linearStep)
    {
        return linearStep > 0f ? 1f : 0f;
    }

    // t^n, e.g. cubic at 0.5 gives 0.125.
    private static float PowerIn(float linearStep, int power)
    {
        return Mathf.Pow(linearStep, power);
    }

    // 1 - (1 - t)^n, e.g. cubic at 0.5 gives 0.875.
    private static float PowerOut(float linearStep, int power)
    {
        return 1f - Mathf.Pow(1f - linearStep, power);
    }
}
