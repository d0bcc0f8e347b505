/*
 * Delegate that receives the IBase raising an action plus that action's data.
 */
namespace Prinelix
{
    public delegate void BaseActionEventHandler(IBase sender, IBaseActionEventData data);
}
