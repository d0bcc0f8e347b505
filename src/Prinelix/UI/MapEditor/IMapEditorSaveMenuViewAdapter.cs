/*
 * Save menu view that offers save and back label buttons, name and description input fields, and a
 * preview image adapter.
 */
namespace Prinelix.UI.MapEditor {

    public interface IMapEditorSaveMenuViewAdapter : IViewAdapter {
        ILabelButtonViewAdapter SaveButton { get; }
        ILabelButtonViewAdapter BackButton { get; }

        IInputFieldViewAdapter NameInputField { get; }
        IInputFieldViewAdapter DescriptionInputField { get; }
        IImageViewAdapter PreviewImage { get; }
    }

}
