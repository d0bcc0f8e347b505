/// <summary>
/// Four roll-off distances from VeryNear as 0 to VeryFar as 3; IAudioPlayer's Play3D overloads
/// default to Far.
/// </summary>
public enum AudioRollOffDistance
{
    VeryNear,
    Near,
    Far,
    VeryFar
}
