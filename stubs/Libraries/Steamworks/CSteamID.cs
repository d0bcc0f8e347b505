// Stand-in for Steamworks.CSteamID (Steamworks.NET): a 64-bit Steam account id.
using System;

namespace Steamworks
{
    /// <summary>
    /// A Steam id: universe, account type and instance in the high 32 bits, the account number in the low 32.
    /// </summary>
    public struct CSteamID : IEquatable<CSteamID>
    {
        public ulong m_SteamID;

        public CSteamID(ulong ulSteamID)
        {
            m_SteamID = ulSteamID;
        }

        /// <summary>The account number: the low 32 bits.</summary>
        public AccountID_t GetAccountID()
        {
            return new AccountID_t((uint)(m_SteamID & 0xFFFFFFFFUL));
        }

        public override string ToString()
        {
            return m_SteamID.ToString();
        }

        public bool Equals(CSteamID other)
        {
            return m_SteamID == other.m_SteamID;
        }

        public override bool Equals(object other)
        {
            return other is CSteamID id && Equals(id);
        }

        public override int GetHashCode()
        {
            return m_SteamID.GetHashCode();
        }

        public static bool operator ==(CSteamID x, CSteamID y)
        {
            return x.m_SteamID == y.m_SteamID;
        }

        public static bool operator !=(CSteamID x, CSteamID y)
        {
            return x.m_SteamID != y.m_SteamID;
        }
    }
}
