/*
 * Unity-side view for the map editor save menu, exposing its buttons, input fields and preview
 * image through the interface the presenter uses. On Awake it finds a MapEditorSaveMenuPresenter
 * in the scene and hands itself over through Initialize, and Show and Hide toggle the save panel.
 */
using UnityEngine;

namespace Prinelix.UI.MapEditor
{
    [RequireComponent(typeof(MapEditorSaveMenuPresenter))]
    public class UMapEditorSaveMenuViewAdapter : ViewAdapterBase, IMapEditorSaveMenuViewAdapter
    {
        [SerializeField]
        private GameObject _savePanel;

        public Texture2D DefaultPreviewImage;
        public GameObject PreviewImageSlotPrefab;
        public GameObject PreviewImageSlotContainer;

        [SerializeField]
        private ULabelButtonViewAdapter _saveButton;
        [SerializeField]
        private ULabelButtonViewAdapter _backButton;
        [SerializeField]
        private UInputFieldViewAdapter _nameInputField;
        [SerializeField]
        private UInputFieldViewAdapter _descriptionInputField;
        [SerializeField]
        private UImageViewAdapter _previewImage;

        public ILabelButtonViewAdapter SaveButton { get { return _saveButton; } }

        public ILabelButtonViewAdapter BackButton { get { return _backButton; } }

        public IInputFieldViewAdapter NameInputField { get { return _nameInputField; } }

        public IInputFieldViewAdapter DescriptionInputField { get { return _descriptionInputField; } }

        public IImageViewAdapter PreviewImage { get { return _previewImage; } }

        void Awake()
        {
            // Looks the presenter up by type across the scene; with a single presenter this is the
            // one RequireComponent adds to this object.
            var presenter = FindObjectOfType<MapEditorSaveMenuPresenter>();
            presenter.Initialize(this);
        }

        public override void Show()
        {
            // The base Show runs only when the panel actually changes from inactive to active, so
            // repeated calls have no further effect; Hide mirrors this.
            if (!_savePanel.activeSelf)
            {
                _savePanel.SetActive(true);
                base.Show();
            }
        }

        public override void Hide()
        {
            if (_savePanel.activeSelf)
            {
                _savePanel.SetActive(false);
                base.Hide();
            }
        }

    }
}
