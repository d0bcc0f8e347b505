/*
 * Keeps a menu button selected while player 0 has a joystick, and reassigns joysticks to players
 * from saved options. A lazily created, persistent singleton listens for option save and load and
 * for Rewired connect and disconnect events. On a connect or an options change, each joystick's
 * device GUID is looked up in the saved assignments and the joystick is added to that player,
 * which also starts a per-frame coroutine. Whenever the event system has no selection, that
 * coroutine asks the most recently subscribed active panel to select its first button. A
 * disconnect that leaves player 0 without a joystick stops the coroutine.
 */
using System.Collections.Generic;
using Rewired;
using UnityEngine;
using UnityEngine.EventSystems;
using MEC;
using Prinelix.Events;
using Prinelix.Serialization.Json;

using Controller = Rewired.Controller;

namespace Prinelix
{
    public class ControllerFocus : MonoBehaviour
    {
        private static ControllerFocus _Instance;
        /// <summary>
        /// Creates the host object on first access unless the game is quitting, so callers can get
        /// null during shutdown. AddComponent runs Awake, which already stores the instance before
        /// the assignment here.
        /// </summary>
        public static ControllerFocus Instance
        {
            get
            {
                if (_Instance == null && !Game.IsQuitting)
                {
                    _Instance = new GameObject("~ControllerFocus").AddComponent<ControllerFocus>();
                    _Instance.transform.position = Vector3.zero;
                    _Instance.transform.rotation = Quaternion.identity;
                    _Instance.transform.SetAsFirstSibling();
                    return _Instance;
                }

                return _Instance;
            }
        }

        private CoroutineHandle _sequence;
        private List<IMenuPanel> _panels = new List<IMenuPanel>();

        #region Unity
        private void Awake()
        {
            // A second copy destroys itself before subscribing to anything, so only the first
            // instance reacts to options and controller events.
            if (_Instance != null)
            {
                Utilities.BravaNia.Destroy(gameObject);
                return;
            }

            _Instance = this;
            Object.DontDestroyOnLoad(gameObject);

            Options.Saved += Options_Saved;
            Options.Loaded += Options_Loaded;

            ReInput.ControllerConnectedEvent += Rewired_OnControllerConnected;
            ReInput.ControllerDisconnectedEvent += Rewired_OnControllerDisconnected;
        }

        private void Start()
        {
            // Starts the selection loop at once if player 0 already has a joystick when the
            // component starts.
            DoBeginCheck();
        }

        private void OnDestroy()
        {
            Timing.KillCoroutines(_sequence);
            _panels.Clear();
            _panels = null;

            Options.Saved -= Options_Saved;
            Options.Loaded -= Options_Loaded;

            ReInput.ControllerConnectedEvent -= Rewired_OnControllerConnected;
            ReInput.ControllerDisconnectedEvent -= Rewired_OnControllerDisconnected;

            // Keeps a destroyed duplicate from clearing the live instance.
            if (_Instance == this)
                _Instance = null;
        }
        #endregion

        public void Subscribe(IMenuPanel panel)
        {
            _panels.Add(panel);
        }

        public void Unsubscribe(IMenuPanel panel)
        {
            _panels.Remove(panel);
        }

        #region Options
        private void Options_Saved()
        {
            RefreshAssignments();
        }

        private void Options_Loaded(JObject data)
        {
            RefreshAssignments();
        }
        #endregion

        #region Rewired
        /// <summary>
        /// Every joystick is first removed from all players, so a device whose saved assignment
        /// changed does not stay on its old player. Each one is then re-added through the same path
        /// a fresh connection takes.
        /// </summary>
        private void RefreshAssignments()
        {
            // Clear current assignments
            foreach (var joystick in ReInput.controllers.Joysticks)
                ReInput.controllers.RemoveControllerFromAllPlayers(joystick, true);

            // Reassign joysticks
            foreach (var joystick in ReInput.controllers.Joysticks)
                Rewired_OnControllerConnected(new ControllerStatusChangedEventArgs(joystick.name, joystick.id, joystick.type));
        }

        private void RefreshAssignment(Controller controller)
        {
            // The key is the device instance GUID as a string. With no entry, or a player id that
            // resolves to no player, the controller stays unassigned and an error is logged.
            if (Options.InputSettings.ControllerAssignments.TryGetValue(controller.deviceInstanceGuid.ToString(), out var assignment))
            {
                var player = ReInput.players.GetPlayer(assignment.PlayerId);
                if (player != null)
                {
                    player.controllers.AddController(controller, true);
                    RewiredUtilities.RefreshMapsEnabled(player, controller.type);
                    Debug.Log($":: Controller [{controller.name}] assigned to P{player.id + 1}");
                    EventManager.RaiseEvent(new RewiredControllerChangedEvent(0));
                    // Assigning may give player 0 its first joystick, so the loop is started here.
                    // DoBeginCheck does nothing if the loop is already running.
                    DoBeginCheck();
                    return;
                }
            }
            Debug.LogError($":: Controller [{controller.name}] unassigned.\n{assignment}");
        }

        private void Rewired_OnControllerConnected(ControllerStatusChangedEventArgs args)
        {
            if (args.controllerType != ControllerType.Joystick)
                return;

            Debug.Log($":: Controller connected [{args.name}] (unassigned).");
            RefreshAssignment(args.controller);
        }

        private void Rewired_OnControllerDisconnected(ControllerStatusChangedEventArgs args)
        {
            Debug.Log($":: Controller disconnected [{args.name}]");
            EventManager.RaiseEvent(new RewiredControllerChangedEvent(0));
            DoEndCheck();
        }

        private bool DoBeginCheck()
        {
            var player = ReInput.players.GetPlayer(0);
            // Returns true only when it starts a new loop, which keeps at most one CheckSelected
            // coroutine alive.
            if (player.HasJoystick() && !_sequence.IsRunning)
            {
                _sequence = Timing.RunCoroutine(CheckSelected());
                return true;
            }
            return false;
        }

        private void DoEndCheck()
        {
            var player = ReInput.players.GetPlayer(0);
            // If player 0 still has another joystick, the loop keeps running.
            if (!player.HasJoystick() && _sequence.IsRunning)
            {
                Timing.KillCoroutines(_sequence);
            }
        }
        #endregion

        private IEnumerator<float> CheckSelected()
        {
            while (true)
            {
                if (EventSystem.main?.currentSelectedGameObject == null)
                {
                    // Walks backwards so the most recently subscribed active panel wins: with
                    // panels [A, B] both active, B gets the selection. Only one panel is asked per
                    // frame.
                    for (int i = _panels.Count - 1; i >= 0; i--)
                    {
                        var panel = _panels[i];
                        if (panel.Active)
                        {
                            panel.SelectFirstButton();
                            break;
                        }
                    }
                }

                yield return 0f;
            }
        }
    }
}
