using System;
using System.Collections.Generic;
using System.Linq;
using Prinelix.Language;
using Prinelix.Terrain;
using Prinelix.UI.MapEditor;
using Prinelix.Utilities;
using Rewired;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;

namespace Prinelix.UI
{
    /// <summary>
    /// The cartographer: the 5 by 5 world of maps beside the lists of local and workshop maps. A
    /// map dragged from a list onto a world slot replaces that slot's map; clicking a slot with a
    /// custom map puts a procedural map back. Apply saves the world, Cancel discards unsaved
    /// changes by loading the world again, Randomize creates and saves a new world from a seed.
    /// </summary>
    public class CartographerMenuPresenter : MonoBehaviour, IMenuPanel
    {
        /// <summary>
        /// Build index of the scene that holds the map editor.
        /// </summary>
        const int MAP_EDITOR_SCENE = 4;

        bool IMenuPanel.Active => _view.Visible;

        public event EmptyEventHandler ShowView;
        private void View_ShowView() => ShowView?.Invoke();

        public event EmptyEventHandler HideView;
        private void View_HideView() => HideView?.Invoke();

        /// <summary>
        /// Raised after a new random world has been created and saved.
        /// </summary>
        public event EmptyEventHandler CreatedNewWorld;

        /// <summary>
        /// Raised after Apply has saved the world, with the number of maps inserted since the
        /// world was last saved, loaded or created.
        /// </summary>
        public event Action<CartographerMenuPresenter, CartographerEventArgs> WorldApplied;

        [SerializeField]
        private CartographerWorldMapTooltipPresenter _tooltipPresenter = default;

        private IViewAdapter _parent = null;
        private ICartographerMenuViewAdapter _view = null;
        private UWorldMapSlot[,] _mapSlots = new UWorldMapSlot[5, 5];
        private List<IMapListElement> _localMapListElements = new List<IMapListElement>();
        private List<IMapListElement> _remoteMapListElements = new List<IMapListElement>();
        private bool _showingRemoteMaps = false;
        private bool _remoteMapsRequested = false;
        private Map _draggedMap = null;
        private int _mapsInserted = 0;
        private bool _isDirty = false;
        private bool _initialized = false;

        /// <summary>
        /// Parent hiding closes this menu too; a null or destroyed parent is skipped.
        /// </summary>
        public void Initialize(IViewAdapter parent)
        {
            _parent = parent;

            if (!_parent.IsNullOrDestroyed())
            {
                _parent.HideView += Hide;
            }
        }

        /// <summary>
        /// Called by the view from its Awake. Creates the 25 world slots, row by row, so slot
        /// [row, column] shows World.MapList[row, column].
        /// </summary>
        public void Initialize(ICartographerMenuViewAdapter view)
        {
            _view = view;
            _view.ShowView += View_ShowView;
            _view.HideView += View_HideView;

            for (int row = 0; row < 5; row++)
            {
                for (int column = 0; column < 5; column++)
                {
                    UWorldMapSlot mapSlot = Instantiate(_view.MapSlotPrefab);
                    mapSlot.transform.SetParent(_view.MapSlotsContainer.transform, false);

                    mapSlot.Click += MapSlot_Click;
                    mapSlot.Enter += MapSlot_Enter;
                    mapSlot.Leave += MapSlot_Leave;
                    mapSlot.Drop += MapSlot_Drop;

                    _mapSlots[row, column] = mapSlot;
                }
            }

            SetControlEvents();
            GUserContentProvider.Get().LoadedUserContent += UserContentProvider_LoadedUserContent;

            _view.MapHandle.Hide();
            _view.Hide();

            _initialized = true;
        }

        private void OnDestroy()
        {
            if (!_parent.IsNullOrDestroyed())
            {
                _parent.HideView -= Hide;
            }

            if (!_initialized)
            {
                return;
            }

            _view.ShowView -= View_ShowView;
            _view.HideView -= View_HideView;
            GUserContentProvider.Get().LoadedUserContent -= UserContentProvider_LoadedUserContent;

            ShowView = null;
            HideView = null;
            CreatedNewWorld = null;
            WorldApplied = null;
        }

        /// <summary>
        /// Reloads the local maps and shows the world as it is in memory.
        /// </summary>
        public void Show()
        {
            ControllerFocus.Instance?.Subscribe(this);

            _view.Show();

            LoadLocalMaps();
            ShowLocalMaps();
            RefreshWorld();

            _view.InfoLabel.Text = "CARTOGRAPHER_MENU_LABEL_DRAG_AND_DROP_DESC";
            _view.CanvasGroup.Interactable = true;

            SelectFirstButton();
        }

        public void Hide()
        {
            ControllerFocus.Instance?.Unsubscribe(this);

            _tooltipPresenter.Hide();
            _view.MapHandle.Hide();
            _draggedMap = null;

            _view.Hide();
        }

        public void SelectFirstButton()
        {
            _view.ApplyButton.Select();
        }

        /// <summary>
        /// Creates a world from a random seed and saves it. Raises CreatedNewWorld when the save
        /// succeeds; otherwise an error dialogue is shown.
        /// </summary>
        public void CreateRandomWorld()
        {
            CreateWorld(string.Empty);
        }

        /// <summary>
        /// Asks, without a seed field, whether to randomize the world. Yes creates a random world
        /// and then runs the callback if the world was saved; No does nothing.
        /// </summary>
        public void ShowRandomizeWorldDialogue_NoInput(Action callback)
        {
            var dialogue = DialogueBox.Show(ReInput.players.GetPlayer(0), "CARTOGRAPHER_MENU_DB_WARNING_TITLE", "CARTOGRAPHER_MENU_DB_WARNING_RANDOMIZE_DESC", DialogueButton.YesNo, DialogueIcon.Warning, DialogueType.Base);
            dialogue.Accept += () =>
            {
                if (CreateWorld(string.Empty))
                {
                    callback();
                }
            };
        }

        /// <summary>
        /// The seed goes through StrandedWorld.SetWorldSeed, so only its first 8 characters count
        /// and an empty or unreadable seed picks a random one.
        /// </summary>
        private bool CreateWorld(string seed)
        {
            StrandedWorld.SetWorldSeed(seed);
            World.CreateWorld();

            var result = World.SaveWorld();
            if (!result.Succeeded)
            {
                ShowErrorDialogue("CARTOGRAPHER_MENU_DB_ERROR_SAVING_WORLD_DESC", result.Message);
                return false;
            }

            _mapsInserted = 0;
            _isDirty = false;

            CreatedNewWorld?.Invoke();

            return true;
        }

        private void SetControlEvents()
        {
            _view.LocalMapsButton.Click += LocalMapsButton_Click;
            _view.RemoteMapsButton.Click += RemoteMapsButton_Click;
            _view.SearchInputField.ValueChanged += SearchInputField_ValueChanged;

            _view.RandomizeButton.Click += RandomizeButton_Click;
            _view.ApplyButton.Click += ApplyButton_Click;
            _view.CreateIslandButton.Click += CreateIslandButton_Click;
            _view.CancelButton.Click += CancelButton_Click;
        }

        #region World

        private void RefreshWorld()
        {
            for (int row = 0; row < 5; row++)
            {
                for (int column = 0; column < 5; column++)
                {
                    var map = World.MapList[row, column];
                    var mapSlot = _mapSlots[row, column];

                    mapSlot.Map = map;
                    mapSlot.PreviewImage.Texture = map != null ? map.EditorData.SmallPreviewImage : null;
                }
            }

            _view.WorldSeedLabel.Text = StrandedWorld.WORLD_SEED.ToString();
        }

        /// <summary>
        /// A map whose id is already in the world is refused. A custom map in the slot is replaced
        /// only after the player agrees.
        /// </summary>
        private void InsertMap(IWorldMapSlot mapSlot, Map map)
        {
            var worldMaps = World.MapList.Cast<Map>().Where(worldMap => worldMap != null);
            if (worldMaps.Any(worldMap => worldMap.EditorData.Id == map.EditorData.Id))
            {
                DialogueBox.Show(ReInput.players.GetPlayer(0), "CARTOGRAPHER_MENU_DB_SORRY_TITLE", "CARTOGRAPHER_MENU_DB_SORRY_MAP_EXISTS_DESC", DialogueButton.Ok, DialogueIcon.Warning, DialogueType.Base);
                return;
            }

            var mapToReplace = mapSlot.Map;
            if (mapToReplace != null && mapToReplace.IsCustomMap())
            {
                var dialogue = DialogueBox.Show(ReInput.players.GetPlayer(0), "CARTOGRAPHER_MENU_DB_REPLACE_TITLE", "CARTOGRAPHER_MENU_DB_REPLACE_MAP_DESC", DialogueButton.YesNo, DialogueIcon.Warning, DialogueType.Base);
                dialogue.Accept += () => ReplaceMap(mapToReplace, map);
                return;
            }

            ReplaceMap(mapToReplace, map);
        }

        private void ReplaceMap(Map mapToReplace, Map map)
        {
            World.ReplaceMap(mapToReplace, map);

            _mapsInserted++;
            _isDirty = true;

            RefreshWorld();
        }

        private void RemoveMap(Map map)
        {
            World.ReplaceMapWithProceduralMap(map);

            _isDirty = true;

            RefreshWorld();
        }

        /// <summary>
        /// Runs the action at once when nothing is unsaved. Otherwise it runs only after the player
        /// agrees to discard the changes, which loads the saved world again.
        /// </summary>
        private void ConfirmDiscardChanges(Action action)
        {
            if (!_isDirty)
            {
                action();
                return;
            }

            var dialogue = DialogueBox.Show(ReInput.players.GetPlayer(0), "CARTOGRAPHER_MENU_DB_WARNING_TITLE", "CARTOGRAPHER_MENU_DB_WARNING_DISCARD_CHANGES_DESC", DialogueButton.YesNo, DialogueIcon.Warning, DialogueType.Base);
            dialogue.Accept += () =>
            {
                var result = World.LoadWorld();
                if (!result.Succeeded)
                {
                    ShowErrorDialogue("CARTOGRAPHER_MENU_DB_ERROR_LOADING_WORLD_DESC", result.Message);
                    return;
                }

                _mapsInserted = 0;
                _isDirty = false;

                action();
            };
        }

        #endregion World

        #region Map Lists

        private void LoadLocalMaps()
        {
            LoadingResult result;
            var maps = Maps.LoadLocalMaps(out result);
            if (!result.Succeeded)
            {
                ShowErrorDialogue("CARTOGRAPHER_MENU_DB_ERROR_LOADING_MAPS_DESC", result.Message);
            }

            CreateMapListElements(_view.LocalMapListContainer, _localMapListElements, maps, true);
        }

        /// <summary>
        /// Replaces the elements of a list. Only local maps can be edited or deleted.
        /// </summary>
        private void CreateMapListElements(GameObject container, List<IMapListElement> elements, IEnumerable<Map> maps, bool local)
        {
            container.transform.DestroyAllChildren();
            elements.Clear();

            foreach (var map in maps)
            {
                var element = _view.CreateMapListElement(container.transform);
                element.Map = map;
                element.NameLabel.Text = map.EditorData.Name;
                element.DescriptionLabel.Text = map.EditorData.Description;
                element.AuthorLabel.Text = map.EditorData.Author;
                element.VersionLabel.Text = map.EditorData.VersionNumber.ToString();
                element.PreviewImage.Texture = map.EditorData.SmallPreviewImage;

                if (local)
                {
                    element.EditClick += MapListElement_EditClick;
                    element.DeleteClick += MapListElement_DeleteClick;
                }
                else
                {
                    element.EditButton.Hide();
                    element.DeleteButton.Hide();
                }

                element.BeginDrag += MapListElement_BeginDrag;
                element.Drag += MapListElement_Drag;
                element.EndDrag += MapListElement_EndDrag;

                elements.Add(element);
            }

            FilterMapList();
        }

        private void ShowLocalMaps()
        {
            _showingRemoteMaps = false;

            _view.LocalMapListContainer.SetActive(true);
            _view.RemoteMapListContainer.SetActive(false);
            _view.RetrievingLabel.transform.gameObject.SetActive(false);

            FilterMapList();
        }

        /// <summary>
        /// Workshop maps are requested once; until they arrive the retrieving label shows.
        /// </summary>
        private void ShowRemoteMaps()
        {
            _showingRemoteMaps = true;

            _view.LocalMapListContainer.SetActive(false);
            _view.RemoteMapListContainer.SetActive(true);

            if (!_remoteMapsRequested)
            {
                _remoteMapsRequested = true;
                _view.RetrievingLabel.transform.gameObject.SetActive(true);
                _view.NoMapsLabel.transform.gameObject.SetActive(false);

                GUserContentProvider.Get().RequestUserContent();
                return;
            }

            FilterMapList();
        }

        /// <summary>
        /// Shows the elements of the shown list whose name contains the search text, ignoring
        /// case; the no-maps label shows when none is left.
        /// </summary>
        private void FilterMapList()
        {
            var search = _view.SearchInputField.Text ?? string.Empty;
            var elements = _showingRemoteMaps ? _remoteMapListElements : _localMapListElements;

            var anyShown = false;
            foreach (var element in elements)
            {
                var shown = element.Map.EditorData.Name.IndexOf(search, StringComparison.OrdinalIgnoreCase) >= 0;
                element.gameObject.SetActive(shown);
                anyShown |= shown;
            }

            if (_showingRemoteMaps && _view.RetrievingLabel.transform.gameObject.activeSelf)
            {
                return;
            }

            _view.NoMapsLabel.transform.gameObject.SetActive(!anyShown);
        }

        private void UserContentProvider_LoadedUserContent(LoadedContentArgs args)
        {
            var paths = args.LoadedContent
                .Where(content => content.Tags != null && content.Tags.Contains(SteamWorkshopTags.MAPS))
                .Select(content => content.Path);

            LoadingResult result;
            var maps = Maps.LoadRemoteMaps(paths, out result);
            if (!result.Succeeded)
            {
                ShowErrorDialogue("CARTOGRAPHER_MENU_DB_ERROR_LOADING_MAPS_DESC", result.Message);
            }

            _view.RetrievingLabel.transform.gameObject.SetActive(false);

            CreateMapListElements(_view.RemoteMapListContainer, _remoteMapListElements, maps, false);
        }

        #endregion Map Lists

        #region Control Events

        private void LocalMapsButton_Click(object sender)
        {
            ShowLocalMaps();
        }

        private void RemoteMapsButton_Click(object sender)
        {
            ShowRemoteMaps();
        }

        private void SearchInputField_ValueChanged(string value)
        {
            FilterMapList();
        }

        /// <summary>
        /// Asks for a seed; Yes creates and saves a world from it, replacing every map.
        /// </summary>
        private void RandomizeButton_Click(object sender)
        {
            var dialogue = DialogueBox.Show(ReInput.players.GetPlayer(0), "CARTOGRAPHER_MENU_DB_WARNING_TITLE", "CARTOGRAPHER_MENU_DB_WARNING_RANDOMIZE_SEED_DESC", DialogueButton.YesNo, DialogueIcon.Warning, DialogueType.Input);
            dialogue.Accept += () =>
            {
                CreateWorld(dialogue.InputField.Text);
                RefreshWorld();
            };
        }

        private void ApplyButton_Click(object sender)
        {
            var result = World.SaveWorld();
            if (!result.Succeeded)
            {
                ShowErrorDialogue("CARTOGRAPHER_MENU_DB_ERROR_SAVING_WORLD_DESC", result.Message);
                return;
            }

            var args = new CartographerEventArgs() { MapsInserted = _mapsInserted };

            _mapsInserted = 0;
            _isDirty = false;

            WorldApplied?.Invoke(this, args);

            Hide();
        }

        private void CreateIslandButton_Click(object sender)
        {
            ConfirmDiscardChanges(() => OpenMapEditor(null));
        }

        private void CancelButton_Click(object sender)
        {
            ConfirmDiscardChanges(Hide);
        }

        private void MapListElement_EditClick(IMapListElement sender, PointerEventData eventData)
        {
            var map = sender.Map;

            ConfirmDiscardChanges(() => OpenMapEditor(map));
        }

        private void MapListElement_DeleteClick(IMapListElement sender, PointerEventData eventData)
        {
            var map = sender.Map;

            var dialogue = DialogueBox.Show(ReInput.players.GetPlayer(0), "CARTOGRAPHER_MENU_DB_WARNING_TITLE", "CARTOGRAPHER_MENU_DB_WARNING_DELETE_MAP_DESC", DialogueButton.YesNo, DialogueIcon.Warning, DialogueType.Base);
            dialogue.Accept += () =>
            {
                Maps.DeleteMap(map);
                LoadLocalMaps();
            };
        }

        private void MapListElement_BeginDrag(IMapListElement sender, PointerEventData eventData)
        {
            _draggedMap = sender.Map;

            _view.MapHandle.HandleSprite.Texture = _draggedMap.EditorData.SmallPreviewImage;
            _view.MapHandle.SetPosition(eventData.position);
            _view.MapHandle.Show();
        }

        private void MapListElement_Drag(IMapListElement sender, PointerEventData eventData)
        {
            _view.MapHandle.SetPosition(eventData.position);
        }

        /// <summary>
        /// The event system delivers the slot's drop before the end of the drag.
        /// </summary>
        private void MapListElement_EndDrag(IMapListElement sender, PointerEventData eventData)
        {
            _view.MapHandle.Hide();
            _draggedMap = null;
        }

        private void MapSlot_Drop(IWorldMapSlot sender, PointerEventData eventData)
        {
            if (_draggedMap == null)
            {
                return;
            }

            InsertMap(sender, _draggedMap);
        }

        /// <summary>
        /// Only custom maps can be removed; a procedural map takes their place.
        /// </summary>
        private void MapSlot_Click(IWorldMapSlot sender, PointerEventData eventData)
        {
            var map = sender.Map;
            if (map == null || !map.IsCustomMap())
            {
                return;
            }

            var dialogue = DialogueBox.Show(ReInput.players.GetPlayer(0), "CARTOGRAPHER_MENU_DB_REMOVE_TITLE", "CARTOGRAPHER_MENU_DB_REMOVE_DESC", DialogueButton.YesNo, DialogueIcon.Warning, DialogueType.Base);
            dialogue.Accept += () => RemoveMap(map);
        }

        private void MapSlot_Enter(IWorldMapSlot sender, PointerEventData eventData)
        {
            var map = sender.Map;
            if (map == null)
            {
                return;
            }

            _view.InfoLabel.Text = map.IsCustomMap() ? "CARTOGRAPHER_MENU_LABEL_SELECT_AND_PRESS_TO_REMOVE_DESC" : "CARTOGRAPHER_MENU_LABEL_DRAG_AND_DROP_DESC";
            _tooltipPresenter.Show(map, eventData.position);
        }

        private void MapSlot_Leave(IWorldMapSlot sender, PointerEventData eventData)
        {
            _view.InfoLabel.Text = "CARTOGRAPHER_MENU_LABEL_DRAG_AND_DROP_DESC";
            _tooltipPresenter.Hide();
        }

        #endregion Control Events

        /// <summary>
        /// The map editor scene loads after the fade; a null map makes it generate a new island.
        /// </summary>
        private void OpenMapEditor(Map map)
        {
            MapEditorMenuPresenter.MAP_TO_EDIT = map;

            _view.CanvasGroup.Interactable = false;
            Fader.Instance.FadeOut(3f, FadeMode.Solid, () => SceneManager.LoadScene(MAP_EDITOR_SCENE));
        }

        private void ShowErrorDialogue(string descriptionTerm, string message)
        {
            var description = Localization.GetLanguageHandler().Localize(descriptionTerm, message);
            DialogueBox.Show(ReInput.players.GetPlayer(0), "CARTOGRAPHER_MENU_DB_ERROR_TITLE", description, DialogueButton.Ok, DialogueIcon.Warning, DialogueType.Base);
        }
    }
}
