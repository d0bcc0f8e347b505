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
        public string Text;

        public LabelTextAttribute(string text)
        {
            Text = text;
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
        public float Order;

        public PropertyOrderAttribute(float order)
        {
            Order = order;
        }
    }

    /// <summary>Tints the member with the colour that the named member gives.</summary>
    public class GUIColorAttribute : Attribute
    {
        public string GetColor;

        public GUIColorAttribute(string getColor)
        {
            GetColor = getColor;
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
        public string Message;
        public InfoMessageType InfoMessageType;

        public InfoBoxAttribute(string message, InfoMessageType infoMessageType)
        {
            Message = message;
            InfoMessageType = infoMessageType;
        }
    }

    /// <summary>Draws a button that calls the method.</summary>
    public class ButtonAttribute : Attribute
    {
    }

    /// <summary>Keeps the value at or above a minimum in the inspector.</summary>
    public class MinValueAttribute : Attribute
    {
        public double MinValue;

        public MinValueAttribute(double minValue)
        {
            MinValue = minValue;
        }
    }

    /// <summary>Calls the named method when the value is changed in the inspector.</summary>
    [AttributeUsage(AttributeTargets.All, AllowMultiple = true, Inherited = true)]
    public class OnValueChangedAttribute : Attribute
    {
        public string MethodName;

        public OnValueChangedAttribute(string methodName)
        {
            MethodName = methodName;
        }
    }

    /// <summary>Draws a type's members inline instead of in a foldout.</summary>
    public class InlinePropertyAttribute : Attribute
    {
    }
}
