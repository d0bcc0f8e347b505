using Prinelix.Obfuscated.Users;
using UnityEngine;

namespace Prinelix.UI
{
    /// <summary>
    /// The leaderboards menu. Opening it asks the leaderboard handler for the boards; each board
    /// that arrives gets a button, and the first one is opened at once. Opening a board downloads
    /// its friends' entries, among which the local user's own entry is reported separately.
    /// </summary>
    public class LeaderboardsMenuPresenter : MonoBehaviour, IMenuPanel
    {
        bool IMenuPanel.Active => _view.Visible;

        public event EmptyEventHandler ShowView;
        private void View_ShowView() => ShowView?.Invoke();

        public event EmptyEventHandler HideView;
        private void View_HideView() => HideView?.Invoke();

        [SerializeField]
        private LeaderboardsMenuViewAdapterBase _view = default;

        private Rewired.Player _currentPlayerInput = null;

        /// <summary>
        /// Null until the first board of this showing is opened.
        /// </summary>
        private string _currentLeaderboardName = null;

        private void Awake()
        {
            _view.ShowView += View_ShowView;
            _view.HideView += View_HideView;
            _view.BackButton.Click += BackButton_Click;

            var leaderboardHandler = GLeaderboardHandler.Get();
            leaderboardHandler.LeaderboardDownloaded += LeaderboardHandler_LeaderboardDownloaded;
            leaderboardHandler.LeaderboardEntriesDownloaded += LeaderboardHandler_LeaderboardEntriesDownloaded;
            leaderboardHandler.LeaderboardEntryDownloadedForUser += LeaderboardHandler_LeaderboardEntryDownloadedForUser;
        }

        private void OnDestroy()
        {
            _view.ShowView -= View_ShowView;
            _view.HideView -= View_HideView;

            var leaderboardHandler = GLeaderboardHandler.Get();
            leaderboardHandler.LeaderboardDownloaded -= LeaderboardHandler_LeaderboardDownloaded;
            leaderboardHandler.LeaderboardEntriesDownloaded -= LeaderboardHandler_LeaderboardEntriesDownloaded;
            leaderboardHandler.LeaderboardEntryDownloadedForUser -= LeaderboardHandler_LeaderboardEntryDownloadedForUser;

            ShowView = null;
            HideView = null;
        }

        public void Show(Rewired.Player input)
        {
            _currentPlayerInput = input;
            _currentLeaderboardName = null;
            ControllerFocus.Instance?.Subscribe(this);

            _view.Show();

            // The view starts empty on every showing, so the boards are requested again.
            GLeaderboardHandler.Get().DownloadLeaderboards();

            SubscribeToInputEvents();
        }

        public void Hide()
        {
            UnsubscribeFromInputEvents();
            ControllerFocus.Instance?.Unsubscribe(this);

            _view.Hide();

            _currentLeaderboardName = null;
            _currentPlayerInput = null;
        }

        public void SelectFirstButton()
        {
            foreach (var button in _view.LeaderboardButtons)
            {
                button.Select();
                return;
            }

            _view.BackButton.Select();
        }

        private void SubscribeToInputEvents()
        {
            _currentPlayerInput.AddInputEventDelegate(Rewired_BackButtonPressed, Rewired.UpdateLoopType.Update, Rewired.InputActionEventType.ButtonJustPressed, RewiredAction.UI_Escape);
            _currentPlayerInput.AddInputEventDelegate(Rewired_BackButtonPressed, Rewired.UpdateLoopType.Update, Rewired.InputActionEventType.ButtonJustPressed, RewiredAction.UI_Cancel);
        }

        private void UnsubscribeFromInputEvents()
        {
            _currentPlayerInput?.RemoveInputEventDelegate(Rewired_BackButtonPressed, Rewired.UpdateLoopType.Update, Rewired.InputActionEventType.ButtonJustPressed, RewiredAction.UI_Escape);
            _currentPlayerInput?.RemoveInputEventDelegate(Rewired_BackButtonPressed, Rewired.UpdateLoopType.Update, Rewired.InputActionEventType.ButtonJustPressed, RewiredAction.UI_Cancel);
        }

        /// <summary>
        /// Boards arriving while the menu is hidden are dropped; the next Show requests them again.
        /// </summary>
        private void LeaderboardHandler_LeaderboardDownloaded(LeaderboardData leaderboardData)
        {
            if (!_view.Visible)
            {
                return;
            }

            var button = _view.CreateLeaderboardButton(leaderboardData);
            button.Click += LeaderboardButton_Click;

            if (_currentLeaderboardName == null)
            {
                button.Select();
                OpenLeaderboard(leaderboardData);
            }
        }

        private void LeaderboardButton_Click(object sender)
        {
            var button = (ILeaderboardElement)sender;

            OpenLeaderboard(button.LeaderboardData);
        }

        /// <summary>
        /// The user's own row shows "-" and "---" until the download reports an entry for them.
        /// Only the friends download is started: the handler keeps one pending download, and that
        /// one also reports the user's entry.
        /// </summary>
        private void OpenLeaderboard(LeaderboardData leaderboardData)
        {
            _currentLeaderboardName = leaderboardData.Name;

            _view.SetLeaderboard(leaderboardData);
            _view.SetUserLeaderboardEntry(new LeaderboardEntryData()
            {
                Username = AccountUsers.Get().GetUserName(),
                Rank = -1,
                Value = -1,
            });

            GLeaderboardHandler.Get().DownloadLeaderboardEntries(leaderboardData.Name);
        }

        private void LeaderboardHandler_LeaderboardEntriesDownloaded(System.Collections.Generic.IEnumerable<LeaderboardEntryData> leaderboardEntries)
        {
            if (!_view.Visible)
            {
                return;
            }

            _view.CreateLeaderboardEntries(leaderboardEntries);
        }

        private void LeaderboardHandler_LeaderboardEntryDownloadedForUser(LeaderboardEntryData leaderboardEntryData)
        {
            if (!_view.Visible)
            {
                return;
            }

            _view.SetUserLeaderboardEntry(leaderboardEntryData);
        }

        /// <summary>
        /// Ignored while a dialog box is up, so back input answers the dialog instead.
        /// </summary>
        private void Rewired_BackButtonPressed(Rewired.InputActionEventData data)
        {
            if (DialogueBox.Notifying)
            {
                return;
            }

            Hide();
        }

        private void BackButton_Click(object sender)
        {
            Hide();
        }
    }
}
