/*
 * Unity UI view for the leaderboards menu. CreateLeaderboardButton makes one button per
 * leaderboard and records it in a set exposed as LeaderboardButtons. SetLeaderboard stores the
 * display type and shows the retrieving label. CreateLeaderboardEntries then rebuilds the rows and
 * swaps that label for the rows or the empty-list label. SetUserLeaderboardEntry fills the
 * separate row for the current user. Both of these format values with the type from the latest
 * SetLeaderboard. Hide destroys every created button and row.
 */
namespace Prinelix.UI
{
    using System.Collections.Generic;
    using Prinelix.Utilities;
    using UnityEngine;

    /// <summary>
    /// An implementation of <see cref="ILeaderboardsMenuViewAdapter"/> for the Unity UI (UGUI).
    /// </summary>
    public class ULeaderboardsMenuViewAdapter : LeaderboardsMenuViewAdapterBase
    {
        #region Inspector Fields

        [SerializeField]
        private GameObject _panel;

        [SerializeField]
        private ULeaderboardElement _leaderboardButtonPrefab;

        [SerializeField]
        private LeaderboardEntryElement _leaderboardEntryElementPrefab;

        [SerializeField]
        private Transform _leaderboardButtonContainer;

        [SerializeField]
        private Transform _leaderboardEntryElementContainer;

        /// <summary>
        /// Fixed row for the current user's own entry. It is placed in the scene and filled by
        /// SetUserLeaderboardEntry, not created from the prefab.
        /// </summary>
        [SerializeField]
        private LeaderboardEntryElement _userLeaderboardEntryElement;

        [SerializeField]
        private TMPLabelViewAdapter _retrievingLabel;

        [SerializeField]
        private TMPLabelViewAdapter _noLeaderboardEntriesLabel;

        [SerializeField]
        private UButtonViewAdapter _backButton;

        #endregion Inspector Fields

        #region Private State

        /// <summary>
        /// Holds the buttons created since the last Hide, which clears it along with destroying
        /// them.
        /// </summary>
        private readonly HashSet<ILeaderboardElement> _leaderboardButtons = new HashSet<ILeaderboardElement>();

        /// <summary>
        /// Set by SetLeaderboard and applied to every row that PopulateLeaderboardEntryElement
        /// fills afterwards.
        /// </summary>
        private ELeaderboardDisplayType _leaderboardDisplayType;

        #endregion Private State

        #region Properties

        /// <inheritdoc/>
        public override IButtonViewAdapter BackButton => _backButton;

        /// <inheritdoc/>
        public override IEnumerable<ILeaderboardElement> LeaderboardButtons => _leaderboardButtons;

        #endregion Properties

        #region Methods

        private void Awake()
        {
            // Starts Visible in step with the panel's state in the scene, so the first Show or
            // Hide works from the real state.
            Visible = _panel.activeSelf;
        }

        /// <inheritdoc />
        public override void Show()
        {
            if (_panel.activeSelf == false)
            {
                _panel.SetActive(true);
            }

            base.Show();
        }

        /// <inheritdoc />
        public override void Hide()
        {
            if (_panel.activeSelf)
            {
                // Buttons and rows are removed only when the panel was active. Hiding an already
                // hidden panel leaves them in place.
                _leaderboardButtonContainer.DestroyAllChildren();
                _leaderboardEntryElementContainer.DestroyAllChildren();

                _leaderboardButtons.Clear();

                _panel.SetActive(false);
            }

            base.Hide();
        }

        /// <inheritdoc/>
        public override ILeaderboardElement CreateLeaderboardButton(LeaderboardData leaderboardData)
        {
            ULeaderboardElement leaderboardLeaderboardElement = Instantiate(_leaderboardButtonPrefab);
            leaderboardLeaderboardElement.transform.SetParent(_leaderboardButtonContainer, false);
            leaderboardLeaderboardElement.SetLeaderboardData(leaderboardData);

            _leaderboardButtons.Add(leaderboardLeaderboardElement);

            return leaderboardLeaderboardElement;
        }

        private LeaderboardEntryElement CreateLeaderboardEntryElement()
        {
            LeaderboardEntryElement leaderboardEntryElement = Instantiate(_leaderboardEntryElementPrefab);
            leaderboardEntryElement.transform.SetParent(_leaderboardEntryElementContainer, false);

            return leaderboardEntryElement;
        }

        /// <inheritdoc />
        public override void CreateLeaderboardEntries(IEnumerable<LeaderboardEntryData> leaderboardEntries)
        {
            // The old rows are destroyed immediately because Unity's ordinary Destroy waits until
            // the end of the frame. Otherwise the childCount check below would still count them.
            _leaderboardEntryElementContainer.DestroyAllChildrenImmediate();

            var rank = 1;

            foreach (LeaderboardEntryData leaderboardEntryData in leaderboardEntries)
            {
                LeaderboardEntryElement leaderboardEntryElement = CreateLeaderboardEntryElement();
                PopulateLeaderboardEntryElement(leaderboardEntryElement, leaderboardEntryData);

                // The rank comes from the entry's position and overwrites the rank taken from the
                // data. Three entries get 1, 2 and 3, whatever their data says.
                leaderboardEntryElement.SetRank(rank++);
            }

            // An empty sequence leaves no children, so the container is hidden and the no-entries
            // label is shown instead.
            var containsElements = _leaderboardEntryElementContainer.childCount > 0;

            _leaderboardEntryElementContainer.gameObject.SetActive(containsElements);
            _noLeaderboardEntriesLabel.transform.gameObject.SetActive(!containsElements);
            _retrievingLabel.transform.gameObject.SetActive(false);
        }

        /// <inheritdoc />
        public override void SetLeaderboard(LeaderboardData leaderboardData)
        {
            // Rows filled before this call use the previous leaderboard's display type.
            _leaderboardDisplayType = leaderboardData.DisplayType;

            // The old rows and the empty label stay hidden until CreateLeaderboardEntries delivers
            // results.
            _leaderboardEntryElementContainer.gameObject.SetActive(false);
            _noLeaderboardEntriesLabel.transform.gameObject.SetActive(false);
            _retrievingLabel.transform.gameObject.SetActive(true);
        }

        /// <inheritdoc />
        public override void SetUserLeaderboardEntry(LeaderboardEntryData leaderboardEntryData)
        {
            // Unlike the list rows, this row keeps the rank from the data, so -1 shows "-".
            PopulateLeaderboardEntryElement(_userLeaderboardEntryElement, leaderboardEntryData);
        }

        private void PopulateLeaderboardEntryElement(LeaderboardEntryElement leaderboardEntryElement, LeaderboardEntryData leaderboardEntryData)
        {
            // The display type is set first because SetValue formats with it immediately.
            leaderboardEntryElement.SetDisplayType(_leaderboardDisplayType);
            leaderboardEntryElement.SetUsername(leaderboardEntryData.Username);
            leaderboardEntryElement.SetRank(leaderboardEntryData.Rank);
            leaderboardEntryElement.SetValue(leaderboardEntryData.Value);
        }

        #endregion Methods
    }
}
