/*
 * Four selection states; Normal is zero, so it is the default.
 */
namespace Prinelix.UI {

    public enum SelectionState { Normal, Highlighted, Pressed, Disabled }

}
