/*
 * Factory that builds a cell object of type T from a prefab.
 */
namespace Prinelix
{
    public interface ICreateCellObjects<T> where T : ICellObject
    {
        T CreateCellObject(T prefab);
    }
}
