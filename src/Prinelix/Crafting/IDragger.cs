/*
 * Exposes a settable CanDrag flag next to the IDraggable tied to this dragger.
 */
namespace Prinelix.Crafting
{
	public interface IDragger
	{
		bool CanDrag { get; set; }
		IDraggable Draggable { get; }
	}
}
