/*
 * Statistic identifiers grouped into session, general and total regions. Regions do not affect
 * values, which run implicitly from 0 in declaration order, so inserting a member renumbers every
 * member after it.
 */
namespace Prinelix.Obfuscated.Users
{
    public enum EStat
    {
        #region Session

        TIME_PLAYED_SESSION,
        DAYS_SURVIVED_SESSION,

        #endregion

        #region General

        ISLANDS_HOPPED,
        ISLANDS_EXPLORED,
        FISH_FISHED,
        ANIMALS_KILLED,
        ANIMALS_TRAPPED,
        ITEMS_CRAFTED,
        ITEMS_LOOTED,
        SHIPS_SCAVENGED,
        STATUS_EFFECTS,
        ISLANDS_INSERTED,
        ISLANDS_CREATED,

        #endregion

        #region Total

        TIME_PLAYED_TOTAL,
        DAYS_SURVIVED_TOTAL,

        #endregion
    }
}
