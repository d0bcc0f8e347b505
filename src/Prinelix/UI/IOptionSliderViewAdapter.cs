/*
 * Merges the option widget and slider contracts and adds Refresh; both bases declare a Text
 * property.
 */
namespace Prinelix.UI {

	public interface IOptionSliderViewAdapter : IOptionWidgetViewAdapter, ISliderViewAdapter {
        void Refresh();
    }

}
