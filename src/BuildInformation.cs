using System;

/// <summary>
/// The version of this build and the oldest version whose saves and maps it still reads.
/// Written as "major.minor.build" with two-digit minor and build (ToPaddedString), e.g. "0.90.00":
/// SaveManager reads those 7 characters back from a save file.
/// </summary>
public static class BuildInformation
{
    public static readonly Version BuildVersion = new Version(0, 90, 0);

    public static readonly Version MinimumVersion = new Version(0, 60, 0);
}
