/*
 * Holding this tool puts the owner's crafter into farming state, and releasing it restores normal
 * state.
 */
using Prinelix.Crafting;

namespace Prinelix.Crafting
{
	public class Constructable_HOE : ConstructionObject
	{
		public override void Hold(bool holding)
		{
			base.Owner.Crafter.State = (holding ? CrafterState.FARMING : CrafterState.NORMAL);
			base.Hold(holding);
		}
	}
}
