/*
 * Frees a cell object; contravariant T lets a base-type freer also accept derived types.
 */
namespace Prinelix
{
    public interface IFreeCellObjects<in T> where T : ICellObject
    {
        void FreeCellObject(T obj);
    }
}
