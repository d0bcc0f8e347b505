// Stand-in for Steamworks.SteamUser (Steamworks.NET): the signed-in user, who is this machine's user.
namespace Steamworks
{
    /// <summary>
    /// The local user.
    /// </summary>
    public static class SteamUser
    {
        /// <summary>
        /// An individual Steam id derived from this machine's user name.
        /// </summary>
        public static CSteamID GetSteamID()
        {
            SteamState.RequireInitialized();
            return new CSteamID(SteamState.UserSteamId);
        }
    }
}
