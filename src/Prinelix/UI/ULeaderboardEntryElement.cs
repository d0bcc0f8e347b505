/*
 * Unity UI row for one leaderboard entry, writing a username, rank and value into three labels. A
 * value of -1 for rank or value is shown as dashes. Any other value is formatted according to the
 * stored display type, which Format reads when SetValue runs, so SetDisplayType must come first.
 */
namespace Prinelix.UI
{
    using System;
    using UnityEngine;

    /// <summary>
    /// Displays a single user entry on a leaderboard, usually contains information such as a user's name, rank and value.
    /// </summary>
    public class ULeaderboardEntryElement : LeaderboardEntryElement
    {
        #region Inspector Fields

        [SerializeField]
        private TMPLabelViewAdapter _usernameLabel;

        [SerializeField]
        private TMPLabelViewAdapter _rankLabel;

        [SerializeField]
        private TMPLabelViewAdapter _valueLabel;

        #endregion Inspector Fields

        #region Private State

        private ELeaderboardDisplayType _displayType;

        #endregion Private State

        #region Methods

        /// <inheritdoc cref="LeaderboardEntryElement.SetUsername(string)"/>
        public override void SetUsername(string username)
        {
            _usernameLabel.Text = username;
        }

        /// <inheritdoc cref="LeaderboardEntryElement.SetRank(int)"/>
        public override void SetRank(int rank)
        {
            // Rank -1 shows "-". Every other number, including 0, prints as is.
            var rankText = rank == -1 ? "-" : rank.ToString();
            _rankLabel.Text = rankText;
        }

        /// <inheritdoc cref="LeaderboardEntryElement.SetValue(int)"/>
        public override void SetValue(int value)
        {
            // Value -1 shows "---"; any other value goes through Format.
            var valueText = value == -1 ? "---" : Format(value);
            _valueLabel.Text = valueText;
        }

        /// <inheritdoc cref="LeaderboardEntryElement.SetDisplayType(ELeaderboardDisplayType)"/>
        public override void SetDisplayType(ELeaderboardDisplayType displayType)
        {
            _displayType = displayType;
        }

        private string Format(int value)
        {
            switch (_displayType)
            {
                case ELeaderboardDisplayType.Seconds:
                {
                    // The value is read as a number of seconds.
                    var timeSpan = TimeSpan.FromSeconds(value);

                    // Seconds left over are dropped. For example, 90061 seconds is 1 day, 1 hour,
                    // 1 minute and 1 second, and shows as "01d 01h 01m". Day counts above 99 print
                    // with extra digits.
                    return string.Format("{0:00}d {1:00}h {2:00}m", timeSpan.Days, timeSpan.Hours, timeSpan.Minutes);
                }

                case ELeaderboardDisplayType.Numeric:
                // Numeric and any unlisted display type print the plain integer.
                default:
                    return value.ToString();
            }
        }

        #endregion Methods
    }
}
