using UnityEngine;

namespace Prinelix.Crafting
{
	/// <summary>
	/// Proximity check for pieces that may be built anywhere: never too close.
	/// </summary>
	public class NoConstructingProximityCheck : IConstructingProximityCheck
	{
		public bool CheckProximity( Constructing constructing, Transform ghost, float distance )
		{
			return false;
		}
	}
}
