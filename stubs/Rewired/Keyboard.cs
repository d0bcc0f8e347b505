// Stand-in for Rewired.Keyboard (Rewired input library): the keyboard, one element per UnityEngine.KeyCode.
using System;
using UnityEngine;

namespace Rewired
{
    /// <summary>The keyboard. Each key is a button element whose id is its <see cref="KeyCode"/> value.</summary>
    public sealed class Keyboard : Controller
    {
        internal Keyboard(Guid deviceInstanceGuid)
            : base(0, "Keyboard", ControllerType.Keyboard, deviceInstanceGuid, Guid.Empty)
        {
        }

        internal override bool TryGetElement(int elementIdentifierId, out ElementInfo element)
        {
            if (elementIdentifierId <= 0)
            {
                element = default;
                return false;
            }
            element = new ElementInfo(elementIdentifierId, ((KeyCode)elementIdentifierId).ToString(), ControllerElementType.Button);
            return true;
        }

        internal override bool TryGetElement(string elementName, out ElementInfo element)
        {
            if (Enum.TryParse(elementName, true, out KeyCode key) && key != KeyCode.None)
            {
                return TryGetElement((int)key, out element);
            }
            element = default;
            return false;
        }

        /// <summary>True for Shift, Control, Alt and Command keys.</summary>
        internal static bool IsModifierKey(KeyCode key)
        {
            switch (key.ToString())
            {
                case "LeftShift":
                case "RightShift":
                case "LeftControl":
                case "RightControl":
                case "LeftAlt":
                case "RightAlt":
                case "AltGr":
                case "LeftCommand":
                case "RightCommand":
                case "LeftApple":
                case "RightApple":
                case "LeftWindows":
                case "RightWindows":
                    return true;
                default:
                    return false;
            }
        }
    }
}
