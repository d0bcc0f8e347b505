/*
 * Exposes secondary idle and action animations and checks whether secondary use applies to an
 * object.
 */
namespace Prinelix
{
    public interface IAnimatableSecondary
    {
        AnimationType SecondaryIdle { get; }
        AnimationType Secondary { get; }

        bool ValidateSecondary(IBase obj);
    }
}
