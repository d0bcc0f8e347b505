/*
 * Callback signature for events that pass a single float value.
 */
namespace Prinelix
{
    public delegate void FloatEventHandler(float value);
}
