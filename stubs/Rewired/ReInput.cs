// Stand-in for Rewired.ReInput (Rewired input library): the entry point to players, controllers and the input configuration.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Rewired
{
    /// <summary>
    /// Rewired's static entry point. Its players, actions and categories come from the configuration
    /// the host sets up through <see cref="StandIn"/>; it is ready once that has begun.
    /// </summary>
    public static partial class ReInput
    {
        private const int SystemPlayerId = 9999999;

        private static readonly List<Player> _players = new List<Player>();
        private static readonly List<Joystick> _joysticks = new List<Joystick>();
        private static readonly List<InputAction> _actions = new List<InputAction>();
        private static readonly List<InputCategory> _actionCategories = new List<InputCategory>();
        private static readonly List<InputMapCategory> _mapCategories = new List<InputMapCategory>();
        private static readonly List<InputMapper> _listeningMappers = new List<InputMapper>();

        private static Player _systemPlayer = new Player(SystemPlayerId);
        private static Keyboard _keyboard = new Keyboard(Guid.NewGuid());
        private static Mouse _mouse = new Mouse(Guid.NewGuid());
        private static bool _configured;
        private static int _nextJoystickId;
        private static int _nextControllerMapId;
        private static int _nextActionElementMapId;
        private static ReInputUpdater _updater;
        private static int _lastTickFrame = -1;

        /// <summary>
        /// isReady here turns true with the first StandIn call that adds a category, action or
        /// player, and turns false again on Reset; in Rewired it reports that the Rewired Input
        /// Manager in the scene has finished initializing.
        /// </summary>
        public static bool isReady
        {
            get { return _configured; }
        }

        public static PlayerHelper players { get; } = new PlayerHelper();

        public static ControllerHelper controllers { get; } = new ControllerHelper();

        public static MappingHelper mapping { get; } = new MappingHelper();

        public static event Action<ControllerStatusChangedEventArgs> ControllerConnectedEvent;

        public static event Action<ControllerStatusChangedEventArgs> ControllerDisconnectedEvent;

        internal static int NextControllerMapId()
        {
            return _nextControllerMapId++;
        }

        internal static int NextActionElementMapId()
        {
            return _nextActionElementMapId++;
        }

        /// <summary>Makes sure the hidden object that does the per-frame work exists (the loop may have destroyed it).</summary>
        internal static void EnsureUpdater()
        {
            // In Rewired the Rewired Input Manager object is placed in the scene by the developer;
            // this stub builds its own host object on demand and keeps it across scene loads, so
            // per-frame work starts once a player, an input value or a listening mapper has been
            // added.
            if (_updater == null)
            {
                GameObject host = new GameObject("Rewired Input Manager");
                UnityEngine.Object.DontDestroyOnLoad(host);
                _updater = host.AddComponent<ReInputUpdater>();
            }
        }

        /// <summary>Per-frame work, once per frame: press times, input event delegates, input mappers.</summary>
        internal static void Tick()
        {
            int frame = Time.frameCount;
            if (frame == _lastTickFrame)
            {
                return;
            }
            _lastTickFrame = frame;

            foreach (Player player in players.AllPlayers)
            {
                player.Tick(frame);
            }
            foreach (InputMapper mapper in _listeningMappers.ToArray())
            {
                mapper.Poll(frame);
            }
        }

        internal static void AddListeningMapper(InputMapper mapper)
        {
            if (!_listeningMappers.Contains(mapper))
            {
                _listeningMappers.Add(mapper);
            }
            EnsureUpdater();
        }

        internal static void RemoveListeningMapper(InputMapper mapper)
        {
            _listeningMappers.Remove(mapper);
        }

        /// <summary>Access to the players.</summary>
        public sealed class PlayerHelper
        {
            internal PlayerHelper()
            {
            }

            /// <summary>Number of players, the System player not counted.</summary>
            public int playerCount
            {
                get { return _players.Count; }
            }

            /// <summary>The players in id order, without the System player.</summary>
            public IList<Player> Players
            {
                get { return _players.ToArray(); }
            }

            /// <summary>The players in id order followed by the System player.</summary>
            public IList<Player> AllPlayers
            {
                get
                {
                    Player[] all = new Player[_players.Count + 1];
                    _players.CopyTo(all);
                    all[_players.Count] = _systemPlayer;
                    return all;
                }
            }

            /// <summary>The player with this id, or null.</summary>
            public Player GetPlayer(int playerId)
            {
                if (playerId == SystemPlayerId)
                {
                    return _systemPlayer;
                }
                return playerId >= 0 && playerId < _players.Count ? _players[playerId] : null;
            }
        }

        /// <summary>Access to the connected controllers.</summary>
        public sealed class ControllerHelper
        {
            internal ControllerHelper()
            {
            }

            public Keyboard Keyboard
            {
                get { return _keyboard; }
            }

            public Mouse Mouse
            {
                get { return _mouse; }
            }

            /// <summary>The connected joysticks.</summary>
            public IList<Joystick> Joysticks
            {
                get { return _joysticks.ToArray(); }
            }

            public Joystick[] GetJoysticks()
            {
                return _joysticks.ToArray();
            }

            public Joystick GetJoystick(int joystickId)
            {
                return _joysticks.Find(joystick => joystick.id == joystickId);
            }

            public int GetControllerCount(ControllerType controllerType)
            {
                return controllerType == ControllerType.Joystick ? _joysticks.Count : 1;
            }

            /// <summary>Unassigns a controller from every player (the System player only when asked).</summary>
            public void RemoveControllerFromAllPlayers(Controller controller, bool includeSystemPlayer)
            {
                foreach (Player player in _players)
                {
                    player.controllers.RemoveController(controller);
                }
                if (includeSystemPlayer)
                {
                    _systemPlayer.controllers.RemoveController(controller);
                }
            }

            internal Controller GetController(ControllerType controllerType, int controllerId)
            {
                switch (controllerType)
                {
                    case ControllerType.Keyboard:
                        return controllerId == _keyboard.id ? _keyboard : null;
                    case ControllerType.Mouse:
                        return controllerId == _mouse.id ? _mouse : null;
                    default:
                        return GetJoystick(controllerId);
                }
            }
        }

        /// <summary>Access to the configured actions and categories.</summary>
        public sealed class MappingHelper
        {
            internal MappingHelper()
            {
            }

            public IList<InputMapCategory> MapCategories
            {
                get { return _mapCategories.ToArray(); }
            }

            public IEnumerable<InputMapCategory> UserAssignableMapCategories
            {
                get { return _mapCategories.FindAll(category => category.UserAssignable); }
            }

            public InputAction GetAction(int actionId)
            {
                return _actions.Find(action => action.id == actionId);
            }

            public InputCategory GetActionCategory(string name)
            {
                return _actionCategories.Find(category => category.name == name);
            }

            public InputMapCategory GetMapCategory(int mapCategoryId)
            {
                return _mapCategories.Find(category => category.id == mapCategoryId);
            }

            /// <summary>
            /// The user-assignable actions of a category: with <paramref name="sort"/> in the order
            /// they were configured, otherwise by id.
            /// </summary>
            public IEnumerable<InputAction> UserAssignableActionsInCategory(int categoryId, bool sort)
            {
                List<InputAction> result = _actions.FindAll(action => action.CategoryId == categoryId && action.UserAssignable);
                if (!sort)
                {
                    result.Sort((a, b) => a.id.CompareTo(b.id));
                }
                return result;
            }
        }
    }
}
