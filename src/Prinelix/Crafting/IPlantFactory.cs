/*
 * Creates a Plant for a PlantType, and destroys a Plant that is passed to it.
 */
namespace Prinelix.Crafting
{
	public interface IPlantFactory
	{
		Plant CreatePlant( PlantType type );

		void DestroyPlant( Plant plant );
	}
}
