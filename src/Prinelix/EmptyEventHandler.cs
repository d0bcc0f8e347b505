/*
 * Callback signature for events that carry no arguments and return nothing.
 */
namespace Prinelix
{
    public delegate void EmptyEventHandler();
}
