/*
 * A player effect identified only by its Name.
 */
namespace Prinelix
{
    public interface IPlayerEffect
    {
        string Name { get; }
    }
}
