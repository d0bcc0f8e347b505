// Stand-in for Rewired.Player (Rewired input library): one player's actions, controllers and maps.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Rewired
{
    /// <summary>
    /// A Rewired player. An action's value in a frame is the strongest of: the value set for it
    /// with <see cref="ReInput.StandIn.SetButton"/>/<see cref="ReInput.StandIn.SetAxis"/>, and the
    /// values of the elements bound to it in the enabled maps of the player's controllers.
    /// A player that is not playing reads every action as 0.
    /// </summary>
    public sealed partial class Player
    {
        /// <summary>An action value above this counts as a pressed button (Rewired's button dead zone).</summary>
        private const float ButtonDeadZone = 0.5f;

        /// <summary>Seconds a button must be held before <see cref="GetButtonShortPress"/> is true.</summary>
        private const float ButtonShortPressTime = 0.25f;

        /// <summary>Seconds a button must be held before its first ButtonRepeating event.</summary>
        private const float ButtonRepeatDelay = 1f;

        /// <summary>ButtonRepeating events per second after the first one.</summary>
        private const float ButtonRepeatRate = 30f;

        private readonly Dictionary<int, ValueHistory> _setValues = new Dictionary<int, ValueHistory>();
        private readonly List<InputEventRegistration> _inputEventDelegates = new List<InputEventRegistration>();
        private readonly Dictionary<int, PressTracker> _pressTrackers = new Dictionary<int, PressTracker>();

        internal Player(int id)
        {
            this.id = id;
            isPlaying = true;
            controllers = new ControllerHelper(this);
        }

        public int id { get; }

        /// <summary>While false, every action of this player reads as released / 0.</summary>
        public bool isPlaying { get; set; }

        public ControllerHelper controllers { get; }

        public bool GetButton(int actionId)
        {
            return IsPressed(actionId, Time.frameCount);
        }

        public bool GetButtonDown(int actionId)
        {
            int frame = Time.frameCount;
            return IsPressed(actionId, frame) && !IsPressed(actionId, frame - 1);
        }

        public bool GetButtonUp(int actionId)
        {
            int frame = Time.frameCount;
            return !IsPressed(actionId, frame) && IsPressed(actionId, frame - 1);
        }

        public bool GetNegativeButtonDown(int actionId)
        {
            int frame = Time.frameCount;
            return IsNegativePressed(actionId, frame) && !IsNegativePressed(actionId, frame - 1);
        }

        /// <summary>
        /// True while the button is held, once it has been held for
        /// <see cref="ButtonShortPressTime"/> seconds (unscaled time).
        /// </summary>
        public bool GetButtonShortPress(int actionId)
        {
            PressTracker tracker = GetPressTracker(actionId);
            ReInput.EnsureUpdater();
            return IsPressed(actionId, Time.frameCount)
                && tracker.Pressed
                && Time.unscaledTime - tracker.PressTime >= ButtonShortPressTime;
        }

        public float GetAxis(int actionId)
        {
            return GetValueAt(actionId, Time.frameCount);
        }

        /// <summary>True when any action of this player went down this frame.</summary>
        public bool GetAnyButtonDown()
        {
            foreach (int actionId in GetActionIdsWithInput())
            {
                if (GetButtonDown(actionId))
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>Runs a motor on every joystick of this player (a duration of 0 keeps it running).</summary>
        public void SetVibration(int motorIndex, float motorLevel, float duration)
        {
            foreach (Joystick joystick in controllers.Joysticks)
            {
                joystick.SetVibration(motorIndex, motorLevel, duration);
            }
        }

        /// <summary>The keyboard and mouse maps of this player, optionally only those in user-assignable categories.</summary>
        public PlayerSaveData GetSaveData(bool userAssignableMapsOnly)
        {
            return new PlayerSaveData(
                controllers.maps.GetSaveData(ControllerType.Keyboard, userAssignableMapsOnly),
                controllers.maps.GetSaveData(ControllerType.Mouse, userAssignableMapsOnly));
        }

        /// <summary>Calls <paramref name="callback"/> in the frames where <paramref name="eventType"/> happens to the action.</summary>
        public void AddInputEventDelegate(Action<InputActionEventData> callback, UpdateLoopType updateLoop, InputActionEventType eventType, int actionId)
        {
            if (callback == null)
            {
                return;
            }
            _inputEventDelegates.Add(new InputEventRegistration(callback, updateLoop, eventType, actionId));
            if (eventType == InputActionEventType.ButtonRepeating)
            {
                GetPressTracker(actionId);
            }
            ReInput.EnsureUpdater();
        }

        public void RemoveInputEventDelegate(Action<InputActionEventData> callback, UpdateLoopType updateLoop, InputActionEventType eventType, int actionId)
        {
            for (int i = 0; i < _inputEventDelegates.Count; i++)
            {
                InputEventRegistration registration = _inputEventDelegates[i];
                if (registration.Callback == callback && registration.UpdateLoop == updateLoop
                    && registration.EventType == eventType && registration.ActionId == actionId)
                {
                    _inputEventDelegates.RemoveAt(i);
                    return;
                }
            }
        }

        internal void SetValue(int actionId, float value)
        {
            if (!_setValues.TryGetValue(actionId, out ValueHistory history))
            {
                history = new ValueHistory();
                _setValues.Add(actionId, history);
            }
            history.Set(value);
        }

        /// <summary>The action's value in a frame: the strongest of its set value and its bound elements.</summary>
        internal float GetValueAt(int actionId, int frame)
        {
            if (!isPlaying)
            {
                return 0f;
            }

            float best = _setValues.TryGetValue(actionId, out ValueHistory history) ? history.ValueAt(frame) : 0f;
            foreach (ControllerMap map in controllers.maps.ActiveMaps(frame))
            {
                foreach (ActionElementMap elementMap in map.AllMaps)
                {
                    if (elementMap.actionId != actionId || elementMap.elementIdentifierId < 0)
                    {
                        continue;
                    }
                    float value = elementMap.Evaluate(map.controller.GetElementValueAt(elementMap.elementIdentifierId, frame));
                    if (Mathf.Abs(value) > Mathf.Abs(best))
                    {
                        best = value;
                    }
                }
            }
            return best;
        }

        internal bool IsPressed(int actionId, int frame)
        {
            return GetValueAt(actionId, frame) > ButtonDeadZone;
        }

        internal bool IsNegativePressed(int actionId, int frame)
        {
            return GetValueAt(actionId, frame) < -ButtonDeadZone;
        }

        /// <summary>Per-frame work: press times and input event delegates.</summary>
        internal void Tick(int frame)
        {
            float now = Time.unscaledTime;
            float repeatInterval = 1f / ButtonRepeatRate;
            foreach (KeyValuePair<int, PressTracker> pair in _pressTrackers)
            {
                PressTracker tracker = pair.Value;
                bool pressed = IsPressed(pair.Key, frame);
                if (pressed && !tracker.Pressed)
                {
                    tracker.PressTime = now;
                    tracker.NextRepeatTime = now + ButtonRepeatDelay;
                }
                tracker.Pressed = pressed;
                tracker.RepeatedThisFrame = false;
                if (pressed && now >= tracker.NextRepeatTime)
                {
                    tracker.RepeatedThisFrame = true;
                    tracker.NextRepeatTime = Mathf.Max(tracker.NextRepeatTime + repeatInterval, now);
                }
            }

            if (_inputEventDelegates.Count == 0)
            {
                return;
            }
            InputEventRegistration[] registrations = _inputEventDelegates.ToArray();
            foreach (InputEventRegistration registration in registrations)
            {
                if (!_inputEventDelegates.Contains(registration) || !HasEvent(registration, frame))
                {
                    continue;
                }
                registration.Callback(new InputActionEventData(this, registration.ActionId));
            }
        }

        private bool HasEvent(InputEventRegistration registration, int frame)
        {
            switch (registration.EventType)
            {
                case InputActionEventType.ButtonJustPressed:
                    return IsPressed(registration.ActionId, frame) && !IsPressed(registration.ActionId, frame - 1);
                case InputActionEventType.ButtonJustReleased:
                    return !IsPressed(registration.ActionId, frame) && IsPressed(registration.ActionId, frame - 1);
                case InputActionEventType.ButtonRepeating:
                    return _pressTrackers.TryGetValue(registration.ActionId, out PressTracker tracker) && tracker.RepeatedThisFrame;
                default:
                    return false;
            }
        }

        private PressTracker GetPressTracker(int actionId)
        {
            if (!_pressTrackers.TryGetValue(actionId, out PressTracker tracker))
            {
                tracker = new PressTracker();
                _pressTrackers.Add(actionId, tracker);
            }
            return tracker;
        }

        private HashSet<int> GetActionIdsWithInput()
        {
            HashSet<int> actionIds = new HashSet<int>(_setValues.Keys);
            foreach (ControllerMap map in controllers.maps.GetAllMaps())
            {
                foreach (ActionElementMap elementMap in map.AllMaps)
                {
                    actionIds.Add(elementMap.actionId);
                }
            }
            return actionIds;
        }

        private sealed class InputEventRegistration
        {
            public readonly Action<InputActionEventData> Callback;
            public readonly UpdateLoopType UpdateLoop;
            public readonly InputActionEventType EventType;
            public readonly int ActionId;

            public InputEventRegistration(Action<InputActionEventData> callback, UpdateLoopType updateLoop, InputActionEventType eventType, int actionId)
            {
                Callback = callback;
                UpdateLoop = updateLoop;
                EventType = eventType;
                ActionId = actionId;
            }
        }

        private sealed class PressTracker
        {
            public bool Pressed;
            public float PressTime;
            public float NextRepeatTime;
            public bool RepeatedThisFrame;
        }
    }
}
