/*
 * Creates an InteractiveObject_FOOD instance for a given PlantType.
 */
namespace Prinelix.Crafting
{
	public interface IFruitFactory
	{
		InteractiveObject_FOOD CreateFruit( PlantType type );
	}
}
