// Stand-in for the Odin Inspector show/hide attributes (Sirenix.OdinInspector): editor only, no effect at run time.
using System;

namespace Sirenix.OdinInspector
{
    /// <summary>Shows the member in the inspector only when the named member is true (or equals a value).</summary>
    [AttributeUsage(AttributeTargets.All, AllowMultiple = true, Inherited = true)]
    public class ShowIfAttribute : Attribute
    {
        public string MemberName;
        public object Value;

        public ShowIfAttribute(string memberName)
        {
            MemberName = memberName;
        }

        public ShowIfAttribute(string memberName, object optionalValue)
        {
            MemberName = memberName;
            Value = optionalValue;
        }
    }

    /// <summary>Hides the member in the inspector when the named member is true.</summary>
    [AttributeUsage(AttributeTargets.All, AllowMultiple = true, Inherited = true)]
    public class HideIfAttribute : Attribute
    {
        public string MemberName;

        public HideIfAttribute(string memberName)
        {
            MemberName = memberName;
        }
    }
}
