/*
 * A structure that assembles a gyrocopter. Once every connector of every piece is no longer valid,
 * it spawns the gyrocopter prefab at its own position and rotation, raises an achievement and
 * destroys itself.
 */
using System.Linq;
using Prinelix.Events;
using Prinelix.Utilities;
using UnityEngine;

namespace Prinelix.Crafting
{
	public class Construction_STRUCTURE_GYRO : Construction_STRUCTURE, ISelectable, IHaveAttribute, IBase
	{
		[PREFAB_PROCESSOR_GetComponent]
		[SerializeField]
		private Selecting _selecting;

		[SerializeField]
		private GameObject _gyrocopterPrefab;

		[SerializeField]
		private int _piecesRequired;

		[Header("ATTRIBUTE")]
		[SerializeField]
		private IconType _type;

		public Selecting Selecting => _selecting;

		public IconType Type => _type;

		float IHaveAttribute.GetValue()
		{
			// Progress ratio; for example, 3 pieces of 6 required gives 0.5.
			return (float)base.Constructions.Count / (float)_piecesRequired;
		}

		public override void AddConstruction(Constructing constructing)
		{
			base.AddConstruction(constructing);
			bool num = base.Constructions.All((Constructing construction) => construction.MyConnectors.All((Connector connector) => !connector.IsValid));
			if (!num)
			{
				return;
			}
			GameObject obj = Object.Instantiate(_gyrocopterPrefab);
			obj.transform.position = transform.position;
			obj.transform.rotation = transform.rotation;
			EventManager.RaiseEvent(new AchievementUnlockEvent(EAchievement.DA_VINCI, transform.position));
			BravaNia.Destroy(base.gameObject);
		}

		public override void Recenter()
		{
			if (LevelLoader.IsLoading())
			{
				return;
			}
			Vector3 zero = Vector3.zero;
			for (int i = 0; i < base.Constructions.Count; i++)
			{
				zero += base.Constructions[i].transform.position;
				base.Constructions[i].transform.parent = null;
			}
			zero /= (float)base.Constructions.Count;
			transform.position = zero;
			for (int j = 0; j < base.Constructions.Count; j++)
			{
				base.Constructions[j].transform.parent = transform;
			}
		}
	}
}
