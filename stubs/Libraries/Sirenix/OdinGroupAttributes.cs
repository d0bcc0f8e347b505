// Stand-in for the Odin Inspector group attributes (Sirenix.OdinInspector): editor layout only, no effect at run time.
using System;

namespace Sirenix.OdinInspector
{
    /// <summary>Base of the attributes that put members in a named inspector group.</summary>
    [AttributeUsage(AttributeTargets.All, AllowMultiple = true, Inherited = true)]
    public abstract class PropertyGroupAttribute : Attribute
    {
        /// <summary>The group's path, e.g. "Parent/Child".</summary>
        public string GroupID;

        protected PropertyGroupAttribute(string groupId)
        {
            GroupID = groupId;
        }
    }

    /// <summary>Draws the members in a box.</summary>
    public class BoxGroupAttribute : PropertyGroupAttribute
    {
        public BoxGroupAttribute(string group) : base(group)
        {
        }
    }

    /// <summary>Draws the members under a title.</summary>
    public class TitleGroupAttribute : PropertyGroupAttribute
    {
        public string Title;
        public bool HorizontalLine = true;
        public bool BoldTitle = true;

        public TitleGroupAttribute(string title) : base(title)
        {
            Title = title;
        }
    }

    /// <summary>Draws the members one above the other.</summary>
    public class VerticalGroupAttribute : PropertyGroupAttribute
    {
        public float PaddingTop;
        public float PaddingBottom;

        public VerticalGroupAttribute(string groupId) : base(groupId)
        {
        }
    }

    /// <summary>Draws the members side by side.</summary>
    public class HorizontalGroupAttribute : PropertyGroupAttribute
    {
        public HorizontalGroupAttribute(string group) : base(group)
        {
        }
    }
}
