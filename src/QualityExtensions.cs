/// <summary>
/// Comparisons of quality levels by their order in the enum.
/// </summary>
public static class QualityExtensions
{
    /// <summary>
    /// True when the preset comes after the other one, e.g. ULTRA is higher than HIGH; CUSTOM
    /// is the last member and so higher than all.
    /// </summary>
    public static bool HigherThan(this Quality_Preset preset, Quality_Preset other)
    {
        return (int)preset > (int)other;
    }
}
