/*
 * Tags an item as plantable and carries the plant type it grows.
 */
using UnityEngine;

namespace Prinelix.Crafting
{
	public class Plantable : MonoBehaviour
	{
		[SerializeField]
		private PlantType _plantType;

		public PlantType PlantType
		{
			get
			{
				return _plantType;
			}
		}
	}
}
