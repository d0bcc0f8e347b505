// Stand-in for Steamworks.SteamClient (Steamworks.NET): holds the warning hook.
namespace Steamworks
{
    /// <summary>
    /// Client-wide settings of the stand-in.
    /// </summary>
    public static class SteamClient
    {
        internal static SteamAPIWarningMessageHook_t WarningMessageHook;

        /// <summary>
        /// Keeps the hook that would receive Steam's warnings. The stand-in raises none.
        /// </summary>
        public static void SetWarningMessageHook(SteamAPIWarningMessageHook_t pFunction)
        {
            SteamState.RequireInitialized();
            WarningMessageHook = pFunction;
        }
    }
}
