/*
 * Unity UI view for the main menu and its pause menu variant. It exposes inspector-assigned
 * buttons, labels, control groups and a background texture through IMainMenuViewAdapter. In Awake
 * it sets Visible from the menu's state in the scene and passes itself to the MainMenuPresenter
 * found in the scene. Show and Hide switch the menu object, its Canvas and the canvas group's
 * interactivity together. SetNavigation links the main menu buttons into one vertical chain for
 * keyboard and controller movement. That chain depends on whether the co-op continue button is
 * active, so it has to be rebuilt whenever that changes.
 */
namespace Prinelix.UI
{
    using UnityEngine;

    /// <summary>
    /// An implementation of <see cref="IMainMenuViewAdapter"/> for the Unity UI (UGUI).
    /// </summary>
    public class UMainMenuViewAdapter : ViewAdapterBase, IMainMenuViewAdapter
    {
        #region Inspector Fields

        [SerializeField]
        private GameObject _mainMenuGameObject;

        /// <summary>
        /// Enabled and disabled alongside the menu object in Show and Hide.
        /// </summary>
        [SerializeField]
        private Canvas _canvas;

        [SerializeField]
        private UCanvasGroupViewAdapter _canvasGroup;

        /// <summary>
        /// Holds the main menu buttons, while the pause group holds the pause buttons. This class
        /// exposes both but never toggles either, leaving the choice to the presenter.
        /// </summary>
        [SerializeField]
        private GameObject _mainMenuControlGroup;

        [SerializeField]
        private GameObject _pauseMenuControlGroup;

        [SerializeField]
        private TMPLabelButtonViewAdapter _newGameButton;

        [SerializeField]
        private TMPLabelButtonViewAdapter _continueGameButton;

        /// <summary>
        /// Co-op continue button. SetNavigation routes through it only while it is active.
        /// </summary>
        [SerializeField]
        private TMPLabelButtonViewAdapter _continueCoopButton;

        [SerializeField]
        private TMPLabelButtonViewAdapter _cartographerButton;

        [SerializeField]
        private TMPLabelButtonViewAdapter _leaderboardsButton;

        [SerializeField]
        private TMPLabelButtonViewAdapter _optionsButton;

        [SerializeField]
        private TMPLabelButtonViewAdapter _quitToDesktopButton;

        [SerializeField]
        private TMPLabelButtonViewAdapter _resumePauseButton;

        [SerializeField]
        private TMPLabelButtonViewAdapter _optionsPauseButton;

        [SerializeField]
        private TMPLabelButtonViewAdapter _quitGamePauseButton;

        [SerializeField]
        private TMPLabelButtonViewAdapter _quitToDesktopPauseButton;

        [SerializeField]
        private TMPLabelViewAdapter _versionNumberLabel;

        [SerializeField]
        private TMPLabelViewAdapter _versionTypeLabel;

        [SerializeField]
        private TMPLabelViewAdapter _userNameLabel;

        /// <summary>
        /// Exposed as UserDetailsDaysLabel.
        /// </summary>
        [SerializeField]
        private TMPLabelViewAdapter _userDetailsDayLabel;

        [SerializeField]
        private TMPLabelViewAdapter _userDetailsHoursLabel;

        /// <summary>
        /// Background texture exposed for the presenter to assign.
        /// </summary>
        [SerializeField]
        private UTextureViewAdapter _backgroundTexture;

        #endregion Inspector Fields

        #region Properties

        /// <inheritdoc cref="IMainMenuViewAdapter.MainMenuGameObject"/>
        public GameObject MainMenuGameObject => _mainMenuGameObject;

        /// <inheritdoc cref="IMainMenuViewAdapter.CanvasGroup"/>
        public ICanvasGroupViewAdapter CanvasGroup => _canvasGroup;

        /// <inheritdoc cref="IMainMenuViewAdapter.MainMenuControlGroup"/>
        public GameObject MainMenuControlGroup => _mainMenuControlGroup;

        /// <inheritdoc cref="IMainMenuViewAdapter.PauseMenuControlGroup"/>
        public GameObject PauseMenuControlGroup => _pauseMenuControlGroup;

        /// <inheritdoc cref="IMainMenuViewAdapter.NewGameButton"/>
        public ILabelButtonViewAdapter NewGameButton => _newGameButton;

        /// <inheritdoc cref="IMainMenuViewAdapter.ContinueButton"/>
        public ILabelButtonViewAdapter ContinueButton => _continueGameButton;

        /// <inheritdoc cref="IMainMenuViewAdapter.ContinueCoopButton"/>
        public ILabelButtonViewAdapter ContinueCoopButton => _continueCoopButton;

        /// <inheritdoc cref="IMainMenuViewAdapter.CartographerButton"/>
        public ILabelButtonViewAdapter CartographerButton => _cartographerButton;

        /// <inheritdoc cref="IMainMenuViewAdapter.LeaderboardsButton"/>
        public ILabelButtonViewAdapter LeaderboardsButton => _leaderboardsButton;

        /// <inheritdoc cref="IMainMenuViewAdapter.OptionsButton"/>
        public ILabelButtonViewAdapter OptionsButton => _optionsButton;

        /// <inheritdoc cref="IMainMenuViewAdapter.QuitToDesktopButton"/>
        public ILabelButtonViewAdapter QuitToDesktopButton => _quitToDesktopButton;

        /// <inheritdoc cref="IMainMenuViewAdapter.ResumePauseButton"/>
        public ILabelButtonViewAdapter ResumePauseButton => _resumePauseButton;

        /// <inheritdoc cref="IMainMenuViewAdapter.OptionsPauseButton"/>
        public ILabelButtonViewAdapter OptionsPauseButton => _optionsPauseButton;

        /// <inheritdoc cref="IMainMenuViewAdapter.QuitGamePauseButton"/>
        public ILabelButtonViewAdapter QuitGamePauseButton => _quitGamePauseButton;

        /// <inheritdoc cref="IMainMenuViewAdapter.QuitToDesktopPauseButton"/>
        public ILabelButtonViewAdapter QuitToDesktopPauseButton => _quitToDesktopPauseButton;

        /// <inheritdoc cref="IMainMenuViewAdapter.VersionNumberLabel"/>
        public ILabelViewAdapter VersionNumberLabel => _versionNumberLabel;

        /// <inheritdoc cref="IMainMenuViewAdapter.VersionTypeLabel"/>
        public ILabelViewAdapter VersionTypeLabel => _versionTypeLabel;

        /// <inheritdoc cref="IMainMenuViewAdapter.UserNameLabel"/>
        public ILabelViewAdapter UserNameLabel => _userNameLabel;

        /// <inheritdoc cref="IMainMenuViewAdapter.UserDetailsDaysLabel"/>
        public ILabelViewAdapter UserDetailsDaysLabel => _userDetailsDayLabel;

        /// <inheritdoc cref="IMainMenuViewAdapter.UserDetailsHoursLabel"/>
        public ILabelViewAdapter UserDetailsHoursLabel => _userDetailsHoursLabel;

        /// <inheritdoc cref="IMainMenuViewAdapter.BackgroundTexture"/>
        public ITextureViewAdapter BackgroundTexture => _backgroundTexture;

        #endregion Properties

        #region Methods

        private void Awake()
        {
            // activeInHierarchy is used instead of activeSelf, so a menu under an inactive parent
            // counts as hidden.
            Visible = _mainMenuGameObject.activeInHierarchy;

            var mainMenu = FindObjectOfType<MainMenuPresenter>();
            // The presenter must already be in the scene; a null result would throw here.
            mainMenu.Initialize(this);
        }

        /// <inheritdoc />
        public override void Show()
        {
            _mainMenuGameObject.SetActive(true);
            _canvas.enabled = true;

            // Interactivity is restored together with visibility, so the buttons respond again
            // after a Hide.
            _canvasGroup.Interactable = true;

            base.Show();
        }

        /// <inheritdoc />
        public override void Hide()
        {
            _mainMenuGameObject.SetActive(false);
            _canvas.enabled = false;

            // The group is made non-interactive as well, so its controls stop taking input while
            // hidden.
            _canvasGroup.Interactable = false;

            base.Hide();
        }

        /// <inheritdoc />
        public void SetNavigation()
        {
            // Continue's Down target is the co-op continue button when it is active, otherwise New
            // Game.
            Transform continueButtonTransform = _continueCoopButton.gameObject.activeSelf ? _continueCoopButton.transform : _newGameButton.transform;
            _continueGameButton.transform.SetNavigation(NavigationDirection.Down, continueButtonTransform);

            // The co-op continue button always gets its links, but they only matter while it is
            // active.
            _continueCoopButton.transform.SetNavigation(NavigationDirection.Up, _continueGameButton.transform);
            _continueCoopButton.transform.SetNavigation(NavigationDirection.Down, _newGameButton.transform);

            // This mirrors the first choice. When co-op continue is inactive, New Game's Up goes
            // straight to Continue.
            Transform newGameButtonTransform = _continueCoopButton.gameObject.activeSelf ? _continueCoopButton.transform : _continueGameButton.transform;
            _newGameButton.transform.SetNavigation(NavigationDirection.Up, newGameButtonTransform);
            // The rest of the chain is fixed: New Game, Cartographer, Leaderboards, Options, Quit
            // to Desktop. Continue gets no Up link and Quit to Desktop no Down link here, and the
            // pause buttons are not touched.
            _newGameButton.transform.SetNavigation(NavigationDirection.Down, _cartographerButton.transform);

            _cartographerButton.transform.SetNavigation(NavigationDirection.Up, _newGameButton.transform);
            _cartographerButton.transform.SetNavigation(NavigationDirection.Down, _leaderboardsButton.transform);

            _leaderboardsButton.transform.SetNavigation(NavigationDirection.Up, _cartographerButton.transform);
            _leaderboardsButton.transform.SetNavigation(NavigationDirection.Down, _optionsButton.transform);

            _optionsButton.transform.SetNavigation(NavigationDirection.Up, _leaderboardsButton.transform);
            _optionsButton.transform.SetNavigation(NavigationDirection.Down, _quitToDesktopButton.transform);

            _quitToDesktopButton.transform.SetNavigation(NavigationDirection.Up, _optionsButton.transform);
        }

        #endregion Methods
    }
}
