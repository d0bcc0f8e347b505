using System;
using UnityEngine;

namespace Prinelix.Crafting
{
	/// <summary>
	/// The hand proxies of a player, looked up by crafting type.
	/// </summary>
	[Serializable]
	public class ItemProxies
	{
		[SerializeField]
		private ItemProxy[]		_proxies	=	new ItemProxy[0];

		/// <summary>
		/// The proxy object for the type, or null when the player has none.
		/// </summary>
		public GameObject GetProxy(CraftingType craftingType)
		{
			foreach (ItemProxy proxy in _proxies)
			{
				if (proxy.CraftingType.Equals(craftingType))
					return proxy.Proxy;
			}
			return null;
		}
	}
}
