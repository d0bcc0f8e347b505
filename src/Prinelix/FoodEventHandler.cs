/*
 * Callback signature for events that hand over one InteractiveObject_FOOD instance.
 */
namespace Prinelix
{
    public delegate void FoodEventHandler(InteractiveObject_FOOD food);
}
