/*
 * Exposes an object's Smoking instance.
 */
namespace Prinelix
{
    public interface ISmokable
    {
        Smoking Smoking { get; }
    }
}
