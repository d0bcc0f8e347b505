/*
 * Pairs a SelectableBase with a filled image adapter for one radial element.
 */
namespace Prinelix.UI {

    public interface IRadialMenuElementViewAdapter {
        SelectableBase Selectable { get; }
        IFilledImageViewAdapter Image { get; }

    }

}
