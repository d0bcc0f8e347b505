/// <summary>
/// Cloud lighting at one sun angle; AtmosphereClouds blends the two frames around the current angle.
/// </summary>
[System.Serializable]
public class TimeOfDayKeyFrame
{
    /// <summary>
    /// Sun angle in degrees (its local x rotation).
    /// </summary>
    public float angle;

    public float SunScalar;

    public float AmbientScalar;
}
