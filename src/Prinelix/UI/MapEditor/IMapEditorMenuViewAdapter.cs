/*
 * Map editor menu view with resume, save and quit label buttons and a label for the map title.
 */
namespace Prinelix.UI.MapEditor {

    public interface IMapEditorMenuViewAdapter : IViewAdapter {
        ILabelButtonViewAdapter ResumeButton { get; }
        ILabelButtonViewAdapter SaveButton { get; }
        ILabelButtonViewAdapter QuitButton { get; }

        ILabelViewAdapter MapTitleLabel { get; }
    }

}
