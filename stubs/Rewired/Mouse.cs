// Stand-in for Rewired.Mouse (Rewired input library): the mouse with its axes and buttons.
using System;

namespace Rewired
{
    /// <summary>The mouse: three axes (horizontal, vertical, wheel) then five buttons.</summary>
    public sealed class Mouse : Controller
    {
        private static readonly ElementInfo[] _elements =
        {
            new ElementInfo(0, "Mouse Horizontal", ControllerElementType.Axis),
            new ElementInfo(1, "Mouse Vertical", ControllerElementType.Axis),
            new ElementInfo(2, "Mouse Wheel", ControllerElementType.Axis),
            new ElementInfo(3, "Left Mouse Button", ControllerElementType.Button),
            new ElementInfo(4, "Right Mouse Button", ControllerElementType.Button),
            new ElementInfo(5, "Mouse Button 3", ControllerElementType.Button),
            new ElementInfo(6, "Mouse Button 4", ControllerElementType.Button),
            new ElementInfo(7, "Mouse Button 5", ControllerElementType.Button)
        };

        internal Mouse(Guid deviceInstanceGuid)
            : base(0, "Mouse", ControllerType.Mouse, deviceInstanceGuid, Guid.Empty)
        {
        }

        internal override bool TryGetElement(int elementIdentifierId, out ElementInfo element)
        {
            if (elementIdentifierId >= 0 && elementIdentifierId < _elements.Length)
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
    }
}
