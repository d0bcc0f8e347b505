using UnityEngine;

namespace Prinelix.Crafting
{
	/// <summary>
	/// Reports the ghost as too close when another built piece of the same interactive type
	/// stands within the given distance of it; the crafter then refuses the placement.
	/// </summary>
	public class DefaultConstructingProximityCheck : IConstructingProximityCheck
	{
		public bool CheckProximity( Constructing constructing, Transform ghost, float distance )
		{
			Constructing[] placed = Object.FindObjectsOfType<Constructing>();
			for( int i = 0; i < placed.Length; i++ )
			{
				Constructing other = placed[i];
				if( other == constructing || other.CraftingType.InteractiveType != constructing.CraftingType.InteractiveType )
				{
					continue;
				}

				if( ( other.transform.position - ghost.position ).magnitude < distance )
				{
					return true;
				}
			}

			return false;
		}
	}
}
