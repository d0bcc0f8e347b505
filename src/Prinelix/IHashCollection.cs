/*
 * Tests whether an integer hash is present in a collection.
 */
namespace Prinelix
{
    public interface IHashCollection
    {
        bool HasHash(int hash);
    }
}
