// Stand-in for Rewired.InputCategory (Rewired input library): an action category.
namespace Rewired
{
    /// <summary>A category of actions from the configuration the host set up.</summary>
    public class InputCategory
    {
        internal InputCategory(int id, string name, bool userAssignable)
        {
            this.id = id;
            this.name = name;
            UserAssignable = userAssignable;
        }

        public int id { get; }

        public string name { get; }

        internal bool UserAssignable { get; }
    }
}
