using System;
using UnityEngine;

namespace Prinelix.Crafting
{
	/// <summary>
	/// A stand-in model shown in the player's hand during an animation (a knife while skinning, a
	/// paddle while paddling), for one crafting type.
	/// </summary>
	[Serializable]
	public class ItemProxy
	{
		[SerializeField]
		private CraftingType	_craftingType;
		[SerializeField]
		private GameObject		_proxy;

		public CraftingType		CraftingType	{ get { return _craftingType; } }
		public GameObject		Proxy			{ get { return _proxy; } }
	}
}
