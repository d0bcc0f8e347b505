/*
 * Generic provider that returns an ISlotStorage with the same stored element type it is
 * parameterised with.
 */
namespace Prinelix.Crafting
{
	public interface ISlotStorageProvider< TStoredType >
	{
		ISlotStorage< TStoredType > GetSlotStorage();
	}
}
