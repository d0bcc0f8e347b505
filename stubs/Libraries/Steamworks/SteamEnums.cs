// Stand-in for the Steamworks.NET enums the game uses (values as in the Steamworks SDK).
using System;

namespace Steamworks
{
    /// <summary>Result codes.</summary>
    public enum EResult
    {
        k_EResultOK = 1,
        k_EResultInvalidParam = 8,
    }

    /// <summary>How a leaderboard's scores are shown.</summary>
    public enum ELeaderboardDisplayType
    {
        k_ELeaderboardDisplayTypeNone = 0,
        k_ELeaderboardDisplayTypeNumeric = 1,
        k_ELeaderboardDisplayTypeTimeSeconds = 2,
        k_ELeaderboardDisplayTypeTimeMilliSeconds = 3,
    }

    /// <summary>Which entries a download asks for.</summary>
    public enum ELeaderboardDataRequest
    {
        k_ELeaderboardDataRequestFriends = 2,
    }

    /// <summary>How an uploaded score is kept.</summary>
    public enum ELeaderboardUploadScoreMethod
    {
        k_ELeaderboardUploadScoreMethodKeepBest = 1,
    }

    /// <summary>Which list of a user's workshop items a query reads.</summary>
    public enum EUserUGCList
    {
        k_EUserUGCList_Subscribed = 6,
    }

    /// <summary>Which kind of workshop items a query matches.</summary>
    public enum EUGCMatchingUGCType
    {
        k_EUGCMatchingUGCType_Items = 0,
    }

    /// <summary>The order of a user's workshop items in a query.</summary>
    public enum EUserUGCListSortOrder
    {
        k_EUserUGCListSortOrder_CreationOrderAsc = 1,
    }

    /// <summary>State flags of a workshop item.</summary>
    [Flags]
    public enum EItemState
    {
        k_EItemStateInstalled = 4,
    }
}
