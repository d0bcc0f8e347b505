/*
 * A selectable option widget with settable Text and a tooltip string getter.
 */
namespace Prinelix.UI {

    public interface IOptionWidgetViewAdapter : ISelectableViewAdapter {
        string Text { get; set; }

        string GetTooltip();
    }

}
