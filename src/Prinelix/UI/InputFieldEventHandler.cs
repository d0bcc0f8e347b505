/*
 * Delegate type for handlers that receive one string value and return nothing.
 */
namespace Prinelix.UI {

    public delegate void InputFieldEventHandler(string value);

}
