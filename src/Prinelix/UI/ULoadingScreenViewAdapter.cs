/*
 * Drives a loading screen whose panel GameObject is switched on by Show and off by Hide, with
 * status and hint labels exposed for the caller to fill. Awake takes Visible from the panel's
 * scene state, and each override sets the panel before the base call raises ShowView or HideView.
 */
namespace Prinelix.UI
{
    using UnityEngine;

    /// <summary>
    /// An implementation of <see cref="ILoadingScreenViewAdapter"/> for the Unity UI (UGUI).
    /// </summary>
    public class ULoadingScreenViewAdapter : ViewAdapterBase, ILoadingScreenViewAdapter
    {
        #region Inspector Fields

        [SerializeField]
        private GameObject _panel;

        [SerializeField]
        private TMPLabelViewAdapter _loadingStatusLabel;

        [SerializeField]
        private TMPLabelViewAdapter _hintLabel;

        #endregion Inspector Fields

        #region Properties

        /// <inheritdoc cref="ILoadingScreenViewAdapter.LoadingStatusLabel"/>
        public ILabelViewAdapter LoadingStatusLabel => _loadingStatusLabel;

        /// <inheritdoc cref="ILoadingScreenViewAdapter.HintLabel"/>
        public ILabelViewAdapter HintLabel => _hintLabel;

        #endregion Properties

        #region Methods

        private void Awake()
        {
            Visible = _panel.activeSelf;
        }

        /// <inheritdoc />
        public override void Show()
        {
            // The panel is activated before base.Show, so ShowView listeners already find it on
            // screen.
            _panel.SetActive(true);

            base.Show();
        }

        /// <inheritdoc />
        public override void Hide()
        {
            _panel.SetActive(false);

            base.Hide();
        }

        #endregion Methods
    }
}
