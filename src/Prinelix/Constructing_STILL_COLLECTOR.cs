/*
 * Holds the still's water, up to four units, and lets players drink it or fill containers with it.
 * Drinking, whether empty-handed or holding an unsuitable item, uses one unit to hydrate the
 * player. A water bottle, water skin or coconut flask instead gains one serving per unit. Refill
 * adds water in whole units, capped at the free space, and only the water count is saved.
 */
using Prinelix.Crafting;
using Prinelix.UI;
using Prinelix.Utilities;
using Prinelix.Events;
using Prinelix.Serialization;
using UnityEngine;
using UnityEngine.Events;
using Prinelix.Serialization.Json;
using Prinelix.Obfuscated.Users;

namespace Prinelix
{
	public class Constructing_STILL_COLLECTOR : MonoBehaviour, IInteractable, ISelectable, ISaveable, IHaveAttribute
	{
		/// <summary>
		/// Capacity in units; the still reads it through MaxWater to pause burning once the
		/// collector is full.
		/// </summary>
		private const int MAX_WATER = 4;
		
		[PREFAB_PROCESSOR_GetComponent]
		[SerializeField]
		private Selecting _selecting;
		
		[HeaderAttribute("ATTRIBUTE")]
		[SerializeField]
		private IconType _type;

		private int _water;
		
		public DamageUnityEvent Damaged;
		public UnityEvent Drank;
		
		public CraftingType CraftingType { get; } = new CraftingType(AttributeType.None, InteractiveType.CRAFTING_WATER_STILL_COLLECTOR);

		public bool CanInteract {get; set;} = true;
		
		public Constructing_STILL_COLLECTOR()
		{
		}
		
		public int MaxWater
		{
			get
			{
				return MAX_WATER;
			}
		}
		
		public Selecting Selecting
		{
			get
			{
				return _selecting;
			}
		}

		IconType IHaveAttribute.Type { get { return _type; } }

		/// <summary>
		/// Fill fraction, for example 3 of 4 units gives 0.75.
		/// </summary>
		float IHaveAttribute.GetValue()
		{
			return _water / (float)MAX_WATER;
		}
		
		public int Water
		{
			get
			{
				return _water;
			}
		}
		
		public string GetInteractionDescription(int playerId, IBase obj)
		{
			if (obj.IsNullOrDestroyed())
			{
				return "ITEM_INTERACTION_DESCRIPTION_DRINK";
			}
			
			if (IsRefillable(obj))
			{
				return "ITEM_INTERACTION_DESCRIPTION_COLLECT";
			}
			
			return "ITEM_INTERACTION_DESCRIPTION_DRINK";
		}
		
		private string _displayName = string.Empty;
		
		public string DisplayName
		{
			get
			{
				// Built from CraftingType on first use and cached afterwards.
				if (string.IsNullOrEmpty(_displayName))
				{
					_displayName = CraftingType.ToString();
				}
				
				return _displayName;
			}
		}
		
		public bool CanParent { get; set; }
		public Transform TransformParent { get; set; }
		
		public RaycastMode RaycastMode { get; }
		public bool IsDamageable => true;

		private void OnDestroy()
		{
			Damaged.RemoveAllListeners();
			Damaged = null;
			
			Drank = null;
		}
		
		public void Damage(float damage, IBase damager)
		{
			Damaged?.Invoke(new DamageUnityEventArgs(damage, damager));
		}
		
		public void Destroy()
		{

		}
		
		public void Parent()
		{

		}
		
		public bool Interact(IPlayer player)
		{
			// An empty collector only shows a notice to this player and reports the interaction as
			// failed.
			if (_water <= 0)
			{
				var notification = new LocalizedNotification(new Notification());
				notification.Priority = NotificationPriority.Low;
				notification.Duration = 4f;
				notification.PlayerId = player.Id;
				notification.MessageText.SetTerm("WATER_STILL_COLLECTOR_NTF_EMPTY_DESC");
				notification.Raise();
				return false;
			}

			Drink(player);
			return true;
		}
		
		public bool InteractWithObject(IPlayer player, IBase obj)
		{
			// With nothing held, this method fails here and does not fall back to drinking.
			if (obj.IsNullOrDestroyed())
			{
				return false;
			}
			
			if (_water <= 0)
			{
				var notification = new LocalizedNotification(new Notification());
				notification.Priority = NotificationPriority.Low;
				notification.Duration = 4f;
				notification.PlayerId = player.Id;
				notification.MessageText.SetTerm("WATER_STILL_COLLECTOR_NTF_EMPTY_DESC");
				notification.Raise();
				return false;
			}
			
			if (obj is InteractiveObject_FOOD food && IsRefillable(food))
			{
				// Each use adds one serving for one unit of water; a container already at its
				// original servings gets a full notice and uses no water.
				if (food.Servings < food.OriginalServings)
				{
					food.Servings++;
					food.Servings = Mathf.Clamp(food.Servings, 0, food.OriginalServings);
					
					_water--;
					
					return true;
				}
				
				var notification = new LocalizedNotification(new Notification());
				notification.Priority = NotificationPriority.Low;
				notification.Duration = 4f;
				notification.PlayerId = player.Id;
				notification.MessageText.SetTerm("WATER_STILL_COLLECTOR_NTF_FULL_DESC");
				notification.Raise();
				return false;
			}
			
			// A held item that is not a water container falls back to drinking.
			return Interact(player);		
		}
		
		private void Drink(IPlayer player)
		{
			int hydrate = 100;

			// Passes a hydration amount of 100 and zero for the other numeric amounts.
			player.Statistics.Eat(InteractiveType.CRAFTING_WATER_STILL, MeatProvenance.Other, 0, 0, 0, 0, hydrate, 0f, false);
			
			_water--;
			Drank?.Invoke();
		}
		
		public void Refill(float availableWater)
		{
			// Takes whole units only, capped by the free space: with 3 units stored and 2.7
			// available, (int)2.7 is 2, min(1, 2) is 1, and water becomes 4.
			int emptyUnit = MAX_WATER - _water;
			int collecting = Mathf.Min(emptyUnit, (int)availableWater);
			
			if (collecting > 0)
			{
				_water += collecting;
				_water = Mathf.Clamp(_water, 0, MAX_WATER);
			}
		}
		
		private bool IsRefillable(IBase obj)
		{
			return obj.CraftingType.InteractiveType == InteractiveType.FOOD_WATER_BOTTLE ||
			       obj.CraftingType.InteractiveType == InteractiveType.FOOD_WATER_SKIN ||
			       obj.CraftingType.InteractiveType == InteractiveType.FOOD_COCONUT_FLASK;
		}

		#region Save & Load

		public JObject Save()
		{
			JObject json = new JObject();
			
			json.AddField("Water", _water);
	
			return json;
		}
		
		public void Load(JObject data)
		{
			// Expects the data to contain a Water field.
			int water = data.GetField("Water").GetValue<int>();
			_water = water;
		}
		
		/// <summary>
		/// The IBase members forward to this component's own GameObject and Transform.
		/// </summary>
		UnityEngine.GameObject IBase.gameObject => base.gameObject;

		Transform IBase.transform => base.transform;

		#endregion
	}
}
