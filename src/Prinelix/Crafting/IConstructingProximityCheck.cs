/*
 * Contract that takes a Constructing object, a ghost Transform and a distance, and returns a
 * boolean proximity result.
 */
using UnityEngine;

namespace Prinelix.Crafting
{
	public interface IConstructingProximityCheck
	{
		bool CheckProximity( Constructing constructing, Transform ghost, float distance );
	}
}
