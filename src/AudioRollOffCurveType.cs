/// <summary>
/// Three roll-off curve shapes: Flat is 0, Linear is 1, Logarithmic is 2.
/// </summary>
public enum AudioRollOffCurveType
{
    Flat,
    Linear,
    Logarithmic
}
