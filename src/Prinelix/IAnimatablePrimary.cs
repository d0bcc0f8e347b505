/*
 * Exposes idle and primary animations and checks whether primary use applies to an object.
 */
namespace Prinelix
{
    public interface IAnimatablePrimary
    {
        AnimationType Idle { get; }
        AnimationType Primary { get; }
        AnimationType PrimaryOnObject { get; }

        bool ValidatePrimary(IBase obj);
    }
}
