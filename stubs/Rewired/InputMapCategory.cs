// Stand-in for Rewired.InputMapCategory (Rewired input library): a controller map category.
namespace Rewired
{
    /// <summary>A category of controller maps (maps are enabled and disabled by category).</summary>
    public sealed class InputMapCategory : InputCategory
    {
        internal InputMapCategory(int id, string name, bool userAssignable)
            : base(id, name, userAssignable)
        {
        }
    }
}
