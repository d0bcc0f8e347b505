// Stand-in-only API of the Rewired stand-in (Rewired input library): the host's configuration and a test's device input.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Rewired
{
    public static partial class ReInput
    {
        /// <summary>
        /// Calls that exist only in the stand-in: the host configures players, actions, categories
        /// and default maps here (what Rewired's Input Manager holds), and tests set device input.
        /// Input set while <c>Time.frameCount</c> is N is seen from frame N + 1 on.
        /// </summary>
        public static class StandIn
        {
            /// <summary>Forgets the whole configuration, the players, the joysticks and the input mapper.</summary>
            public static void Reset()
            {
                foreach (InputMapper mapper in _listeningMappers.ToArray())
                {
                    mapper.Stop();
                }
                _listeningMappers.Clear();
                _players.Clear();
                _joysticks.Clear();
                _actions.Clear();
                _actionCategories.Clear();
                _mapCategories.Clear();
                _systemPlayer = new Player(SystemPlayerId);
                _keyboard = new Keyboard(Guid.NewGuid());
                _mouse = new Mouse(Guid.NewGuid());
                _configured = false;
                _nextJoystickId = 0;
                _nextControllerMapId = 0;
                _nextActionElementMapId = 0;
                _lastTickFrame = -1;
                ControllerConnectedEvent = null;
                ControllerDisconnectedEvent = null;
                InputMapper.ResetDefault();
            }

            public static InputCategory AddActionCategory(int id, string name, bool userAssignable = true)
            {
                InputCategory category = new InputCategory(id, name, userAssignable);
                _actionCategories.RemoveAll(existing => existing.id == id);
                _actionCategories.Add(category);
                _configured = true;
                return category;
            }

            public static InputMapCategory AddMapCategory(int id, string name, bool userAssignable = true)
            {
                InputMapCategory category = new InputMapCategory(id, name, userAssignable);
                _mapCategories.RemoveAll(existing => existing.id == id);
                _mapCategories.Add(category);
                _configured = true;
                return category;
            }

            public static InputAction AddAction(int id, string name, InputActionType type, int categoryId = 0, string descriptiveName = null, string positiveDescriptiveName = null, string negativeDescriptiveName = null, bool userAssignable = true)
            {
                InputAction action = new InputAction(id, name, type, categoryId, descriptiveName, positiveDescriptiveName, negativeDescriptiveName, userAssignable);
                _actions.RemoveAll(existing => existing.id == id);
                _actions.Add(action);
                _configured = true;
                return action;
            }

            /// <summary>Adds the next player (ids run 0, 1, 2...), optionally with the keyboard and/or mouse assigned.</summary>
            public static Player AddPlayer(bool assignKeyboard, bool assignMouse)
            {
                Player player = new Player(_players.Count);
                _players.Add(player);
                if (assignKeyboard)
                {
                    player.controllers.AddController(_keyboard, false);
                }
                if (assignMouse)
                {
                    player.controllers.AddController(_mouse, false);
                }
                _configured = true;
                EnsureUpdater();
                return player;
            }

            /// <summary>
            /// Gives a player a default map for a controller type: created now for the keyboard or
            /// mouse (or the player's joysticks), and again by LoadDefaultMaps and when a joystick is
            /// assigned.
            /// </summary>
            public static void AddDefaultMap(int playerId, ControllerType controllerType, int categoryId, int layoutId, bool enabled, params ElementAssignment[] elementMaps)
            {
                Player player = players.GetPlayer(playerId);
                if (player == null)
                {
                    throw new ArgumentException("No player with id " + playerId + ".", nameof(playerId));
                }
                player.controllers.maps.AddDefaultMap(controllerType, categoryId, layoutId, enabled, elementMaps);
            }

            /// <summary>
            /// Connects a joystick: axes get element ids 0..n-1, buttons the ids after them. It is not
            /// assigned to any player. Connecting a device that is already connected returns it.
            /// </summary>
            public static Joystick ConnectJoystick(string name, Guid deviceInstanceGuid, IEnumerable<string> axisNames, IEnumerable<string> buttonNames, Guid hardwareTypeGuid = default)
            {
                Joystick existing = _joysticks.Find(joystick => joystick.deviceInstanceGuid == deviceInstanceGuid);
                if (existing != null)
                {
                    return existing;
                }
                Joystick added = new Joystick(_nextJoystickId++, name, deviceInstanceGuid, hardwareTypeGuid, axisNames, buttonNames);
                _joysticks.Add(added);
                ControllerConnectedEvent?.Invoke(new ControllerStatusChangedEventArgs(added.name, added.id, added.type));
                return added;
            }

            /// <summary>Sets a player's button action directly (like a device bound to it in every map).</summary>
            public static void SetButton(int playerId, int actionId, bool pressed)
            {
                GetPlayerOrThrow(playerId).SetValue(actionId, pressed ? 1f : 0f);
                EnsureUpdater();
            }

            /// <summary>Sets a player's axis action directly, -1..1.</summary>
            public static void SetAxis(int playerId, int actionId, float value)
            {
                GetPlayerOrThrow(playerId).SetValue(actionId, Mathf.Clamp(value, -1f, 1f));
                EnsureUpdater();
            }

            /// <summary>Presses or releases a key of the keyboard.</summary>
            public static void SetKey(KeyCode key, bool pressed)
            {
                _keyboard.SetElementValue((int)key, pressed ? 1f : 0f);
                EnsureUpdater();
            }

            private static Player GetPlayerOrThrow(int playerId)
            {
                Player player = players.GetPlayer(playerId);
                if (player == null)
                {
                    throw new ArgumentException("No player with id " + playerId + ".", nameof(playerId));
                }
                return player;
            }
        }
    }
}
