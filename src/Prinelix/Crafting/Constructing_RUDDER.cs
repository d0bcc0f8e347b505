/*
 * A vehicle construction whose Interact forwards to Constructing_VEHICLE and returns its result.
 */
using UnityEngine;
using Prinelix.Serialization.Json;
using Prinelix.UI;

namespace Prinelix.Crafting
{
	public class Constructing_RUDDER : Constructing_VEHICLE
	{
		public override bool Interact(IPlayer player)
		{
			bool success = base.Interact(player);

			return success;
		}
	}
}
