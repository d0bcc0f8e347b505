/*
 * Groups constructed pieces under one parent object with a rigidbody. Pieces are added to and
 * removed from a list, and the object destroys itself once the list is empty after a removal.
 * Saving records each piece by reference id. Loading resolves those ids in a deferred step and
 * reparents the pieces it finds.
 */
using System.Collections.Generic;
using System.Linq;
using Prinelix.Serialization.Json;
using Prinelix.Utilities;
using UnityEngine;

namespace Prinelix.Crafting
{
	public class Construction_STRUCTURE : BaseObject
	{
		[PREFAB_PROCESSOR_GetComponent]
		[SerializeField]
		private Rigidbody _rigidbody;

		private List<Constructing> _constructions = new List<Constructing>();

		public IList<Constructing> Constructions => _constructions;

		public Rigidbody rigidbody => _rigidbody;

		public virtual void AddConstruction(Constructing constructing)
		{
			_constructions.Add(constructing);
		}

		public void RemoveConstruction(Constructing constructing)
		{
			_constructions.Remove(constructing);
			if (_constructions.Count == 0)
			{
				BravaNia.Destroy(base.gameObject);
			}
		}

		public TConstruction GetConstruction<TConstruction>() where TConstruction : Constructing
		{
			// Matches the exact type, so subclasses of TConstruction are not found; returns null
			// when nothing matches.
			return _constructions.FirstOrDefault((Constructing construction) => construction.GetType() == typeof(TConstruction)) as TConstruction;
		}

		public virtual void Recenter()
		{
		}

		public override JObject Save()
		{
			JObject jObject = base.Save();
			JObject jObject2 = new JObject();
			for (int i = 0; i < _constructions.Count; i++)
			{
				Constructing constructing = _constructions[i];
				// The index prefix keeps keys distinct when pieces share a name, for example
				// [0]Floor and [1]Floor.
				jObject2.AddField("[" + i + "]" + constructing.name, constructing.ReferenceId);
			}
			jObject.AddField("Constructions", jObject2);
			return jObject;
		}

		public override void Load(JObject data)
		{
			base.Load(data);
			JObject constructionsData = data.GetField("Constructions");
			if (constructionsData == null || constructionsData.IsNull())
			{
				return;
			}
			// Deferred so that the referenced pieces are loaded before the lookup; the structure's
			// sibling index is passed to the ranged search.
			LevelLoader.CurrentLoader.DeferredLoading.Add(delegate
			{
				for (int i = 0; i < constructionsData.Children.Count; i++)
				{
					JObject jObject = constructionsData.Children[i];
					string value = jObject.GetValue<string>();
					Constructing constructing = ZoneUtilities.FindObjectRanged<Constructing>(LevelLoader.Instance.LoadingZones, value, transform.GetSiblingIndex());
					if ((bool)constructing)
					{
						constructing.Structure = this;
						constructing.TransformParent = transform;
						constructing.transform.parent = transform;
						constructing.transform.localPosition = constructing.Pos;
						constructing.transform.localRotation = constructing.Rot;
						constructing.transform.localScale = Vector3.one;
						// Goes through the virtual AddConstruction, so subclass hooks also run
						// during load.
						AddConstruction(constructing);
					}
				}
			});
		}
	}
}
