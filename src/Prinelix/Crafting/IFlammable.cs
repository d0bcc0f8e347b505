/*
 * Extends IBase with a read-only flag that reports whether the object is burning.
 */
namespace Prinelix.Crafting
{
	public interface IFlammable : IBase
	{
		bool IsBurning { get; }
	}
}
