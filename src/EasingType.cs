/// <summary>
/// Seven easing curve kinds, from Step as 0 to Quintic as 6.
/// </summary>
public enum EasingType
{
    Step,
    Linear,
    Sine,
    Quadratic,
    Cubic,
    Quartic,
    Quintic
}
