// Stand-in for Steamworks.CGameID (Steamworks.NET): a 64-bit game id.
namespace Steamworks
{
    /// <summary>
    /// A game id. For a plain app (no mod, no shortcut) it is the app id itself.
    /// </summary>
    public struct CGameID
    {
        public ulong m_GameID;

        public CGameID(AppId_t nAppID)
        {
            m_GameID = nAppID.m_AppId;
        }

        public static explicit operator ulong(CGameID that)
        {
            return that.m_GameID;
        }
    }
}
