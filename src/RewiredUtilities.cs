/*
 * Static helpers around Rewired players: a per-player cache of which map categories should be
 * enabled, plus queries for devices, bound actions and canvas ownership. The static constructor
 * builds the cache, seeding every category off except the default one. SetAndCacheMapsEnabled
 * writes the cache and applies it, DisableMaps turns maps off without touching it, and
 * RestoreMapsEnabled or RefreshMapsEnabled later reapply the cached states. The cache is indexed
 * by Rewired player id, so ids must lie below the player count read at startup.
 */
using Prinelix;
using Prinelix.UI;
using Rewired;
using Rewired.UI.ControlMapper;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Prinelix.Utilities;
using Player = Rewired.Player;

public static class RewiredUtilities
{
    #region Fields

    /// <summary>
    /// Held only so that its finalizer runs Unload, which clears _initialized; nothing else reads
    /// it.
    /// </summary>
    private static RewiredUtilitiesFinalizer _finalizer = new RewiredUtilitiesFinalizer();
    /// <summary>
    /// One entry per Rewired player, indexed by player id and filled by CacheDefaultMapStates;
    /// every method indexing it throws for an id outside that count.
    /// </summary>
    private static PlayerInputData[] _playerInputData;

    /// <summary>
    /// Maps each canvas to a Rewired player id; each canvas belongs to at most one player.
    /// </summary>
    private static readonly Dictionary<Canvas, int> _playerCanvases = new Dictionary<Canvas, int>();
    private static bool _initialized;
    #endregion

    #region Constructors

    /// <summary>
    /// The _initialized check skips rebuilding the cache if the flag is already set when the type
    /// initializes.
    /// </summary>
    static RewiredUtilities()
    {
        // check if initalization var is already set
        if (_initialized)
            return;

        CacheDefaultMapStates();
        _initialized = true;
    }
    #endregion

    #region Properties

    public static IList<Player> Players { get { return ReInput.players.Players; } }

    /// <summary>
    /// A lazy query, re-evaluated on each enumeration. A player counts as connected with a keyboard
    /// or at least one joystick; a mouse alone does not count.
    /// </summary>
    public static IEnumerable<Player> ConnectedPlayers
    {
        get
        {
            // iterate each player
            return ReInput.players.Players.Where(p =>
            {
                // check if they have at least 1 device
                return p.controllers.hasKeyboard || p.controllers.joystickCount > 0;
            });
        }
    }
    #endregion

    #region Methods

    /// <summary>
    /// Every player except the given one, compared by id; also lazy.
    /// </summary>
    public static IEnumerable<Player> GetOtherPlayers(this Player player)
    {
        return ReInput.players.Players.Where(p => p.id != player.id);
    }

    private static void Unload()
    {
        _initialized = false;
    }

    private static void CacheDefaultMapStates()
    {
        // Sized from AllPlayers.Count at type initialization, so later indexing by player id
        // assumes ids run from 0 up to below that count.
        _playerInputData = new PlayerInputData[ReInput.players.AllPlayers.Count];

        // iterate each player
        for (int playerId = 0; playerId < _playerInputData.Length; playerId++)
        {
            // init object
            _playerInputData[playerId] = new PlayerInputData();

            // iterate categories
            foreach (InputMapCategory category in ReInput.mapping.MapCategories)
            {
                // only the first category is enabled by default
                bool state = category.id == RewiredMapCategory.Default;

                // add to dictionary
                _playerInputData[playerId].MapCategoryStates.Add(category.id, state);
            }
        }
    }

    /// <summary>
    /// True on the frame any player in AllPlayers first presses a button; buttons that are only
    /// being held do not count.
    /// </summary>
    public static bool AnyKey()
    {
        return ReInput.players.AllPlayers.Any(player => player.GetAnyButtonDown());
    }

    public static bool HasJoystick(this Player input)
    {
        return input.controllers.Joysticks.Count > 0;
    }

    /// <summary>
    /// Unlike the per-player overload above, this counts every connected joystick, whether or not
    /// it is assigned to a player.
    /// </summary>
    public static bool HasJoysticks()
    {
        return ReInput.controllers.GetControllerCount(ControllerType.Joystick) > 0;
    }

    /// <summary>
    /// Applies the single-player form to each player in turn; an empty sequence does nothing.
    /// </summary>
    public static void SetAndCacheMapsEnabled(this IEnumerable<Player> inputs, bool state, int mapCategoryId)
    {
        foreach (Player input in inputs)
        {
            input.SetAndCacheMapsEnabled(state, mapCategoryId);
        }
    }

    public static void SetAndCacheMapsEnabled(this IEnumerable<Player> inputs, bool state)
    {
        foreach (Player input in inputs)
        {
            input.SetAndCacheMapsEnabled(state);
        }
    }

    /// <summary>
    /// With no category, the default (gameplay) maps: the ones a busy player or a loading level
    /// turns off.
    /// </summary>
    public static void SetAndCacheMapsEnabled(this Player input, bool state)
    {
        input.SetAndCacheMapsEnabled(state, RewiredMapCategory.Default);
    }

    /// <summary>
    /// The cache is written before the maps change, and the indexer adds a category id the cache
    /// did not hold yet, so IsMapEnabled can read it afterwards.
    /// </summary>
    public static void SetAndCacheMapsEnabled(this Player input, bool state, int mapCategoryId)
    {
        // set device default state
        _playerInputData[input.id].MapCategoryStates[mapCategoryId] = state;

        // use to restore later
        input.controllers.maps.SetMapsEnabled(state, mapCategoryId);
    }

    /// <summary>
    /// Sets Disabled so RefreshMapsEnabled will not turn anything back on during a settings load,
    /// then switches off every map. The cached category states stay as they were, so
    /// RestoreMapsEnabled can bring them back.
    /// </summary>
    public static void DisableMaps(this Player input)
    {
        _playerInputData[input.id].Disabled = true;

        // disable each
        foreach (ControllerMap controllerMap in input.controllers.maps.GetAllMaps())
        {
            input.controllers.maps.SetMapsEnabled(false, controllerMap.controllerType, controllerMap.categoryId);
        }
    }

    public static void DisableMaps(this IEnumerable<Player> inputs)
    {
        foreach (Player input in inputs)
        {
            input.DisableMaps();
        }
    }

    /// <summary>
    /// Clears Disabled, then sets each map of this controller type to its cached category state;
    /// IsMapEnabled throws for a category id missing from the cache.
    /// </summary>
    public static void RestoreMapsEnabled(this Player input, ControllerType controllerType)
    {
        _playerInputData[input.id].Disabled = false;

        // restore each map from cache
        foreach (ControllerMap controllerMap in input.controllers.maps.GetAllMaps(controllerType))
        {
            bool state = IsMapEnabled(input.id, controllerMap.categoryId);
            input.controllers.maps.SetMapsEnabled(state, controllerMap.controllerType, controllerMap.categoryId);
        }
    }

    /// <summary>
    /// Mouse and keyboard are restored only when the player owns them, while joystick maps are
    /// always passed through; every branch clears Disabled.
    /// </summary>
    public static void RestoreMapsEnabled(this Player input)
    {
        if (input.controllers.hasMouse)
            input.RestoreMapsEnabled(ControllerType.Mouse);

        if (input.controllers.hasKeyboard)
            input.RestoreMapsEnabled(ControllerType.Keyboard);

        input.RestoreMapsEnabled(ControllerType.Joystick);
    }

    public static void RestoreMapsEnabled(this IEnumerable<Player> inputs)
    {
        foreach (Player input in inputs)
        {
            input.RestoreMapsEnabled();
        }
    }

    /// <summary>
    /// Works like RestoreMapsEnabled for one controller type, but does nothing while Disabled is
    /// set, so the player's maps stay off and Disabled stays true.
    /// </summary>
    public static void RefreshMapsEnabled(this Player input, ControllerType controllerType)
    {
        // we don't want to restore input state because this is used when settings are loaded
        if (_playerInputData[input.id].Disabled)
            return;

        input.RestoreMapsEnabled(controllerType);
    }

    /// <summary>
    /// Throws KeyNotFoundException for a category the cache never saw, and IndexOutOfRangeException
    /// for a player id outside the cached array.
    /// </summary>
    public static bool IsMapEnabled(int playerId, int mapCategoryId)
    {
        // get the default state for this device and map
        bool state = _playerInputData[playerId].MapCategoryStates[mapCategoryId];

        // return
        return state;
    }

    /// <summary>
    /// An extension on a player id. It is true when any of that player's controllers has an element
    /// bound to actionId in an enabled map, since disabled maps are skipped. actionId reaches the
    /// lambda as its second parameter through Any_NonAlloc.
    /// </summary>
    public static bool IsActionEnabled(this int playerId, int actionId)
    {
        Player player = ReInput.players.GetPlayer(playerId);
        return player.controllers.Controllers.Any_NonAlloc((controller, id) =>
        {
            return player.controllers.maps.GetFirstElementMapWithAction(controller, id, true) != null;
        }, actionId);
    }
    #endregion

    #region Values

    /// <summary>
    /// A linear search of PlayerRegistry.AllPlayers by reference equality of Input; it returns null
    /// when no registered player uses this input.
    /// </summary>
    public static IPlayer GetPlayerFromInput(Player input)
    {
        for (int j = 0; j < PlayerRegistry.AllPlayers.Count; j++)
        {
            var player = PlayerRegistry.AllPlayers[j];
            if (player.Input == input)
                return player;
        }
        return null;
    }
    #endregion

    #region Canvas Events

    /// <summary>
    /// A canvas that is already registered keeps its first owner; a second call only logs, even
    /// with the same player id.
    /// </summary>
    public static void RegisterCanvasForPlayer(Canvas canvas, int playerId)
    {
        // check if canvas registered with any playerId
        if (_playerCanvases.TryGetValue(canvas, out var id))
        {
            Debug.LogError($"RewiredUtilities::RegisterCanvasForPlayer: Canvas already registered to player: {id}", canvas.gameObject);
            return;
        }

        // register canvas to player rewired player id
        _playerCanvases.Add(canvas, playerId);
    }

    /// <summary>
    /// The entry is removed only when the given id owns the canvas, so one player cannot unregister
    /// another's canvas; unknown canvases are ignored.
    /// </summary>
    public static void UnregisterCanvasForPlayer(Canvas canvas, int playerId)
    {
        // only remove if the PlayerId for this canvas
        if (_playerCanvases.TryGetValue(canvas, out var id) && id == playerId)
        {
            _playerCanvases.Remove(canvas);
        }
    }

    /// <summary>
    /// Any canvas that is not registered, or whose registration was removed, resolves to Rewired
    /// player 0.
    /// </summary>
    public static Player GetPlayerFromCanvas(Canvas canvas)
    {
        // get player from canvas
        if (_playerCanvases.TryGetValue(canvas, out int playerId))
        {
            return ReInput.players.GetPlayer(playerId);
        }

        // return rewired player 0
        return ReInput.players.GetPlayer(0);
    }

    public static UnityEngine.UI.UserInterface GetUserInterfaceFromInput(this Player input)
    {
        // During new-game creation and game loading, each player has its own UI found through the
        // registry, which requires a registered player for this input. In every other state, one
        // shared interface comes from PersistentUserInterfaceProvider.
        if (Game.State == GameState.NewGame_Create || Game.State == GameState.LoadGame)
        {
            IPlayer player = GetPlayerFromInput(input);
            return player.PlayerUI.UserInterface;
        }
        else
        {
            return PersistentUserInterfaceProvider.Instance.GetUserInterface();
        }
    }
    #endregion

    /// <summary>
    /// Searches joystick maps when the player has a joystick, otherwise keyboard maps, then falls
    /// back to mouse maps; disabled maps are searched too. It returns empty for a null player but
    /// null when nothing is bound. For example, an action bound only to a joystick yields null for
    /// a keyboard-only player.
    /// </summary>
    public static string GetActionElementName(Player player, int actionId)
    {
        if (player == null)
            return string.Empty;

        ActionElementMap element = player.controllers.maps.GetFirstElementMapWithAction(player.controllers.joystickCount > 0 ? ControllerType.Joystick : ControllerType.Keyboard, actionId, false);
        if (element == null)
            element = player.controllers.maps.GetFirstElementMapWithAction(ControllerType.Mouse, actionId, false);

        return element?.elementIdentifierName;
    }

    /// <summary>
    /// Resolves the id through ReInput and defers to the overload above.
    /// </summary>
    public static string GetActionElementName(int playerId, int actionId)
    {
        Player player = ReInput.players.GetPlayer(playerId);
        return GetActionElementName(player, actionId);
    }

    #region Classes

    private sealed class RewiredUtilitiesFinalizer
    {
        ~RewiredUtilitiesFinalizer()
        {
            RewiredUtilities.Unload();
        }
    }

    /// <summary>
    /// Disabled records that DisableMaps ran with no RestoreMapsEnabled since; MapCategoryStates
    /// holds the wanted enabled state for each map category id.
    /// </summary>
    private class PlayerInputData
    {
        public bool Disabled;

        public Dictionary<int, bool> MapCategoryStates = new Dictionary<int, bool>();
    }
    #endregion
}
