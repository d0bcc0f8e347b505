/*
 * A category header that exposes its transform, a label, an elements container and a settable
 * integer Id.
 */
namespace Prinelix.UI {

    public interface IOptionCategoryHeader {
        UnityEngine.Transform transform { get; }
        ILabelViewAdapter Label { get; }
        UnityEngine.Transform ElementsContainer { get; }
        int Id { get; set; }
    }

}
