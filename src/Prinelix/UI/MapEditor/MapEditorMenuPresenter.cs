/*
 * Runs the map editor's pause menu. Initialize takes the view, links it to the save submenu
 * presenter, loads the map in MAP_TO_EDIT or generates a random island when that is null, and
 * hooks up the Resume, Save and Quit buttons. From then on, Update toggles the menu on Escape. The
 * toggle is skipped while the save submenu is open, which this class tracks through that
 * presenter's ShowView and HideView events. OnDestroy clears MAP_TO_EDIT and, only if Initialize
 * ran, unsubscribes from the save presenter.
 */
namespace Prinelix.UI.MapEditor
{
    using Prinelix.Terrain;
    using LE_LevelEditor;
    using Rewired;
    using UnityEngine;
    using UnityEngine.SceneManagement;

    /// <summary>
    /// Facilitates pausing the map editor, saving the map and leaving the map editor.
    /// </summary>
    public class MapEditorMenuPresenter : MonoBehaviour
    {
        #region Static State

        /// <summary>
        /// Set by other code before this scene runs. When it is null, InitializeMap builds a new
        /// Map and a random island. OnDestroy resets it to null, so each editor session must set it
        /// again.
        /// </summary>
        public static Map MAP_TO_EDIT;

        #endregion Static State

        #region Inspector Fields

        /// <summary>
        /// Save submenu this menu opens and follows; it is assigned in the inspector and must be
        /// set before Initialize subscribes to it.
        /// </summary>
        [SerializeField]
        private MapEditorSaveMenuPresenter _saveMenuPresenter;

        #endregion Inspector Fields

        #region Constructor

        private void Awake()
        {
            // Time.timeScale is global in Unity and persists across scene loads, so it is reset to
            // normal speed here, whatever the previous scene left.
            Time.timeScale = 1.0f;
        }

        #endregion Constructor

        #region Private State

        private IMapEditorMenuViewAdapter _view;
        private Map _currentMap;

        /// <summary>
        /// Becomes true only at the end of Initialize. Until then Update and OnDestroy return
        /// early, because _view is still null and no events are subscribed.
        /// </summary>
        private bool _initialized;
        /// <summary>
        /// True while the save submenu is shown, so Escape doesn't toggle this menu underneath it.
        /// </summary>
        private bool _childPanelOpen;

        #endregion Private State

        #region Methods

        private void Start()
        {
            // Enables the map editor input category for the first player; Quit disables it again
            // before leaving.
            var player = ReInput.players.GetPlayer(0);
            player.SetAndCacheMapsEnabled(true, RewiredMapCategory.Map_Editor);
        }

        /// <summary>
        /// Initialize the menu and set events for Save Button
        /// </summary>
        public void Initialize(IMapEditorMenuViewAdapter view)
        {
            Game.State = GameState.MapEditor;

            _view = view;
            // Hiding the pause menu also hides the save submenu.
            _view.HideView += _saveMenuPresenter.Hide;
            _saveMenuPresenter.Saved += SaveMenuPresenter_Save;
            _saveMenuPresenter.ShowView += SaveMenuPresenter_ShowView;
            _saveMenuPresenter.HideView += SaveMenuPresenter_HideView;

            Cursor.lockState = CursorLockMode.Confined;
            Cursor.visible = true;

            InitializeMap();
            SetControlEvents();

            _initialized = true;
        }

        private void InitializeMap()
        {
            // A null map means a new, unnamed editing session rather than editing an existing map.
            if (MAP_TO_EDIT == null)
            {
                _currentMap = new Map();
                LE_ZoneTileGenerator.Instance.GenerateRandomIsland();
            }
            else
            {
                _currentMap = MAP_TO_EDIT;
                LE_ZoneTileGenerator.Instance.LoadMap(_currentMap);
                // Terrain tiles are loaded first, then a separate MapLoader places the map's
                // object data.
                var mapLoader = new MapLoader();
                mapLoader.LoadMap(_currentMap.ObjectData);
            }

            _view.MapTitleLabel.Text = _currentMap.EditorData.Name;
        }

        private void OnDestroy()
        {
            MAP_TO_EDIT = null;

            if (_initialized == false)
            {
                return;
            }

            _view.HideView -= _saveMenuPresenter.Hide;

            _saveMenuPresenter.Saved -= SaveMenuPresenter_Save;
            _saveMenuPresenter.ShowView -= SaveMenuPresenter_ShowView;
            _saveMenuPresenter.HideView -= SaveMenuPresenter_HideView;
        }
        #region Control Events

        private void SetControlEvents()
        {
            // Add listeners
            _view.ResumeButton.Click += ResumeButton_Click;
            _view.SaveButton.Click += SaveButton_Click;
            _view.QuitButton.Click += QuitButton_Click;
        }

        /// <summary>
        /// SaveButton_Click gave the save presenter this same _currentMap, so the title is reread
        /// from it to pick up a name entered during saving.
        /// </summary>
        private void SaveMenuPresenter_Save()
        {
            _view.MapTitleLabel.Text = _currentMap.EditorData.Name;
        }

        private void SaveMenuPresenter_ShowView()
        {
            _childPanelOpen = true;
        }

        private void SaveMenuPresenter_HideView()
        {
            _childPanelOpen = false;
        }

        private void Update()
        {
            if (_initialized == false)
            {
                return;
            }
            var player = ReInput.players.GetPlayer(0);
            // GetButtonDown is true only on the frame of the press, so one press toggles once.
            if (player.GetButtonDown(RewiredAction.UI_Escape) && !_childPanelOpen)
            {
                if (_view.Visible)
                {
                    Hide();
                }
                else
                {
                    Show();
                }
            }
        }

        /// <summary>
        /// Show the Pause Menu
        /// </summary>
        public void Show()
        {
            _view.Show();
        }

        /// <summary>
        /// Hide the Pause Menu
        /// </summary>
        public void Hide()
        {
            _view.Hide();
        }

        private void ResumeButton_Click(object sender)
        {
            Hide();
        }

        public void SaveButton_Click(object sender)
        {
            _saveMenuPresenter.CurrentMap = _currentMap;
            _saveMenuPresenter.Show();
        }

        private void QuitButton_Click(object sender)
        {
            // Quitting asks for Yes/No confirmation, and only Accept reaches Quit.
            var dialogue = DialogueBox.Show(ReInput.players.GetPlayer(0), "MAP_EDITOR_MENU_DB_QUIT_TITLE", "MAP_EDITOR_MENU_DB_QUIT_DESC", DialogueButton.YesNo, DialogueIcon.Warning, DialogueType.Base);
            dialogue.Accept += Quit;
        }

        private void Quit()
        {
            var player = ReInput.players.GetPlayer(0);
            player.SetAndCacheMapsEnabled(false, RewiredMapCategory.Map_Editor);

            // Scene build index 1 is loaded only after the 3 second fade completes.
            Fader.Instance.FadeOut(3f, FadeMode.Solid, () => SceneManager.LoadScene(1));
        }
        #endregion Control Events
        #endregion Methods
    }
}
