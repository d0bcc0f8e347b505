/// <summary>
/// Two spatial blend choices: SpatialBlend2D is 0 and SpatialBlend3D is 1.
/// </summary>
public enum AudioSpatialBlend
{
    SpatialBlend2D,
    SpatialBlend3D
}
