/// <summary>
/// Exposes UsingConstraints as UsingConstraint flags, a combinable set of Floating and Underwater.
/// </summary>
public interface IPlayerController
{
    UsingConstraint UsingConstraints { get; }
}
