// Stand-in for Rewired.InputMapper (Rewired input library): binds the next input on a controller to an action.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Rewired
{
    /// <summary>
    /// Listens on the controller of <see cref="Context.controllerMap"/> and binds the first element
    /// that becomes active after <see cref="Start"/> (a button pressed, an axis pushed past half
    /// way) to the context's action. Mouse X and Y movement is ignored, as are modifier keys alone
    /// unless <see cref="Options.allowKeyboardModifierKeyAsPrimary"/>. Key combinations with
    /// modifiers are not formed.
    /// </summary>
    public sealed class InputMapper
    {
        private const float AxisActivation = 0.5f;

        private static InputMapper _default = new InputMapper();

        private State _state;
        private Context _context;
        private int _startFrame;
        private float _startTime;

        private InputMapper()
        {
            options = new Options();
        }

        private enum State
        {
            Idle,
            Listening,
            WaitingForConflictResponse
        }

        /// <summary>What to do about a binding that conflicts with existing ones.</summary>
        public enum ConflictResponse
        {
            Cancel = 0
        }

        /// <summary>The shared mapper.</summary>
        public static InputMapper Default
        {
            get { return _default; }
        }

        public Options options { get; }

        /// <summary>Seconds left before the mapper times out (0 when idle or without timeout).</summary>
        public float timeRemaining
        {
            get
            {
                if (_state == State.Idle || options.timeout <= 0f)
                {
                    return 0f;
                }
                return Mathf.Max(0f, options.timeout - (Time.unscaledTime - _startTime));
            }
        }

        public event Action<InputMappedEventData> InputMappedEvent;

        public event Action<ConflictFoundEventData> ConflictFoundEvent;

        public event Action<StartedEventData> StartedEvent;

        public event Action<StoppedEventData> StoppedEvent;

        public event Action<CanceledEventData> CanceledEvent;

        public event Action<ErrorEventData> ErrorEvent;

        public event Action<TimedOutEventData> TimedOutEvent;

        /// <summary>Starts listening for the input to bind. False (and ErrorEvent) for an unusable context.</summary>
        public bool Start(Context context)
        {
            if (_state != State.Idle)
            {
                Stop();
            }

            string error = null;
            if (context == null || context.controllerMap == null)
            {
                error = "InputMapper: the context has no controller map.";
            }
            else if (ReInput.mapping.GetAction(context.actionId) == null)
            {
                error = "InputMapper: no action with id " + context.actionId + ".";
            }
            if (error != null)
            {
                Debug.LogError(error);
                ErrorEvent?.Invoke(new ErrorEventData());
                return false;
            }

            _context = context;
            _state = State.Listening;
            _startFrame = Time.frameCount;
            _startTime = Time.unscaledTime;
            ReInput.AddListeningMapper(this);
            StartedEvent?.Invoke(new StartedEventData());
            return true;
        }

        /// <summary>Stops listening; raises StoppedEvent when it was running.</summary>
        public void Stop()
        {
            if (_state == State.Idle)
            {
                return;
            }
            Finish();
            StoppedEvent?.Invoke(new StoppedEventData());
        }

        internal static void ResetDefault()
        {
            _default = new InputMapper();
        }

        /// <summary>Per-frame check for a timeout or a newly active element.</summary>
        internal void Poll(int frame)
        {
            if (_state == State.Idle)
            {
                return;
            }
            if (options.timeout > 0f && timeRemaining <= 0f)
            {
                Finish();
                TimedOutEvent?.Invoke(new TimedOutEventData());
                StoppedEvent?.Invoke(new StoppedEventData());
                return;
            }
            if (_state != State.Listening || frame <= _startFrame)
            {
                return;
            }

            Controller controller = _context.controllerMap.controller;
            List<int> elementIds = new List<int>(controller.ElementIdsWithValues);
            elementIds.Sort();
            foreach (int elementId in elementIds)
            {
                if (TryMakeAssignment(controller, elementId, frame, out ElementAssignment assignment))
                {
                    Assign(assignment);
                    return;
                }
            }
        }

        private bool TryMakeAssignment(Controller controller, int elementId, int frame, out ElementAssignment assignment)
        {
            assignment = default;
            if (!controller.TryGetElement(elementId, out ElementInfo element))
            {
                return false;
            }

            float now = controller.GetElementValueAt(elementId, frame);
            float before = controller.GetElementValueAt(elementId, frame - 1);
            bool isAxis = element.Type == ControllerElementType.Axis;
            bool activeNow = isAxis ? Mathf.Abs(now) >= AxisActivation : now > 0f;
            bool activeBefore = isAxis ? Mathf.Abs(before) >= AxisActivation : before > 0f;
            if (!activeNow || activeBefore)
            {
                return false;
            }

            // Mouse movement would bind on the slightest touch of the mouse.
            if (controller.type == ControllerType.Mouse && isAxis && elementId <= 1)
            {
                return false;
            }
            KeyCode key = controller.type == ControllerType.Keyboard ? (KeyCode)elementId : KeyCode.None;
            if (controller.type == ControllerType.Keyboard && !options.allowKeyboardModifierKeyAsPrimary && Keyboard.IsModifierKey(key))
            {
                return false;
            }

            InputAction action = ReInput.mapping.GetAction(_context.actionId);
            Pole contribution = _context.actionRange == AxisRange.Negative ? Pole.Negative : Pole.Positive;
            AxisRange range;
            if (!isAxis)
            {
                // A button can drive a button action or one side of an axis action, not a whole axis.
                if (action.type == InputActionType.Axis && _context.actionRange == AxisRange.Full)
                {
                    return false;
                }
                range = AxisRange.Full;
            }
            else if (action.type == InputActionType.Axis && _context.actionRange == AxisRange.Full)
            {
                range = AxisRange.Full;
            }
            else
            {
                // The half of the axis that was pushed.
                range = now > 0f ? AxisRange.Positive : AxisRange.Negative;
            }

            assignment = new ElementAssignment(controller.type, element.Type, elementId, range, key, ModifierKeyFlags.None, _context.actionId, contribution, false);
            return true;
        }

        private void Assign(ElementAssignment assignment)
        {
            if (HasConflict(assignment))
            {
                _state = State.WaitingForConflictResponse;
                ConflictFoundEventData data = new ConflictFoundEventData(this, Respond);
                if (ConflictFoundEvent == null)
                {
                    Respond(ConflictResponse.Cancel);
                    return;
                }
                ConflictFoundEvent.Invoke(data);
                return;
            }

            ControllerMap map = _context.controllerMap;
            ActionElementMap elementMap;
            ActionElementMap toReplace = _context.actionElementMapToReplace;
            if (toReplace != null && map.ContainsElementMap(toReplace))
            {
                assignment.elementMapId = toReplace.id;
                map.ReplaceElementMap(assignment, out elementMap);
            }
            else
            {
                elementMap = map.CreateElementMap(assignment);
            }

            Finish();
            InputMappedEvent?.Invoke(new InputMappedEventData(elementMap));
            StoppedEvent?.Invoke(new StoppedEventData());
        }

        /// <summary>
        /// A conflict is another element map, in the player's maps for the same controller and map
        /// category, that already uses this element on an overlapping part of it.
        /// </summary>
        private bool HasConflict(ElementAssignment assignment)
        {
            ControllerMap target = _context.controllerMap;
            foreach (ControllerMap map in target.player.controllers.maps.GetAllMaps())
            {
                if (map.controller != target.controller || map.categoryId != target.categoryId)
                {
                    continue;
                }
                foreach (ActionElementMap existing in map.AllMaps)
                {
                    if (existing == _context.actionElementMapToReplace
                        || existing.elementIdentifierId != assignment.ElementIdentifierId
                        || existing.elementType != assignment.ElementType)
                    {
                        continue;
                    }
                    if (existing.axisRange == AxisRange.Full || assignment.AxisRange == AxisRange.Full || existing.axisRange == assignment.AxisRange)
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        private void Respond(ConflictResponse response)
        {
            if (_state != State.WaitingForConflictResponse)
            {
                return;
            }
            switch (response)
            {
                case ConflictResponse.Cancel:
                    Finish();
                    CanceledEvent?.Invoke(new CanceledEventData());
                    StoppedEvent?.Invoke(new StoppedEventData());
                    break;
            }
        }

        private void Finish()
        {
            _state = State.Idle;
            ReInput.RemoveListeningMapper(this);
        }

        /// <summary>Settings of a mapper.</summary>
        public sealed class Options
        {
            /// <summary>Seconds to wait for input (0: no timeout).</summary>
            public float timeout = 5f;

            /// <summary>Whether keys may be bound together with held modifier keys (combinations are not formed by the stand-in).</summary>
            public bool allowKeyboardKeysWithModifiers = true;

            /// <summary>Whether Shift, Control, Alt or Command may be bound on their own.</summary>
            public bool allowKeyboardModifierKeyAsPrimary;
        }

        /// <summary>What to bind: an action (and its range) in a controller map, optionally replacing an element map.</summary>
        public sealed class Context
        {
            public ControllerMap controllerMap { get; set; }

            public int actionId { get; set; }

            public AxisRange actionRange { get; set; }

            public ActionElementMap actionElementMapToReplace { get; set; }
        }

        /// <summary>Raised when an input was bound.</summary>
        public sealed class InputMappedEventData
        {
            internal InputMappedEventData(ActionElementMap actionElementMap)
            {
                this.actionElementMap = actionElementMap;
            }

            public ActionElementMap actionElementMap { get; }
        }

        /// <summary>Raised when the input found is already bound; answer through <see cref="responseCallback"/>.</summary>
        public sealed class ConflictFoundEventData
        {
            internal ConflictFoundEventData(InputMapper inputMapper, Action<ConflictResponse> responseCallback)
            {
                this.inputMapper = inputMapper;
                this.responseCallback = responseCallback;
            }

            public InputMapper inputMapper { get; }

            public Action<ConflictResponse> responseCallback { get; }
        }

        /// <summary>Raised when the mapper starts listening.</summary>
        public sealed class StartedEventData
        {
        }

        /// <summary>Raised when the mapper stops, whatever the reason.</summary>
        public sealed class StoppedEventData
        {
        }

        /// <summary>Raised when mapping was canceled.</summary>
        public sealed class CanceledEventData
        {
        }

        /// <summary>Raised when mapping could not start.</summary>
        public sealed class ErrorEventData
        {
        }

        /// <summary>Raised when no input came before the timeout.</summary>
        public sealed class TimedOutEventData
        {
        }
    }
}
