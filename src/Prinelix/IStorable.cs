/*
 * An item that can be stored, with a bool result, and later released.
 */
namespace Prinelix
{
    public interface IStorable
    {
        bool Store();
        void Release();
    }
}
