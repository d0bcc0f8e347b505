/*
 * Unity-side view for the map editor's main menu, exposing resume, save and quit buttons and the
 * map title label. On Awake it passes itself to the MapEditorMenuPresenter found in the scene, and
 * Show and Hide toggle the editor canvas.
 */
using UnityEngine;

namespace Prinelix.UI.MapEditor
{
    public class UMapEditorViewAdapter : ViewAdapterBase, IMapEditorMenuViewAdapter
    {
        [SerializeField]
        private GameObject _mapEditorCanvas;
        [SerializeField]
        private ULabelButtonViewAdapter _resumeButton;
        [SerializeField]
        private ULabelButtonViewAdapter _saveButton;
        [SerializeField]
        private ULabelButtonViewAdapter _quitButton;

        [SerializeField]
        public ULabelViewAdapter _mapTitleLabel;

        public ILabelButtonViewAdapter ResumeButton { get { return _resumeButton; } }

        public ILabelButtonViewAdapter SaveButton { get { return _saveButton; } }

        public ILabelButtonViewAdapter QuitButton { get { return _quitButton; } }

        public ILabelViewAdapter MapTitleLabel { get { return _mapTitleLabel; } }

        void Awake()
        {
            var presenter = FindObjectOfType<MapEditorMenuPresenter>();
            presenter.Initialize(this);
        }


        public override void Show()
        {
            // Guarding on the canvas's active state makes the base Show and Hide run only on an
            // actual change.
            if (!_mapEditorCanvas.activeSelf)
            {
                _mapEditorCanvas.SetActive(true);
                base.Show();
            }
        }

        public override void Hide()
        {
            if (_mapEditorCanvas.activeSelf)
            {
                _mapEditorCanvas.SetActive(false);
                base.Hide();
            }
        }
    }
}
