// Stand-in for Steamworks.SteamFriends (Steamworks.NET): persona names.
namespace Steamworks
{
    /// <summary>
    /// Persona names. Only the local user is known.
    /// </summary>
    public static class SteamFriends
    {
        /// <summary>
        /// The local user's name: this machine's user name.
        /// </summary>
        public static string GetPersonaName()
        {
            SteamState.RequireInitialized();
            return SteamState.UserName;
        }

        /// <summary>
        /// The name of the given user: the local user's name for the local id, "[unknown]" for any other.
        /// </summary>
        public static string GetFriendPersonaName(CSteamID steamIDFriend)
        {
            SteamState.RequireInitialized();
            return steamIDFriend.m_SteamID == SteamState.UserSteamId ? SteamState.UserName : "[unknown]";
        }
    }
}
