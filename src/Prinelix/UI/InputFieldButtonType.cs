/*
 * Two button kinds, Add or ReassignOrRemove; Add is zero and the default.
 */
namespace Prinelix.UI {

    public enum InputFieldButtonType { Add, ReassignOrRemove }

}
