/*
 * The options menu view exposes a scrollbar and seven buttons for the categories, back and apply.
 * It creates a category header for a given panel, has a call that destroys category headers, and
 * shows a tooltip string.
 */
namespace Prinelix.UI {

    public interface IOptionsMenuViewAdapter : IViewAdapter {
        IScrollbarViewAdapter Scrollbar { get; }

        IButtonViewAdapter GeneralButton { get; }
        IButtonViewAdapter GraphicsButton { get; }
        IButtonViewAdapter AudioButton { get; }
        IButtonViewAdapter InputButton { get; }
        IButtonViewAdapter AboutButton { get; }
        IButtonViewAdapter BackButton { get; }
        IButtonViewAdapter ApplyButton { get; }

        IOptionCategoryHeader CreateOptionCategoryHeader(IOptionPanel panel);
        void DestroyOptionCategoryHeaders();
        void SetTooltip(string tooltip);
    }

}
