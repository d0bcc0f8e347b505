// Stand-in for Rewired.Dev.ActionIdFieldInfoAttribute (Rewired input library): marks an action id constant.
using System;

namespace Rewired.Dev
{
    /// <summary>Describes a constant that holds a Rewired action id (editor information only).</summary>
    [AttributeUsage(AttributeTargets.Field, AllowMultiple = false)]
    public sealed class ActionIdFieldInfoAttribute : Attribute
    {
        public string categoryName;
        public string friendlyName;
    }
}
