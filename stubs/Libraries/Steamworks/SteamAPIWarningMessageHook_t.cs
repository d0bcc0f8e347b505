// Stand-in for Steamworks.SteamAPIWarningMessageHook_t (Steamworks.NET): the warning hook delegate.
using System.Text;

namespace Steamworks
{
    /// <summary>Receives a warning message of the given severity.</summary>
    public delegate void SteamAPIWarningMessageHook_t(int nSeverity, StringBuilder pchDebugText);
}
