// Stand-in for Rewired.Controller (Rewired input library): an input device whose element values a test sets.
using System;
using System.Collections.Generic;

namespace Rewired
{
    /// <summary>
    /// An input device. Element values are set only through <see cref="ReInput.StandIn"/>; a player
    /// reads them through its enabled controller maps.
    /// </summary>
    public abstract class Controller
    {
        private readonly Dictionary<int, ValueHistory> _elementValues = new Dictionary<int, ValueHistory>();

        internal Controller(int id, string name, ControllerType type, Guid deviceInstanceGuid, Guid hardwareTypeGuid)
        {
            this.id = id;
            this.name = name;
            this.type = type;
            this.deviceInstanceGuid = deviceInstanceGuid;
            HardwareTypeGuid = hardwareTypeGuid;
            isConnected = true;
        }

        public int id { get; }

        public string name { get; }

        public ControllerType type { get; }

        /// <summary>Identifies this very device; stays the same when it reconnects.</summary>
        public Guid deviceInstanceGuid { get; }

        public bool isConnected { get; internal set; }

        /// <summary>Identifies the device model (used as the controller maps' hardware guid).</summary>
        internal Guid HardwareTypeGuid { get; }

        internal abstract bool TryGetElement(int elementIdentifierId, out ElementInfo element);

        internal abstract bool TryGetElement(string elementName, out ElementInfo element);

        /// <summary>Ids of the elements that have been given a value.</summary>
        internal IEnumerable<int> ElementIdsWithValues
        {
            get { return _elementValues.Keys; }
        }

        internal void SetElementValue(int elementIdentifierId, float value)
        {
            if (!_elementValues.TryGetValue(elementIdentifierId, out ValueHistory history))
            {
                history = new ValueHistory();
                _elementValues.Add(elementIdentifierId, history);
            }
            history.Set(value);
        }

        internal float GetElementValueAt(int elementIdentifierId, int frame)
        {
            return _elementValues.TryGetValue(elementIdentifierId, out ValueHistory history) ? history.ValueAt(frame) : 0f;
        }

        /// <summary>The element's name, or "None" for an unassigned id.</summary>
        internal string GetElementName(int elementIdentifierId)
        {
            return TryGetElement(elementIdentifierId, out ElementInfo element) ? element.Name : "None";
        }
    }
}
