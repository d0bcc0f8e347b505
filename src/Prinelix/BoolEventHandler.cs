/*
 * Callback signature for events that pass a single boolean value.
 */
namespace Prinelix
{
    public delegate void BoolEventHandler(bool value);
}
