/*
 * Static list of all players plus the local player. Players add themselves in Awake and call
 * Destroy on teardown. CreatePlayers instantiates the prefab once per player, wires Rewired input,
 * camera and UI, then makes the first player local. The game ends once no player is left standing
 * after a knockout. The list is cleared when a scene with build index 2 or 3 unloads. Save and
 * Load match players to JSON children by list position.
 */
using Prinelix.Events;
using Prinelix.Serialization;
using Prinelix.Serialization.Json;
using Prinelix.UI;
using Prinelix.Utilities;
using Rewired;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace Prinelix
{
    public static class PlayerRegistry
    {
        #region Static Finalizer Class
        /// <summary>
        /// Its finalizer runs Unload when this instance is collected, detaching the scene handler
        /// that the static constructor attached.
        /// </summary>
        private static readonly PlayerRegistryFinalizer _finalizer = new PlayerRegistryFinalizer();

        private sealed class PlayerRegistryFinalizer
        {
            ~PlayerRegistryFinalizer()
            {
                Unload();
            }
        }
        #endregion

        public static IPlayer LocalPlayer
        {
            get => _LocalPlayer;
            // The cast throws for an IPlayer that isn't a Player, while null passes through.
            set => _LocalPlayer = (Player)value;
        }
        private static Player _LocalPlayer;

        public static IList<IPlayer> AllPlayers => _AllPlayers;
        private static List<IPlayer> _AllPlayers = new List<IPlayer>();

        static PlayerRegistry()
        {
            SceneManager.sceneUnloaded += SceneManager_SceneUnloaded;
        }

        private static void Unload()
        {
            SceneManager.sceneUnloaded -= SceneManager_SceneUnloaded;
            Debug.Log("PlayerRegistry::Unload:: Success.");
        }

        static void SceneManager_SceneUnloaded(Scene scene)
        {
            // Reset drops only the references and leaves the player objects themselves alive.
            if(scene.buildIndex == 2 || scene.buildIndex == 3)
                Reset();
        }

        public static void Reset()
        {
            _LocalPlayer = null;
            _AllPlayers.Clear();
        }

        public static void Add(IPlayer player)
        {
            // Duplicates are ignored, so a player that registers twice keeps only one entry.
            if (!_AllPlayers.Contains(player))
            {
                _AllPlayers.Add(player);
            }
        }

        public static void Remove(IPlayer player)
        {
            // Input is switched off only if the player was actually in the list.
            if (_AllPlayers.Remove(player) && player.Input != null)
            {
                player.Input.isPlaying = false;
            }
        }

        public static void Destroy(IPlayer player)
        {
            Remove(player);
            // The camera and UI are each destroyed along with the player, but only if they are
            // still alive.
            if (!player.PlayerCamera.IsNullOrDestroyed())
            {
                player.PlayerCamera.gameObject.Destroy();
            }
            if (!player.PlayerUI.IsNullOrDestroyed())
            {
                player.PlayerUI.gameObject.Destroy();
            }
        }

        public static IPlayer CreatePlayer()
        {
            Player prefab = Resources.Load<Player>("Prefabs/Player/Player");
            
            if (prefab == null)
            {
                Debug.LogError("PlayerRegistry::CreatePlayer:: No Player prefab found!");
                return null;
            }

            Player player = Object.Instantiate(prefab);
            return player;
        }

        public static void CreatePlayers()
        {
            Debug.Log("PlayerRegistry::CreatePlayers:: Creating players.");

            // Must hold at least Game.PlayerCount rects, one for each index i.
            Rect[] cameraRects = Game.GetScreenLayoutForPlayers();

            // Create a new player and camera for each playerID.
            for (int i = 0; i < Game.PlayerCount; i++)
            {
                IPlayer player = CreatePlayer();
                // The Id picks both the Rewired player and the screen rect, so player 0 gets input
                // 0 and cameraRects[0].
                player.Id = i;

                Rewired.Player input = Rewired.ReInput.players.GetPlayer(player.Id);
                input.isPlaying = true;
                player.SetInput(input);

                player.SetCamera(PlayerCamera.Create(player));
                player.PlayerCamera.Camera.rect = cameraRects[i];
                player.PlayerCamera.SetPlayer(player);

                player.SetUI(PlayerUI.Create(player));
                player.PlayerUI.SetPlayer(player);

                // This runs last, once input, camera and UI are in place.
                player.InitializeComponents();
            }

            // Player.Awake registers each instance during Instantiate, so if the list started
            // empty, index 0 is the player with Id 0.
            _LocalPlayer = (Player) _AllPlayers[0];
            _LocalPlayer.PlayerCamera.Camera.tag = "MainCamera";
        }

        public static void PlayerKnockedOut(IPlayer player)
        {
            // Game over needs every player knocked out, and one player still standing returns
            // early. An empty list also reaches GameOver, since Any is then false.
            if(_AllPlayers.Any(p => p.Statistics.KnockedOut == false))
                return;
            GameOver();
        }

        private static void GameOver()
        {
            EventManager.RaiseEvent(new TrackEvent(TrackType.Player_Death, TrackEventType.Play_Instantly));

            List<PlayerDeathEventData> deathEventData = new List<PlayerDeathEventData>();
            // One entry is added for each player, in list order.
            for (int i = 0; i < _AllPlayers.Count; i++)
            {
                var player = _AllPlayers[i];
                PlayerDeathEventData eventData = new PlayerDeathEventData();
                eventData.StatusEffects = player.Statistics.GetNegativeStatusEffects();
                deathEventData.Add(eventData);
            }
            EventManager.RaiseEvent(new GameOverEvent(deathEventData));
        }

        #region Saving & Loading

        public static JObject Save()
        {
            JObject data = new JObject();
            // Each player becomes one child in list order, and Load relies on that same order.
            for (int i = 0; i < _AllPlayers.Count; i++)
            {
                var playerDataObject = SavingUtilities.Save(_AllPlayers[i]);
                data.Add(playerDataObject);
            }
            return data;
        }

        public static void Load(JObject data)
        {
            if (_AllPlayers == null || _AllPlayers.Count == 0)
            {
                Debug.LogError("PlayerRegistry::Load:: No players exist!");
                return;
            }

            if (data != null && !data.IsNull())
            {
                for (int i = 0; i < data.Children.Count; i++)
                {
                    // Child i goes to the i-th registered player, so players must be registered in
                    // the same order as when they were saved.
                    var playerDataObject = _AllPlayers[i];
                    var playerData = data.Children[i];
                    if(!SavingUtilities.Load(playerDataObject, playerData))
                    {

                    }
                }
            }
        }

        #endregion
    }
}
