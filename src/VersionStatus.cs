/// <summary>
/// Result of a version comparison as -1, 0 or 1, so the sign of an int comparison can be cast
/// straight to it.
/// </summary>
public enum VersionStatus
{
    Older = -1,
    Equal = 0,
    Newer = 1
}
