/*
 * Generic delegate whose only argument is a sender of type T.
 */
namespace Prinelix
{
    public delegate void AttachableEventHandler<T>(T sender);
}
