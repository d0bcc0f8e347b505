// Stand-in for Rewired.ControllerMap (Rewired input library): a player's bindings for one controller in one map category.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using System.Text.Json;
using UnityEngine;

namespace Rewired
{
    /// <summary>
    /// The element maps of one player's controller for one map category and layout. Only enabled
    /// maps feed the player's actions.
    /// </summary>
    public sealed class ControllerMap
    {
        private readonly List<ActionElementMap> _elementMaps = new List<ActionElementMap>();
        private readonly ValueHistory _enabledHistory = new ValueHistory();
        private bool _enabled;

        internal ControllerMap(Player player, Controller controller, int categoryId, int layoutId, bool enabled)
        {
            id = ReInput.NextControllerMapId();
            this.player = player;
            this.controller = controller;
            this.categoryId = categoryId;
            LayoutId = layoutId;
            this.enabled = enabled;
        }

        public int id { get; }

        public Player player { get; }

        public Controller controller { get; }

        public ControllerType controllerType
        {
            get { return controller.type; }
        }

        public int categoryId { get; }

        internal int LayoutId { get; }

        /// <summary>Whether the map feeds its player's actions (from the next frame on, like device input).</summary>
        public bool enabled
        {
            get { return _enabled; }
            set
            {
                _enabled = value;
                _enabledHistory.Set(value ? 1f : 0f);
            }
        }

        /// <summary>The device model's guid (empty for keyboard and mouse).</summary>
        public Guid hardwareGuid
        {
            get { return controller.HardwareTypeGuid; }
        }

        public IEnumerable<ActionElementMap> AllMaps
        {
            get { return _elementMaps; }
        }

        public ActionElementMap GetElementMap(int elementMapId)
        {
            foreach (ActionElementMap elementMap in _elementMaps)
            {
                if (elementMap.id == elementMapId)
                {
                    return elementMap;
                }
            }
            return null;
        }

        public ActionElementMap[] GetElementMapsWithAction(int actionId)
        {
            List<ActionElementMap> result = new List<ActionElementMap>();
            foreach (ActionElementMap elementMap in _elementMaps)
            {
                if (elementMap.actionId == actionId)
                {
                    result.Add(elementMap);
                }
            }
            return result.ToArray();
        }

        /// <summary>
        /// Rebinds the element map named by <c>assignment.elementMapId</c>. False when this map has
        /// no element map with that id.
        /// </summary>
        public bool ReplaceElementMap(ElementAssignment assignment, out ActionElementMap elementMap)
        {
            elementMap = GetElementMap(assignment.elementMapId);
            if (elementMap == null)
            {
                return false;
            }
            elementMap.Apply(assignment);
            return true;
        }

        /// <summary>The map as JSON: category, layout, enabled state and every element map.</summary>
        public string ToJsonString()
        {
            StringBuilder builder = new StringBuilder();
            // Keyboard modifier keys are not written here, and FromJson restores every binding
            // with none, whereas Rewired's keyboard element maps can carry modifier keys.
            builder.Append("{\"categoryId\":").Append(categoryId.ToString(CultureInfo.InvariantCulture));
            builder.Append(",\"layoutId\":").Append(LayoutId.ToString(CultureInfo.InvariantCulture));
            builder.Append(",\"enabled\":").Append(enabled ? "true" : "false");
            builder.Append(",\"actionElementMaps\":[");
            for (int i = 0; i < _elementMaps.Count; i++)
            {
                ActionElementMap elementMap = _elementMaps[i];
                if (i > 0)
                {
                    builder.Append(',');
                }
                builder.Append("{\"actionId\":").Append(elementMap.actionId.ToString(CultureInfo.InvariantCulture));
                builder.Append(",\"elementType\":").Append(((int)elementMap.elementType).ToString(CultureInfo.InvariantCulture));
                builder.Append(",\"elementIdentifierId\":").Append(elementMap.elementIdentifierId.ToString(CultureInfo.InvariantCulture));
                builder.Append(",\"axisRange\":").Append(((int)elementMap.axisRange).ToString(CultureInfo.InvariantCulture));
                builder.Append(",\"axisContribution\":").Append(((int)elementMap.axisContribution).ToString(CultureInfo.InvariantCulture));
                builder.Append(",\"invert\":").Append(elementMap.Invert ? "true" : "false");
                builder.Append('}');
            }
            builder.Append("]}");
            return builder.ToString();
        }

        /// <summary>Builds a map for <paramref name="controller"/> from <see cref="ToJsonString"/> output.</summary>
        internal static ControllerMap FromJson(Player player, Controller controller, string json)
        {
            using (JsonDocument document = JsonDocument.Parse(json))
            {
                JsonElement root = document.RootElement;
                ControllerMap map = new ControllerMap(player, controller, root.GetProperty("categoryId").GetInt32(), root.GetProperty("layoutId").GetInt32(), root.GetProperty("enabled").GetBoolean());
                foreach (JsonElement fields in root.GetProperty("actionElementMaps").EnumerateArray())
                {
                    int elementId = fields.GetProperty("elementIdentifierId").GetInt32();
                    KeyCode key = controller.type == ControllerType.Keyboard && elementId > 0 ? (KeyCode)elementId : KeyCode.None;
                    ElementAssignment assignment = new ElementAssignment(
                        controller.type,
                        (ControllerElementType)fields.GetProperty("elementType").GetInt32(),
                        elementId,
                        (AxisRange)fields.GetProperty("axisRange").GetInt32(),
                        key,
                        ModifierKeyFlags.None,
                        fields.GetProperty("actionId").GetInt32(),
                        (Pole)fields.GetProperty("axisContribution").GetInt32(),
                        fields.GetProperty("invert").GetBoolean());
                    map.CreateElementMap(assignment);
                }
                return map;
            }
        }

        /// <summary>Whether frame <paramref name="frame"/> sees this map enabled.</summary>
        internal bool IsEnabledAt(int frame)
        {
            return _enabledHistory.ValueAt(frame) > 0f;
        }

        internal ActionElementMap CreateElementMap(ElementAssignment assignment)
        {
            ActionElementMap elementMap = new ActionElementMap(this, ReInput.NextActionElementMapId());
            elementMap.Apply(assignment);
            _elementMaps.Add(elementMap);
            return elementMap;
        }

        internal bool ContainsElementMap(ActionElementMap elementMap)
        {
            return _elementMaps.Contains(elementMap);
        }
    }
}
