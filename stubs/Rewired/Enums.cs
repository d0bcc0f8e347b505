// Stand-in for the Rewired enums (Rewired input library): controller, element, axis and event kinds.
namespace Rewired
{
    /// <summary>Kind of input device.</summary>
    public enum ControllerType
    {
        Keyboard = 0,
        Mouse = 1,
        Joystick = 2
    }

    /// <summary>Kind of element on a controller.</summary>
    public enum ControllerElementType
    {
        Axis = 0,
        Button = 1
    }

    /// <summary>Part of an axis that an element map uses.</summary>
    public enum AxisRange
    {
        Full = 0,
        Positive = 1,
        Negative = 2
    }

    /// <summary>How an element drives an axis action: not an axis, whole axis, or one half.</summary>
    public enum AxisType
    {
        None = 0,
        Normal = 1,
        Split = 2
    }

    /// <summary>Direction in which an element contributes to its action.</summary>
    public enum Pole
    {
        Positive = 0,
        Negative = 1
    }

    /// <summary>Keyboard modifier keys held with a key.</summary>
    [System.Flags]
    public enum ModifierKeyFlags
    {
        None = 0
    }

    /// <summary>Whether an action is a button or an axis.</summary>
    public enum InputActionType
    {
        Axis = 0,
        Button = 1
    }

    /// <summary>The input event on which an input event delegate is called.</summary>
    public enum InputActionEventType
    {
        ButtonJustPressed = 0,
        ButtonJustReleased = 1,
        ButtonRepeating = 2
    }

    /// <summary>The update loop in which input event delegates are called.</summary>
    public enum UpdateLoopType
    {
        Update = 0
    }
}
