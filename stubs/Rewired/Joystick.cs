// Stand-in for Rewired.Joystick (Rewired input library): a game pad whose elements the host names when connecting it.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Rewired
{
    /// <summary>
    /// A joystick or game pad. Its axes get element ids 0..n-1 and its buttons the ids after them,
    /// in the order given to <see cref="ReInput.StandIn.ConnectJoystick"/>.
    /// </summary>
    public sealed class Joystick : Controller
    {
        private readonly List<ElementInfo> _elements = new List<ElementInfo>();
        private readonly Dictionary<int, float> _motorLevels = new Dictionary<int, float>();
        private readonly Dictionary<int, float> _motorStopTimes = new Dictionary<int, float>();

        internal Joystick(int id, string name, Guid deviceInstanceGuid, Guid hardwareTypeGuid, IEnumerable<string> axisNames, IEnumerable<string> buttonNames)
            : base(id, name, ControllerType.Joystick, deviceInstanceGuid, hardwareTypeGuid)
        {
            foreach (string axisName in axisNames ?? Array.Empty<string>())
            {
                _elements.Add(new ElementInfo(_elements.Count, axisName, ControllerElementType.Axis));
            }
            foreach (string buttonName in buttonNames ?? Array.Empty<string>())
            {
                _elements.Add(new ElementInfo(_elements.Count, buttonName, ControllerElementType.Button));
            }
        }

        internal override bool TryGetElement(int elementIdentifierId, out ElementInfo element)
        {
            if (elementIdentifierId >= 0 && elementIdentifierId < _elements.Count)
            {
                element = _elements[elementIdentifierId];
                return true;
            }
            element = default;
            return false;
        }

        internal override bool TryGetElement(string elementName, out ElementInfo element)
        {
            foreach (ElementInfo candidate in _elements)
            {
                if (string.Equals(candidate.Name, elementName, StringComparison.OrdinalIgnoreCase))
                {
                    element = candidate;
                    return true;
                }
            }
            element = default;
            return false;
        }

        /// <summary>Runs a motor at a level; a duration of 0 or less keeps it running.</summary>
        internal void SetVibration(int motorIndex, float motorLevel, float duration)
        {
            _motorLevels[motorIndex] = Mathf.Clamp01(motorLevel);
            _motorStopTimes[motorIndex] = duration > 0f ? Time.unscaledTime + duration : float.PositiveInfinity;
        }

        /// <summary>The level a motor runs at now (0 once its duration has passed).</summary>
        internal float GetVibration(int motorIndex)
        {
            if (!_motorLevels.TryGetValue(motorIndex, out float level))
            {
                return 0f;
            }
            return Time.unscaledTime < _motorStopTimes[motorIndex] ? level : 0f;
        }
    }
}
