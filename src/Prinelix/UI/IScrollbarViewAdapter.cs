/*
 * A view with a settable float scrollbar Value.
 */
namespace Prinelix.UI {

    public interface IScrollbarViewAdapter : IViewAdapter {
        float Value { get; set; }

    }

}
