// Stand-in for Rewired.ElementAssignment (Rewired input library): what to bind an element map to.
using UnityEngine;

namespace Rewired
{
    /// <summary>
    /// Describes a binding: which element (by id, or by key for the keyboard) drives which action
    /// and how. <see cref="elementMapId"/> names the element map to replace.
    /// </summary>
    public struct ElementAssignment
    {
        internal ControllerType Type;
        internal ControllerElementType ElementType;
        internal int ElementIdentifierId;
        internal AxisRange AxisRange;
        internal KeyCode KeyboardKey;
        internal ModifierKeyFlags ModifierKeyFlags;
        internal int ActionId;
        internal Pole AxisContribution;
        internal bool Invert;
        public int elementMapId;

        public ElementAssignment(ControllerType controllerType, ControllerElementType elementType, int elementIdentifierId, AxisRange axisRange, KeyCode keyboardKey, ModifierKeyFlags modifierKeyFlags, int actionId, Pole axisContribution, bool invert)
        {
            Type = controllerType;
            ElementType = elementType;
            ElementIdentifierId = elementIdentifierId;
            AxisRange = axisRange;
            KeyboardKey = keyboardKey;
            ModifierKeyFlags = modifierKeyFlags;
            ActionId = actionId;
            AxisContribution = axisContribution;
            Invert = invert;
            elementMapId = -1;
        }
    }
}
