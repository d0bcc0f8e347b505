namespace Prinelix.UI
{
    using Prinelix.Events;
    using Prinelix.Language;
    using Sirenix.OdinInspector;
    using UnityEngine;

    /// <summary>
    /// Shows the loading screen while the menu starts or a scene loads. While shown, each
    /// <see cref="LoadingProgressChangedEvent"/> puts its localized term on the status label.
    /// </summary>
    public class LoadingScreenPresenter : SerializedMonoBehaviour
    {
        #region Inspector Fields

        /// <summary>
        /// Set in the scene rather than by the view's Awake, because the main menu shows the
        /// loading screen from its own Awake.
        /// </summary>
        [SerializeField]
        private ILoadingScreenViewAdapter _view;

        #endregion Inspector Fields

        #region Methods

        private void OnDestroy()
        {
            EventManager.RemoveListener<LoadingProgressChangedEvent>(EventManager_LoadingProgressChanged);
        }

        /// <summary>
        /// Listens for progress only while shown; each Show picks one of the 22 loading tips.
        /// </summary>
        public void Show()
        {
            EventManager.AddListener<LoadingProgressChangedEvent>(EventManager_LoadingProgressChanged);

            var languageHandler = Localization.GetLanguageHandler();
            _view.HintLabel.Text = languageHandler.Localize("TEXT_SCREEN_LABEL_LOADING_TIP_" + Random.Range(1, 23));

            _view.Show();
        }

        public void Hide()
        {
            EventManager.RemoveListener<LoadingProgressChangedEvent>(EventManager_LoadingProgressChanged);

            _view.Hide();
        }

        private void EventManager_LoadingProgressChanged(LoadingProgressChangedEvent e)
        {
            _view.LoadingStatusLabel.Text = Localization.GetLanguageHandler().Localize(e.Term);
        }

        #endregion Methods
    }
}
