/*
 * Base radial-menu model holding one TData value, with subclasses supplying the display name and
 * description.
 */
namespace Prinelix.UI
{
    public abstract class Data<TData> : IRadialMenuModel
    {
        public TData Value = default;

        public abstract string GetDisplayName();
        public abstract string GetDescription();
    }
}
