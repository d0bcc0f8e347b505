// Stand-in for the Odin Inspector display attributes (Sirenix.OdinInspector): editor only, no effect at run time.
using System;

namespace Sirenix.OdinInspector
{
    /// <summary>Shows a member in the inspector even when it is not serialized.</summary>
    public class ShowInInspectorAttribute : Attribute
    {
    }

    /// <summary>Draws the member with another label.</summary>
    public class LabelTextAttribute : Attribute
    {
        public LabelTextAttribute(string text)
        {
        }
    }

    /// <summary>Draws the member without a label.</summary>
    public class HideLabelAttribute : Attribute
    {
    }

    /// <summary>Draws the member without letting it be edited.</summary>
    public class ReadOnlyAttribute : Attribute
    {
    }

    /// <summary>Adds space above the member.</summary>
    public class PropertySpaceAttribute : Attribute
    {
    }

    /// <summary>Sets where the member is drawn among the others.</summary>
    public class PropertyOrderAttribute : Attribute
    {
        public PropertyOrderAttribute(float order)
        {
        }
    }

    /// <summary>Tints the member with the colour that the named member gives.</summary>
    public class GUIColorAttribute : Attribute
    {
        public GUIColorAttribute(string getColor)
        {
        }
    }

    /// <summary>Kinds of message box.</summary>
    public enum InfoMessageType
    {
        Warning,
    }

    /// <summary>Draws a message box above the member.</summary>
    [AttributeUsage(AttributeTargets.All, AllowMultiple = true, Inherited = true)]
    public class InfoBoxAttribute : Attribute
    {
        public InfoBoxAttribute(string message, InfoMessageType infoMessageType)
        {
        }
    }

    /// <summary>Draws a button that calls the method.</summary>
    public class ButtonAttribute : Attribute
    {
    }

    /// <summary>Keeps the value at or above a minimum in the inspector.</summary>
    public class MinValueAttribute : Attribute
    {
        public MinValueAttribute(double minValue)
        {
        }
    }

    /// <summary>Calls the named method when the value is changed in the inspector.</summary>
    [AttributeUsage(AttributeTargets.All, AllowMultiple = true, Inherited = true)]
    public class OnValueChangedAttribute : Attribute
    {
        public OnValueChangedAttribute(string methodName)
        {
        }
    }

    /// <summary>Draws a type's members inline instead of in a foldout.</summary>
    public class InlinePropertyAttribute : Attribute
    {
    }
}
