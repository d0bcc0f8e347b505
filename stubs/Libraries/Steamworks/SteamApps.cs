// Stand-in for Steamworks.SteamApps (Steamworks.NET): ownership and install queries, which always refuse.
namespace Steamworks
{
    /// <summary>
    /// App ownership queries. With no Steam client there is no licence, so they answer false.
    /// </summary>
    public static class SteamApps
    {
        /// <summary>
        /// Always false: no app is installed through Steam here.
        /// </summary>
        public static bool BIsAppInstalled(AppId_t appID)
        {
            SteamState.RequireInitialized();
            return false;
        }
    }
}
