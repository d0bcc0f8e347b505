/*
 * Leaderboard selection button that keeps the LeaderboardData it was created for and shows that
 * leaderboard's localized name as its label.
 */
namespace Prinelix.UI
{
    using Prinelix.Language;

    /// <summary>
    /// An implementation of <see cref="ILeaderboardElement"/> for the Unity UI (UGUI).
    /// </summary>
    public class ULeaderboardElement : TMPLabelButtonViewAdapter, ILeaderboardElement
    {
        #region Private State

        private LeaderboardData _leaderboardData;

        #endregion Private State

        #region Properties

        /// <inheritdoc />
        public LeaderboardData LeaderboardData => _leaderboardData;

        #endregion Properties

        #region Methods

        /// <inheritdoc />
        public void SetLeaderboardData(LeaderboardData leaderboardData)
        {
            // The data is stored before the label is set. A null argument would throw when Name is
            // read on the next line.
            _leaderboardData = leaderboardData;
            Text = LocalizationTerms.GetLeaderboardButtonTerm(_leaderboardData.Name);
        }

        #endregion Methods
    }
}
