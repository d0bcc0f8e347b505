// Stand-in for the Odin Inspector show/hide attributes (Sirenix.OdinInspector): editor only, no effect at run time.
using System;

namespace Sirenix.OdinInspector
{
    /// <summary>Shows the member in the inspector only when the named member is true (or equals a value).</summary>
    [AttributeUsage(AttributeTargets.All, AllowMultiple = true, Inherited = true)]
    public class ShowIfAttribute : Attribute
    {
        public ShowIfAttribute(string memberName)
        {
        }

        public ShowIfAttribute(string memberName, object optionalValue)
        {
        }
    }

    /// <summary>Hides the member in the inspector when the named member is true.</summary>
    [AttributeUsage(AttributeTargets.All, AllowMultiple = true, Inherited = true)]
    public class HideIfAttribute : Attribute
    {
        public HideIfAttribute(string memberName)
        {
        }
    }
}
