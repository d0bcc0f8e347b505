/*
 * Wraps a Plot component as a placeable construction that turns a held item into planting, hoe
 * clearing or watering, checked in that order. GetInteractionDescription runs similar checks, with
 * the hoe first, to pick a localization key for the prompt. Each successful action raises its
 * UnityEvent. A crop's creation adds its name as a display-name prefix, and clearing empties all
 * prefixes. The plot's state is saved and loaded as a nested "Plot" field, with errors logged
 * instead of thrown.
 */
using System;
using Prinelix.Utilities;
using Prinelix.Events;
using Prinelix.Serialization.Json;
using UnityEngine;
using UnityEngine.Events;

namespace Prinelix.Crafting
{
	[RequireComponent(typeof(Plot))]
	public class Farming_PLOT : ConstructionObject, IHaveAttribute
	{
		[Header("ATTRIBUTE")]
		[SerializeField]
		private IconType _type;

		[PREFAB_PROCESSOR_GetComponent]
		[SerializeField]
		private Plot _plot;

		[HideInInspector]
		public UnityEvent Planted;

		[HideInInspector]
		public UnityEvent Watered;

		[HideInInspector]
		public UnityEvent Cleared;

		public override string GetInteractionDescription(int playerId, IBase obj)
		{
			// A null or destroyed object gets no prompt.
			if (BravaNia.IsNullOrDestroyed(obj))
			{
				return string.Empty;
			}
			if (obj.CraftingType.InteractiveType == InteractiveType.TOOLS_HOE)
			{
				return "ITEM_INTERACTION_DESCRIPTION_CLEAR";
			}
			if (IsRefillable(obj))
			{
				InteractiveObject_FOOD interactiveObject_FOOD = obj as InteractiveObject_FOOD;
				// An empty container gets no watering prompt and falls through to the planting
				// check.
				if (interactiveObject_FOOD != null && interactiveObject_FOOD.Servings > 0)
				{
					return "ITEM_INTERACTION_DESCRIPTION_WATER";
				}
			}
			// The planting prompt appears only while the plot does not report Growing.
			if (!_plot.Growing)
			{
				Plantable component = obj.gameObject.GetComponent<Plantable>();
				if (component != null)
				{
					// Joins the key and the item's display name with a single space.
					return string.Format("{0} {1}", "ITEM_INTERACTION_DESCRIPTION_PLANT", obj.DisplayName);
				}
			}
			return string.Empty;
		}

		IconType IHaveAttribute.Type
		{
			get
			{
				return _type;
			}
		}

		float IHaveAttribute.GetValue()
		{
			// The attribute value is the plot's water level, normalized by Plot.
			return _plot.GetNormalizedWater();
		}

		protected override void Awake()
		{
			base.Awake();
			// Paired with the unsubscription in OnDestroy.
			_plot.CropCreated += Plot_CropCreated;
		}

		public override void OnDestroy()
		{
			if (_plot != null)
			{
				_plot.CropCreated -= Plot_CropCreated;
			}
			Planted = null;
			Watered = null;
			Cleared = null;
			base.OnDestroy();
		}

		private void Plot_CropCreated(string name)
		{
			DisplayNamePrefixes.AddOrIgnore(name + " - ");
		}

		public override bool InteractWithObject(IPlayer player, IBase obj)
		{
			// A Plantable item takes precedence over the hoe and water checks. A failed Plant
			// returns false and leaves the item in hand.
			Plantable component = obj.gameObject.GetComponent<Plantable>();
			if (component != null)
			{
				bool flag = _plot.Plant(component);
				if (flag)
				{
					EventManager.RaiseEvent(new CropPlantedEvent(base.transform.position, component.PlantType));
					// The seed is released and destroyed only after planting succeeded.
					player.Holder.ReleaseAndDestroy(obj as IPickupable);
					if (Planted != null)
					{
						Planted.Invoke();
					}
				}
				return flag;
			}
			// Here the hoe is matched by class, not by interactive type as in the prompt.
			if (obj is Constructable_HOE)
			{
				bool flag2 = _plot.ClearCrop();
				if (flag2)
				{
					DisplayNamePrefixes.Clear();
					if (Cleared != null)
					{
						Cleared.Invoke();
					}
				}
				return flag2;
			}
			if (IsRefillable(obj))
			{
				InteractiveObject_FOOD interactiveObject_FOOD = obj as InteractiveObject_FOOD;
				if (interactiveObject_FOOD != null && interactiveObject_FOOD.Servings > 0)
				{
					// Each watering adds one unit to the plot. A serving is consumed only when the
					// plot accepts it, e.g. 3 servings become 2.
					bool flag3 = _plot.WaterCrop(1);
					if (flag3)
					{
						interactiveObject_FOOD.Servings--;
						if (Watered != null)
						{
							Watered.Invoke();
						}
					}
					return flag3;
				}
				return false;
			}
			// Items that match no case fall back to the base interaction.
			return Interact(player);
		}

		public override void Place()
		{
			base.Place();
			_plot.Place();
		}

		private bool IsRefillable(IBase obj)
		{
			return obj.CraftingType.InteractiveType == InteractiveType.FOOD_WATER_BOTTLE || obj.CraftingType.InteractiveType == InteractiveType.FOOD_WATER_SKIN || obj.CraftingType.InteractiveType == InteractiveType.FOOD_COCONUT_FLASK;
		}

		public override JObject Save()
		{
			JObject json = base.Save();
			try
			{
				JObject jObject = _plot.Save();
				if (jObject != null)
				{
					// A null plot save adds no field, and Load then leaves the plot untouched.
					json.AddField("Plot", jObject);
				}
			}
			catch (Exception arg)
			{
				// Plot errors are logged so the base object data is still returned.
				Debug.LogError("Farming_PLOT::Save:: Error saving plot.\n" + arg);
			}
			return json;
		}

		public override void Load(JObject data)
		{
			base.Load(data);
			try
			{
				JObject field = data.GetField("Plot");
				if (field != null && !field.IsNull())
				{
					_plot.Load(field);
				}
			}
			catch (Exception arg)
			{
				Debug.LogError("Farming_PLOT::Load:: Error loading plot.\n" + arg);
			}
		}
	}
}
