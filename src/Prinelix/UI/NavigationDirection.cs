/*
 * Four navigation directions; Left is zero, so it is the default.
 */
namespace Prinelix.UI {

    public enum NavigationDirection { Left, Right, Up, Down }

}
