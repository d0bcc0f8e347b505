/*
 * An item with primary animations that can be used alone or on another object. It reports whether
 * it is single-use and its using constraints, describes its use, and raises Used.
 */
namespace Prinelix
{
    public interface IUseable : IAnimatablePrimary, IBase
    {
        bool CanUse { get; set; }
        bool CanUseOnObjects { get; set; }
        bool SingleUse { get; }
        UsingConstraint UsingConstraints { get; }

        void Use();
        void UseOnObject(IBase obj);
        string GetUsingDescription(IBase obj);

        BaseActionUnityEvent Used { get; }
    }
}
