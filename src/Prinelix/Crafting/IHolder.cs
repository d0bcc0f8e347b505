/*
 * Raises PickedUp and Dropped events, each carrying the IPickupable involved.
 */
using System;

namespace Prinelix.Crafting
{
	public interface IHolder
	{
		event Action< IPickupable > PickedUp;
		event Action< IPickupable > Dropped;
	}
}
