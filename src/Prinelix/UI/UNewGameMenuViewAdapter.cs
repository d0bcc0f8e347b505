namespace Prinelix.UI
{
    using UnityEngine;

    /// <summary>
    /// An implementation of <see cref="INewGameMenuViewAdapter"/> for the Unity UI (UGUI).
    /// </summary>
    public class UNewGameMenuViewAdapter : ViewAdapterBase, INewGameMenuViewAdapter
    {
        #region Inspector Fields

        [SerializeField]
        private GameObject _newGameMenuPanel;

        [SerializeField]
        private TMPOptionButtonViewAdapter _modeButton;

        [SerializeField]
        private TMPOptionButtonViewAdapter _worldButton;

        [SerializeField]
        private TMPOptionButtonViewAdapter _difficultyButton;

        [SerializeField]
        private TMPOptionButtonViewAdapter _wildlifeButton;

        [SerializeField]
        private TMPOptionButtonViewAdapter _genderButton;

        [SerializeField]
        private TMPLabelButtonViewAdapter _startButton;

        [SerializeField]
        private TMPLabelButtonViewAdapter _backButton;

        [SerializeField]
        private TMPLabelViewAdapter _tooltipLabel;

        #endregion Inspector Fields

        #region Properties

        /// <inheritdoc cref="INewGameMenuViewAdapter.ModeButton"/>
        public IOptionButtonViewAdapter ModeButton => _modeButton;

        /// <inheritdoc cref="INewGameMenuViewAdapter.WorldButton"/>
        public IOptionButtonViewAdapter WorldButton => _worldButton;

        /// <inheritdoc cref="INewGameMenuViewAdapter.DifficultyButton"/>
        public IOptionButtonViewAdapter DifficultyButton => _difficultyButton;

        /// <inheritdoc cref="INewGameMenuViewAdapter.WildlifeButton"/>
        public IOptionButtonViewAdapter WildlifeButton => _wildlifeButton;

        /// <inheritdoc cref="INewGameMenuViewAdapter.GenderButton"/>
        public IOptionButtonViewAdapter GenderButton => _genderButton;

        /// <inheritdoc cref="INewGameMenuViewAdapter.StartButton"/>
        public ILabelButtonViewAdapter StartButton => _startButton;

        /// <inheritdoc cref="INewGameMenuViewAdapter.BackButton"/>
        public ILabelButtonViewAdapter BackButton => _backButton;

        /// <inheritdoc cref="INewGameMenuViewAdapter.TooltipLabel"/>
        public ILabelViewAdapter TooltipLabel => _tooltipLabel;

        #endregion Properties

        #region Methods

        /// <summary>
        /// Binds this view to the presenter found in the scene. FindObjectOfType returns null when
        /// no NewGameMenuPresenter exists, and the next line would then throw.
        /// </summary>
        private void Awake()
        {
            Visible = _newGameMenuPanel.activeSelf;

            var presenter = FindObjectOfType<NewGameMenuPresenter>();
            presenter.Initialize(this);
        }

        /// <inheritdoc />
        public override void Show()
        {
            _newGameMenuPanel.SetActive(true);

            base.Show();
        }

        /// <inheritdoc />
        public override void Hide()
        {
            _newGameMenuPanel.SetActive(false);

            base.Hide();
        }

        #endregion Methods
    }
}
