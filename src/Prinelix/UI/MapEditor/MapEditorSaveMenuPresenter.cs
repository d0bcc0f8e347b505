/*
 * Runs the map editor's save dialog: it fills the name and description fields from CurrentMap,
 * checks the input and writes the map to the local maps folder. A view adapter calls Initialize,
 * which wires the view's show, hide and button events and hides the menu. Show and Hide also
 * switch player 0 between menu and editor input maps. Saving gathers terrain heights and placed
 * editor objects into CurrentMap, updates its metadata and calls Maps.SaveMap, then raises Saved
 * and hides, or shows a localized error and stays open.
 */
using Prinelix.Language;
using Prinelix.Serialization.Json;
using Prinelix.Terrain;
using LE_LevelEditor;
using LE_LevelEditor.Core;
using Rewired;
using Smooth.Slinq;
using Steamworks;
using System;
using System.Linq;
using UnityEngine;

namespace Prinelix.UI.MapEditor
{
    public class MapEditorSaveMenuPresenter : MonoBehaviour
    {
        IMapEditorSaveMenuViewAdapter _view;

        /// <summary>
        /// Must be set before Show or a save, as both read it without a null check.
        /// </summary>
        public Map CurrentMap { get; set; }

        public event EmptyEventHandler ShowView;

        void View_ShowView()
        {
            ShowView?.Invoke();
        }

        public event EmptyEventHandler HideView;

        void View_HideView()
        {
            HideView?.Invoke();
        }

        public event EmptyEventHandler Saved;

        protected virtual void OnSaved()
        {
            Saved?.Invoke();
        }

        /// <summary>
        /// Hide at the end puts the input maps in the editor state from the start.
        /// </summary>
        public void Initialize(IMapEditorSaveMenuViewAdapter view)
        {
            _view = view;
            _view.ShowView += View_ShowView;
            _view.HideView += View_HideView;

            SetControlEvents();
            Hide();

            Initialized = true;
        }

        /// <summary>
        /// Set only after Initialize has wired the view, so OnDestroy skips unsubscribing when no
        /// view was ever given.
        /// </summary>
        bool Initialized;

        void OnDestroy()
        {
            if (!Initialized) return;
            _view.ShowView -= View_ShowView;
            _view.HideView -= View_HideView;

            Saved = null;
            ShowView = null;
            HideView = null;

            ClearControlEvents();
        }

        void SetControlEvents()
        {
            _view.SaveButton.Click += SaveButton_Click;
            _view.BackButton.Click += BackButton_Click;
            _view.NameInputField.ValueChanged += NameInputField_Changed;
        }

        void ClearControlEvents()
        {
            _view.SaveButton.Click -= SaveButton_Click;
            _view.BackButton.Click -= BackButton_Click;
            _view.NameInputField.ValueChanged -= NameInputField_Changed;
        }

        /// <summary>
        /// Disables the editor input maps and enables the menu ones for player 0 so typing in the
        /// dialog does not drive the editor; Hide does the reverse.
        /// </summary>
        public void Show()
        {
            var player = Rewired.ReInput.players.GetPlayer(0);
            RewiredUtilities.SetAndCacheMapsEnabled(player, false, RewiredMapCategory.Map_Editor);
            RewiredUtilities.SetAndCacheMapsEnabled(player, true, RewiredMapCategory.Menu);

            var targetMap = CurrentMap;

            _view.NameInputField.Text = targetMap.EditorData.Name;
            _view.DescriptionInputField.Text = targetMap.EditorData.Description;

            UpdatePreviewImage();

            _view.Show();
        }

        public void Hide()
        {
            var player = Rewired.ReInput.players.GetPlayer(0);
            RewiredUtilities.SetAndCacheMapsEnabled(player, true, RewiredMapCategory.Map_Editor);
            RewiredUtilities.SetAndCacheMapsEnabled(player, false, RewiredMapCategory.Menu);

            _view.Hide();
        }

        void UpdatePreviewImage()
        {
        }

        /// <summary>
        /// Checks run in order and stop at the first failure. They reject an empty name, an empty
        /// description and an Id held by a default map, which cannot be overwritten. An Id already
        /// used by a user map asks for yes/no confirmation and saves only on accept.
        /// </summary>
        private void SaveButton_Click(object sender)
        {
            if (string.IsNullOrEmpty(_view.NameInputField.Text))
            {
                DialogueBox.Show(ReInput.players.GetPlayer(0), "MAP_EDITOR_SAVE_MENU_DB_SORRY_TITLE", "MAP_EDITOR_SAVE_MENU_DB_SAVE_NAME_DESC", DialogueButton.Ok, DialogueIcon.Warning, DialogueType.Base);
                return;
            }
            if (string.IsNullOrEmpty(_view.DescriptionInputField.Text))
            {
                DialogueBox.Show(ReInput.players.GetPlayer(0), "MAP_EDITOR_SAVE_MENU_DB_SORRY_TITLE", "MAP_EDITOR_SAVE_MENU_DB_SAVE_DESCRIPTION_DESC", DialogueButton.Ok, DialogueIcon.Warning, DialogueType.Base);
                return;
            }

            var targetMap = CurrentMap;

            var matchingMaps = Maps.DefaultMapList.Where(map => map.EditorData.Id == targetMap.EditorData.Id);
            var defaultMap = matchingMaps.FirstOrDefault();
            if (defaultMap != null)
            {
                DialogueBox.Show(ReInput.players.GetPlayer(0), "MAP_EDITOR_SAVE_MENU_DB_SAVE_TITLE", "MAP_EDITOR_SAVE_MENU_DB_SAVE_RESERVED_DESC", DialogueButton.Ok, DialogueIcon.Warning, DialogueType.Base);
                return;
            }

            var userMatchingMaps = Maps.UserMapList.Where(map => map.EditorData.Id == targetMap.EditorData.Id);
            var userMap = userMatchingMaps.FirstOrDefault();
            if (userMap != null)
            {
                var dialogueBox = DialogueBox.Show(ReInput.players.GetPlayer(0), "MAP_EDITOR_SAVE_MENU_DB_SAVE_TITLE", "MAP_EDITOR_SAVE_MENU_DB_SAVE_EXISTING_DESC", DialogueButton.YesNo, DialogueIcon.None, DialogueType.Base);
                dialogueBox.Accept += SaveMap;
            }
            else
            {
                SaveMap();
            }
        }

        void BackButton_Click(object sender)
        {
            Hide();
        }

        /// <summary>
        /// Keeps the name upper case as it is typed.
        /// </summary>
        private void NameInputField_Changed(string value)
        {
            _view.NameInputField.Text = value.ToUpper();
        }

        /// <summary>
        /// Reads a 257 by 257 block of heights from the terrain's corner. It also serializes each
        /// LE_Object under the editor's object container, inactive ones included, as its prefab id
        /// plus transform.
        /// </summary>
        void SaveMap()
        {
            CurrentMap.HeightmapData = Singleton<LE_ZoneTileGenerator>.Instance.terrain.terrainData.GetHeights(0, 0, 257, 257);
            var objects = new JObject();
            int index = 0;
            Singleton<LE_LevelEditorMain>.Instance.ObjectDumpContainer.GetComponentsInChildren<LE_Object>(true).Slinq().ForEach((le) =>
            {
                var leo = new JObject();
                leo.AddField("prefab", le.PrefabId);
                var transform = JSerializer.Serialize(le.transform);
                leo.AddField("Transform", transform);
                // Keys get a running index prefix so duplicate object names stay distinct: the
                // third object named Rock becomes "[2]Rock".
                objects.AddField("[" + (index++) + "]" + le.name, leo);
            });

            CurrentMap.ObjectData = objects;

            // The author comes from the Steam persona name, and both texts are trimmed before they
            // are stored.
            CurrentMap.EditorData.Author = SteamFriends.GetPersonaName();
            CurrentMap.EditorData.Name = _view.NameInputField.Text.Trim();
            CurrentMap.EditorData.Description = _view.DescriptionInputField.Text.Trim();
            CurrentMap.EditorData.VersionNumber++;
            CurrentMap.EditorData.DateEdited = DateTime.Now.ToShortDateString();

            // An exception from SaveMap is shown to the user with its message and leaves the menu
            // open, so Saved is raised only after a save that did not throw.
            bool saveSuccessful = true;
            try
            {
                Maps.SaveMap(CurrentMap, global::FilePath.LOCAL_MAPS_FOLDER);
            }
            catch (Exception ex)
            {
                var languageHandler = Localization.GetLanguageHandler();
                DialogueBox.Show(ReInput.players.GetPlayer(0), "MAP_EDITOR_SAVE_MENU_DB_ERROR_TITLE", languageHandler.Localize("MAP_EDITOR_SAVE_MENU_DB_ERROR_SAVING_MAP_DESC", ex.Message), DialogueButton.Ok, DialogueIcon.None, DialogueType.Base);
                saveSuccessful = false;
            }

            if (saveSuccessful)
            {
                OnSaved();
                Hide();
            }
        }
    }
}
