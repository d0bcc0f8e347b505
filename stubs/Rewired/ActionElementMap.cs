// Stand-in for Rewired.ActionElementMap (Rewired input library): one binding of a controller element to an action.
using UnityEngine;

namespace Rewired
{
    /// <summary>
    /// Binds one element of a controller to an action inside a <see cref="ControllerMap"/>. An
    /// element id of -1 is an empty slot (named "None").
    /// </summary>
    public sealed class ActionElementMap
    {
        internal ActionElementMap(ControllerMap controllerMap, int id)
        {
            this.controllerMap = controllerMap;
            this.id = id;
        }

        public int id { get; }

        public ControllerMap controllerMap { get; }

        public int actionId { get; private set; }

        public ControllerElementType elementType { get; private set; }

        public int elementIdentifierId { get; private set; }

        public string elementIdentifierName { get; private set; }

        public AxisRange axisRange { get; private set; }

        public AxisType axisType { get; private set; }

        public Pole axisContribution { get; private set; }

        public KeyCode keyCode { get; private set; }

        internal bool Invert { get; private set; }

        /// <summary>Takes over the binding described by <paramref name="assignment"/> (not its map id).</summary>
        internal void Apply(ElementAssignment assignment)
        {
            int elementId = assignment.ElementIdentifierId;
            KeyCode key = KeyCode.None;
            if (controllerMap.controllerType == ControllerType.Keyboard)
            {
                // A key identifies the keyboard element; its id is the key's value.
                if (assignment.KeyboardKey != KeyCode.None)
                {
                    elementId = (int)assignment.KeyboardKey;
                }
                key = elementId > 0 ? (KeyCode)elementId : KeyCode.None;
            }

            Controller controller = controllerMap.controller;
            bool known = elementId >= 0 && controller != null && controller.TryGetElement(elementId, out _);

            actionId = assignment.ActionId;
            elementType = assignment.ElementType;
            elementIdentifierId = known ? elementId : -1;
            elementIdentifierName = known ? controller.GetElementName(elementId) : "None";
            keyCode = known ? key : KeyCode.None;
            axisRange = assignment.AxisRange;
            axisContribution = assignment.AxisContribution;
            Invert = assignment.Invert;
            if (elementType == ControllerElementType.Button)
            {
                axisType = AxisType.None;
            }
            else
            {
                axisType = axisRange == AxisRange.Full ? AxisType.Normal : AxisType.Split;
            }
        }

        /// <summary>This binding as an assignment (element map id included).</summary>
        internal ElementAssignment ToAssignment()
        {
            ElementAssignment assignment = new ElementAssignment(controllerMap.controllerType, elementType, elementIdentifierId, axisRange, keyCode, ModifierKeyFlags.None, actionId, axisContribution, Invert);
            assignment.elementMapId = id;
            return assignment;
        }

        /// <summary>The value this binding gives its action for an element value.</summary>
        internal float Evaluate(float elementValue)
        {
            if (elementIdentifierId < 0)
            {
                return 0f;
            }

            float sign = axisContribution == Pole.Negative ? -1f : 1f;
            if (elementType == ControllerElementType.Button)
            {
                return elementValue > 0f ? sign : 0f;
            }
            if (axisType == AxisType.Split)
            {
                // Only the bound half of the axis counts, as a 0..1 amount.
                float part = axisRange == AxisRange.Negative ? Mathf.Max(-elementValue, 0f) : Mathf.Max(elementValue, 0f);
                return part * sign;
            }
            return (Invert ? -elementValue : elementValue) * sign;
        }
    }
}
