/*
 * View for the options menu: it exposes the category buttons and scrollbar, creates category
 * headers under an option panel, and shows a fading tooltip. Awake syncs Visible with the panel
 * and clears the tooltip before passing itself to OptionsMenuPresenter. Created headers are
 * recorded so DestroyOptionCategoryHeaders can remove them all. SetTooltip changes the text by
 * fading the old tooltip out and the new one in, and both tweens ignore time scale so they still
 * run when Time.timeScale is 0.
 */
using System.Collections.Generic;
using Prinelix.Utilities;
using UnityEngine;

namespace Prinelix.UI
{
    public class UOptionsMenuViewAdapter : ViewAdapterBase, IOptionsMenuViewAdapter
    {
        [SerializeField]
        private GameObject _optionsMenuPanel = default;
        [SerializeField]
        private UScrollbarViewAdapter _scrollBar = default;
        [SerializeField]
        private UButtonViewAdapter _generalButton = default;
        [SerializeField]
        private UButtonViewAdapter _graphicsButton = default;
        [SerializeField]
        private UButtonViewAdapter _audioButton = default;
        [SerializeField]
        private UButtonViewAdapter _inputButton = default;
        [SerializeField]
        private UButtonViewAdapter _aboutButton = default;
        [SerializeField]
        private UButtonViewAdapter _backButton = default;
        [SerializeField]
        private UButtonViewAdapter _applyButton = default;
        [SerializeField]
        private TMPOptionCategoryHeader _optionCategoryHeaderPrefab = default;
        [SerializeField]
        private UCanvasGroupViewAdapter _tooltipCanvasGroup = default;
        [SerializeField]
        private TMPLabelViewAdapter _tooltipLabel = default;

        /// <summary>
        /// Pending tooltip text. FadeTooltipIn reads it only when the fade-out finishes, so a later
        /// SetTooltip call replaces it before it is shown.
        /// </summary>
        private string _tooltip;

        private List<IOptionCategoryHeader> _optionCategoryHeaders = new List<IOptionCategoryHeader>();

        public IScrollbarViewAdapter Scrollbar => _scrollBar;

        public IButtonViewAdapter GeneralButton => _generalButton;

        public IButtonViewAdapter GraphicsButton => _graphicsButton;

        public IButtonViewAdapter AudioButton => _audioButton;

        public IButtonViewAdapter InputButton => _inputButton;

        public IButtonViewAdapter AboutButton => _aboutButton;

        public IButtonViewAdapter BackButton => _backButton;

        public IButtonViewAdapter ApplyButton => _applyButton;

        private void Awake()
        {
            Visible = _optionsMenuPanel.activeSelf;

            ClearTooltip();

            OptionsMenuPresenter presenter = FindObjectOfType<OptionsMenuPresenter>();
            presenter.Initialize(this);
        }

        public override void Show()
        {
            ClearTooltip();

            // The tooltip is cleared before the panel becomes active, so text from the previous
            // visit is not shown.
            _optionsMenuPanel.gameObject.SetActive(true);

            base.Show();
        }

        public override void Hide()
        {
            _optionsMenuPanel.gameObject.SetActive(false);

            base.Hide();
        }

        public IOptionCategoryHeader CreateOptionCategoryHeader(IOptionPanel panel)
        {
            TMPOptionCategoryHeader header = Instantiate(_optionCategoryHeaderPrefab);
            header.transform.SetParent(panel.GetCategoriesContainer(), false);
            _optionCategoryHeaders.Add(header);

            return header;
        }

        public void DestroyOptionCategoryHeaders()
        {
            for (int i = 0; i < _optionCategoryHeaders.Count; i++)
            {
                IOptionCategoryHeader header = _optionCategoryHeaders[i];
                header.transform.gameObject.Destroy();
            }

            _optionCategoryHeaders.Clear();
        }

        private void ClearTooltip()
        {
            _tooltipLabel.Text = string.Empty;
            _tooltipCanvasGroup.Alpha = 0.0f;
        }

        public void SetTooltip(string tooltip)
        {
            _tooltip = tooltip;
            // Cancelling first stops a fade still running from an earlier call, including its
            // pending fade-in of older text.
            LeanTween.cancel(gameObject);
            FadeTooltipOut();
        }

        private void FadeTooltipOut()
        {
            float alpha = _tooltipCanvasGroup.Alpha;
            // The duration scales with the current alpha, so the fade runs at the same speed from
            // any level: alpha 1 takes 0.15 s, alpha 0.4 takes 0.06 s, and alpha 0 ends at once.
            var tween = LeanTween.value(gameObject, FadeCallback, alpha, 0.0f, alpha * 0.15f)
                .setIgnoreTimeScale(true);
            // With a null or empty tooltip, only the fade-out runs, and the old text stays in the
            // label at zero alpha.
            if (!string.IsNullOrEmpty(_tooltip))
            {
                tween.setOnComplete(FadeTooltipIn);
            }
        }

        private void FadeTooltipIn()
        {
            _tooltipLabel.Text = _tooltip;

            // The text is swapped while alpha is 0, then faded to full over 0.15 seconds.
            LeanTween.value(gameObject, FadeCallback, 0.0f, 1.0f, 0.15f)
                .setIgnoreTimeScale(true);
        }

        private void FadeCallback(float fade)
        {
            _tooltipCanvasGroup.Alpha = fade;
        }
    }
}
