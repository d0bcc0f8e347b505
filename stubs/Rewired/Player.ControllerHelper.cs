// Stand-in for Rewired.Player.ControllerHelper (Rewired input library): the controllers assigned to a player.
using System.Collections.Generic;

namespace Rewired
{
    public sealed partial class Player
    {
        /// <summary>The controllers assigned to a player, and its controller maps.</summary>
        public sealed partial class ControllerHelper
        {
            private readonly Player _player;
            private readonly List<Controller> _controllers = new List<Controller>();

            internal ControllerHelper(Player player)
            {
                _player = player;
                maps = new MapHelper(player);
            }

            public MapHelper maps { get; }

            /// <summary>
            /// Read-only in this stub. In Rewired, hasKeyboard can also be set to assign the
            /// keyboard to the player or unassign it.
            /// </summary>
            public bool hasKeyboard
            {
                get { return _controllers.Contains(ReInput.controllers.Keyboard); }
            }

            /// <summary>
            /// Read-only in this stub. In Rewired, hasMouse can also be set to assign the mouse to
            /// the player or unassign it.
            /// </summary>
            public bool hasMouse
            {
                get { return _controllers.Contains(ReInput.controllers.Mouse); }
            }

            public int joystickCount
            {
                get { return Joysticks.Count; }
            }

            public IList<Joystick> Joysticks
            {
                get
                {
                    List<Joystick> joysticks = new List<Joystick>();
                    foreach (Controller controller in _controllers)
                    {
                        if (controller is Joystick joystick)
                        {
                            joysticks.Add(joystick);
                        }
                    }
                    return joysticks.ToArray();
                }
            }

            public IEnumerable<Controller> Controllers
            {
                get { return _controllers.ToArray(); }
            }

            /// <summary>
            /// Assigns a controller to this player and loads the player's default maps for it when
            /// it has none yet.
            /// </summary>
            public void AddController(Controller controller, bool removeFromOtherPlayers)
            {
                if (controller == null || _controllers.Contains(controller))
                {
                    return;
                }
                if (removeFromOtherPlayers)
                {
                    foreach (Player other in ReInput.players.AllPlayers)
                    {
                        if (other != _player)
                        {
                            other.controllers.RemoveController(controller);
                        }
                    }
                }
                _controllers.Add(controller);
                if (!maps.HasMapsFor(controller))
                {
                    maps.LoadDefaultMapsFor(controller);
                }
            }

            internal bool ContainsController(Controller controller)
            {
                return _controllers.Contains(controller);
            }

            /// <summary>Unassigns a controller; a joystick's maps go with it.</summary>
            internal void RemoveController(Controller controller)
            {
                if (!_controllers.Remove(controller))
                {
                    return;
                }
                if (controller.type == ControllerType.Joystick)
                {
                    maps.RemoveMapsFor(controller);
                }
            }
        }
    }
}
