namespace Prinelix.UI
{
    using UnityEngine;

    /// <summary>
    /// Represents a single entry in a leaderboard.
    /// </summary>
    public abstract class LeaderboardEntryElement : MonoBehaviour
    {
        #region Methods

        /// <summary>
        /// Sets the <see cref="Component.gameObject"/>'s username label's text.
        /// </summary>
        /// <param name="username"> The user's username. </param>
        public abstract void SetUsername(string username);

        /// <summary>
        /// Sets the <see cref="Component.gameObject"/>'s rank label's text.
        /// </summary>
        /// <param name="rank"> The user's rank in the leaderboard. </param>
        public abstract void SetRank(int rank);

        /// <summary>
        /// Sets the <see cref="Component.gameObject"/>'s value label's text.
        /// </summary>
        /// <param name="value"> The user's leaderboard value. </param>
        public abstract void SetValue(int value);

        /// <summary>
        /// Sets how value should be displayed to the user.
        /// </summary>
        /// <param name="displayType"> The display type. </param>
        public abstract void SetDisplayType(ELeaderboardDisplayType displayType);

        #endregion Methods
    }
}
