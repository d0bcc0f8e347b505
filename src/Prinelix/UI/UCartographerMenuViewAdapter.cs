/*
 * Unity UI view for the cartographer menu. It exposes its inspector-assigned panel, prefabs,
 * containers, labels and buttons through ICartographerMenuViewAdapter, so
 * CartographerMenuPresenter can drive them. In Awake it finds that presenter in the scene and
 * passes itself to Initialize, so the presenter must already exist when this component wakes. Show
 * and Hide activate or deactivate the panel before running the base view logic.
 * CreateMapListElement builds list rows in whichever container the caller passes.
 */
namespace Prinelix.UI
{
    using Prinelix.UI.MapEditor;
    using UnityEngine;

    /// <summary>
    /// An implementation of <see cref="ICartographerMenuViewAdapter"/> for the Unity UI (UGUI).
    /// </summary>
    public class UCartographerMenuViewAdapter : ViewAdapterBase, ICartographerMenuViewAdapter
    {
        #region Inspector Fields

        /// <summary>
        /// Root panel switched on by Show and off by Hide.
        /// </summary>
        [SerializeField]
        private GameObject _cartographerPanelGameObject;

        /// <summary>
        /// Canvas group exposed for the presenter; this class never changes it itself.
        /// </summary>
        [SerializeField]
        private UCanvasGroupViewAdapter _canvasGroup;

        [SerializeField]
        private UMapHandle _mapHandle;

        /// <summary>
        /// Prefab exposed through MapSlotPrefab; this class doesn't instantiate it, leaving that to
        /// callers.
        /// </summary>
        [SerializeField]
        private UWorldMapSlot _mapSlotPrefab;

        /// <summary>
        /// Parent object the map slots are expected to be placed under.
        /// </summary>
        [SerializeField]
        private GameObject _mapSlotsContainer;

        /// <summary>
        /// Prefab cloned once per CreateMapListElement call.
        /// </summary>
        [SerializeField]
        private UMapListElement _mapListElementPrefab;

        /// <summary>
        /// FormerlySerializedAs keeps a reference that scenes and prefabs saved under the older
        /// name _regularMapListContainer.
        /// </summary>
        [SerializeField, UnityEngine.Serialization.FormerlySerializedAs("_regularMapListContainer")]
        private GameObject _localMapListContainer;

        /// <summary>
        /// Separate list container, so local and remote map lists can be shown apart.
        /// </summary>
        [SerializeField]
        private GameObject _remoteMapListContainer;

        [SerializeField]
        private TMPInputFieldViewAdapter _searchInputField;

        /// <summary>
        /// Label exposed for the presenter while maps are being fetched; this class does not toggle
        /// it.
        /// </summary>
        [SerializeField]
        private TMPLabelViewAdapter _retrievingLabel;

        [SerializeField]
        private TMPLabelViewAdapter _noMapsLabel;

        /// <summary>
        /// The local and remote buttons are plain buttons, while the action buttons below have
        /// labels whose text can be changed.
        /// </summary>
        [SerializeField]
        private UButtonViewAdapter _localMapsButton;

        [SerializeField]
        private UButtonViewAdapter _remoteMapsButton;

        [SerializeField]
        private ULabelButtonViewAdapter _randomizeButton;

        [SerializeField]
        private ULabelButtonViewAdapter _applyButton;

        [SerializeField]
        private ULabelButtonViewAdapter _createIslandButton;

        [SerializeField]
        private ULabelButtonViewAdapter _cancelButton;

        /// <summary>
        /// Label for the world seed, exposed for the presenter to write into.
        /// </summary>
        [SerializeField]
        private TMPLabelViewAdapter _worldSeedLabel;

        [SerializeField]
        private TMPLabelViewAdapter _infoLabel;

        #endregion Inspector Fields

        #region Properties

        /// <inheritdoc cref="ICartographerMenuViewAdapter.CanvasGroup"/>
        public ICanvasGroupViewAdapter CanvasGroup => _canvasGroup;

        /// <inheritdoc cref="ICartographerMenuViewAdapter.MapHandle"/>
        public IMapHandle MapHandle => _mapHandle;

        /// <inheritdoc cref="ICartographerMenuViewAdapter.MapSlotPrefab"/>
        public UWorldMapSlot MapSlotPrefab => _mapSlotPrefab;

        /// <inheritdoc cref="ICartographerMenuViewAdapter.MapSlotsContainer"/>
        public GameObject MapSlotsContainer => _mapSlotsContainer;

        /// <inheritdoc cref="ICartographerMenuViewAdapter.LocalMapListContainer"/>
        public GameObject LocalMapListContainer => _localMapListContainer;

        /// <inheritdoc cref="ICartographerMenuViewAdapter.RemoteMapListContainer"/>
        public GameObject RemoteMapListContainer => _remoteMapListContainer;

        /// <inheritdoc cref="ICartographerMenuViewAdapter.SearchInputField"/>
        public IInputFieldViewAdapter SearchInputField => _searchInputField;

        /// <inheritdoc cref="ICartographerMenuViewAdapter.RetrievingLabel"/>
        public ILabelViewAdapter RetrievingLabel => _retrievingLabel;

        /// <inheritdoc cref="ICartographerMenuViewAdapter.NoMapsLabel"/>
        public ILabelViewAdapter NoMapsLabel => _noMapsLabel;

        /// <inheritdoc cref="ICartographerMenuViewAdapter.LocalMapsButton"/>
        public IButtonViewAdapter LocalMapsButton => _localMapsButton;

        /// <inheritdoc cref="ICartographerMenuViewAdapter.RemoteMapsButton"/>
        public IButtonViewAdapter RemoteMapsButton => _remoteMapsButton;

        /// <inheritdoc cref="ICartographerMenuViewAdapter.RandomizeButton"/>
        public ILabelButtonViewAdapter RandomizeButton => _randomizeButton;

        /// <inheritdoc cref="ICartographerMenuViewAdapter.ApplyButton"/>
        public ILabelButtonViewAdapter ApplyButton => _applyButton;

        /// <inheritdoc cref="ICartographerMenuViewAdapter.CreateIslandButton"/>
        public ILabelButtonViewAdapter CreateIslandButton => _createIslandButton;

        /// <inheritdoc cref="ICartographerMenuViewAdapter.CancelButton"/>
        public ILabelButtonViewAdapter CancelButton => _cancelButton;

        /// <inheritdoc cref="ICartographerMenuViewAdapter.WorldSeedLabel"/>
        public ILabelViewAdapter WorldSeedLabel => _worldSeedLabel;

        /// <inheritdoc cref="ICartographerMenuViewAdapter.InfoLabel"/>
        public ILabelViewAdapter InfoLabel => _infoLabel;

        #endregion Properties

        #region Methods

        private void Awake()
        {
            // FindObjectOfType returns null when no presenter is in the scene, and the next call
            // would then throw.
            var menu = FindObjectOfType<CartographerMenuPresenter>();

            menu.Initialize(this);
        }

        /// <inheritdoc/>
        public override void Show()
        {
            // The panel is activated before base.Show runs. The activeSelf check only skips a
            // SetActive that would change nothing.
            if (_cartographerPanelGameObject.activeSelf == false)
            {
                _cartographerPanelGameObject.SetActive(true);
            }

            base.Show();
        }

        /// <inheritdoc/>
        public override void Hide()
        {
            // Deactivation runs before base.Hide, mirroring Show. base.Hide is called even when
            // the panel was already inactive.
            if (_cartographerPanelGameObject.activeSelf)
            {
                _cartographerPanelGameObject.SetActive(false);
            }

            base.Hide();
        }

        /// <inheritdoc cref="ICartographerMenuViewAdapter.CreateMapListElement"/>
        public IMapListElement CreateMapListElement(Transform container)
        {
            // Each call creates a new row. Nothing here tracks the rows, so removing old ones
            // falls to whoever owns the container.
            UMapListElement mapListElement = Instantiate(_mapListElementPrefab);
            // Passing false for worldPositionStays keeps the prefab's local position and scale
            // relative to the new parent, instead of preserving its world placement.
            mapListElement.transform.SetParent(container, false);

            return mapListElement;
        }

        #endregion Methods
    }
}
