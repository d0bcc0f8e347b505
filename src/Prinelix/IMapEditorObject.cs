/*
 * Callback hook named for when a custom map is loaded.
 */
namespace Prinelix
{
    public interface IMapEditorObject
    {
        void OnCustomMapLoaded();
    }
}
