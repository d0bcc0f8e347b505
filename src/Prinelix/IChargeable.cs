/*
 * A useable, reloadable item with a three-step secondary action (Pre, Use, Post) and Charged and
 * UsedSecondary events.
 */
namespace Prinelix
{
    public interface IChargeable : IUseable, IReloadable, IAnimatableSecondary
    {
        bool CanUseSecondary { get; set; }

        void PreSecondary();
        void UseSecondary();
        void PostSecondary();

        BaseActionUnityEvent Charged { get; }
        BaseActionUnityEvent UsedSecondary { get; }
    }
}
