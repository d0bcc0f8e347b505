/*
 * An IDragger that never holds a draggable, with a freely settable CanDrag.
 */
namespace Prinelix.Crafting
{
	public class NullDragger : IDragger
	{
		public bool CanDrag { get;set; }
		public IDraggable Draggable { get { return null; } }
	}
}
