/*
 * Unity UI view for the world map tooltip. It exposes its name, author, description, version and
 * status labels to CartographerWorldMapTooltipPresenter, and registers with that presenter in
 * Awake. Show and Hide toggle the tooltip object and run the base logic only when its active state
 * actually changes. SetPosition converts a screen-space point into the parent's local units and
 * moves the tooltip there.
 */
namespace Prinelix.UI
{
    using UnityEngine;
    using UnityEngine.EventSystems;

    /// <summary>
    /// An implementation of <see cref="ICartographerWorldMapTooltipViewAdapter"/> for the Unity UI (UGUI).
    /// </summary>
    public class UCartographerWorldMapTooltipViewAdapter : ViewAdapterBase, ICartographerWorldMapTooltipViewAdapter
    {
        #region Inspector Fields

        /// <summary>
        /// Object shown and hidden by Show and Hide; it can be separate from the object carrying
        /// this script.
        /// </summary>
        [SerializeField]
        private GameObject _tooltipGameObject;

        [SerializeField]
        private UCanvasGroupViewAdapter _canvasGroup;

        [SerializeField]
        private TMPLabelViewAdapter _nameLabel;

        [SerializeField]
        private TMPLabelViewAdapter _authorLabel;

        [SerializeField]
        private TMPLabelViewAdapter _descriptionLabel;

        [SerializeField]
        private TMPLabelViewAdapter _versionNumberLabel;

        [SerializeField]
        private TMPLabelViewAdapter _statusLabel;

        #endregion Inspector Fields

        #region Properties

        /// <inheritdoc cref="ICartographerWorldMapTooltipViewAdapter.GameObject"/>
        public GameObject TooltipGameObject => _tooltipGameObject;

        /// <inheritdoc cref="ICartographerWorldMapTooltipViewAdapter.CanvasGroup"/>
        public ICanvasGroupViewAdapter CanvasGroup => _canvasGroup;

        /// <inheritdoc cref="ICartographerWorldMapTooltipViewAdapter.NameLabel"/>
        public ILabelViewAdapter NameLabel => _nameLabel;

        /// <inheritdoc cref="ICartographerWorldMapTooltipViewAdapter.AuthorLabel"/>
        public ILabelViewAdapter AuthorLabel => _authorLabel;

        /// <inheritdoc cref="ICartographerWorldMapTooltipViewAdapter.DescriptionLabel"/>
        public ILabelViewAdapter DescriptionLabel => _descriptionLabel;

        /// <inheritdoc cref="ICartographerWorldMapTooltipViewAdapter.VersionNumberLabel"/>
        public ILabelViewAdapter VersionNumberLabel => _versionNumberLabel;

        /// <inheritdoc cref="ICartographerWorldMapTooltipViewAdapter.StatusLabel"/>
        public ILabelViewAdapter StatusLabel => _statusLabel;

        #endregion Properties

        #region Methods

        private void Awake()
        {
            // The presenter must already be in the scene; a null result would throw on Initialize.
            var cartographerWorldMapTooltipPresenter = FindObjectOfType<CartographerWorldMapTooltipPresenter>();

            cartographerWorldMapTooltipPresenter.Initialize(this);
        }

        /// <inheritdoc/>
        public override void Show()
        {
            // base.Show runs only on the inactive-to-active transition, so repeated Show calls
            // while the tooltip is visible do nothing.
            if (_tooltipGameObject.activeSelf == false)
            {
                _tooltipGameObject.SetActive(true);

                base.Show();
            }
        }

        /// <inheritdoc/>
        public override void Hide()
        {
            // Likewise, base.Hide runs only when the tooltip actually goes from active to
            // inactive.
            if (_tooltipGameObject.activeSelf)
            {
                _tooltipGameObject.SetActive(false);

                base.Hide();
            }
        }

        /// <inheritdoc cref="ICartographerWorldMapTooltipViewAdapter.SetPosition(Vector2)"/>
        public void SetPosition(Vector2 screenPosition)
        {
            // The parent must be a RectTransform, otherwise this cast throws.
            var parentRectTransform = (RectTransform)transform.parent;
            // Gives the ratio of parent size to screen size on each axis. For example, a parent of
            // 1920 by 1080 on a 3840 by 2160 screen gives (0.5, 0.5).
            var screenToLocal = parentRectTransform.sizeDelta / new Vector2(Screen.width, Screen.height);
            // Continuing that example, screen point (1000, 500) becomes (500, 250). It is then
            // written as anchoredPosition, so it matches the pointer only when the tooltip's
            // anchors sit at the parent's lower-left corner.
            var localPosition = new Vector2(screenPosition.x * screenToLocal.x, screenPosition.y * screenToLocal.y);

            ((RectTransform)transform).anchoredPosition = localPosition;
        }

        #endregion Methods

        #region Explicit interface implementation

        /// <summary>
        /// Meets the interface's lowercase gameObject member with the component's own GameObject,
        /// which may differ from TooltipGameObject.
        /// </summary>
        GameObject ICartographerWorldMapTooltipViewAdapter.gameObject => gameObject;

        #endregion Explicit interface implementation
    }
}
