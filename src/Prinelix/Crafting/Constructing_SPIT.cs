/*
 * Holds one food item over the structure's campfire and cooks it while the fire burns. It relays
 * the fire's start, stop and burn events as its own StartedCooking, StoppedCooking and Burned
 * events. It raises Attached and Detached when the food changes. Attaching registers the food's
 * Cooking with the fire and subscribes to the food's Detached event, which is how the slot is
 * freed. Save and Load keep the fire and food reference ids and restore both during deferred
 * loading.
 */
using UnityEngine;
using Prinelix.Serialization.Json;
using Prinelix.UI;
using Prinelix.Utilities;

namespace Prinelix.Crafting
{
	public class Constructing_SPIT : Constructing, IInteractable
	{
		[HeaderAttribute("INTERACTING")]
		[SerializeField]
		private bool _canInteract;

		[SerializeField]
		private Transform _attachedPosition;

		/// <summary>
		/// Mirrors the fire: true between FireStarted and FireStopped, whether or not food is
		/// attached.
		/// </summary>
		private bool _isCooking;

		private Construction_CAMPFIRE _fire;

		public bool CanInteract
		{
			get { return _canInteract; }
			set { _canInteract = value; }
		}

		#region IInteractable
		string IInteractable.GetInteractionDescription(int playerId, IBase obj)
		{
			if(obj.IsNullOrDestroyed())
			{
				return string.Empty;
			}

			bool isFood = obj is InteractiveObject_FOOD;

			if(isFood)
			{
				// Held food shows attach on an empty spit and detach on an occupied one; any other
				// object only ever sees detach.
				return Food != null ? "ITEM_INTERACTION_DESCRIPTION_DETACH" : "ITEM_INTERACTION_DESCRIPTION_ATTACH";
			}

			return Food != null ? "ITEM_INTERACTION_DESCRIPTION_DETACH" : string.Empty;
		}
		#endregion

		public InteractiveObject_FOOD Food { get; set; }

		public bool IsCooking => _isCooking;

		#region Events

		public event FoodEventHandler Attached;
		protected virtual void OnAttached(InteractiveObject_FOOD food)
		{
			if (Attached != null)
			{
				Attached(food);
			}
		}

		public event EmptyEventHandler Detached;
		protected virtual void OnDetached()
		{
			if (Detached != null)
			{
				Detached();
			}
		}

		public event FoodEventHandler StartedCooking;
		protected virtual void OnStartedCooking(InteractiveObject_FOOD food)
		{
			if (StartedCooking != null)
			{
				StartedCooking(food);
			}
		}

		public event EmptyEventHandler StoppedCooking;
		protected virtual void OnStoppedCooking()
		{
			if (StoppedCooking != null)
			{
				StoppedCooking();
			}
		}

		public event FloatEventHandler Burned;
		protected virtual void OnBurnt(float hours)
		{
			if (Burned != null)
			{
				Burned(hours);
			}
		}
		#endregion

		public override void Place()
		{
			base.Place();

			Construction_CAMPFIRE fire = Structure.GetConstruction<Construction_CAMPFIRE>();
			Initialize(fire);
		}

		private void Initialize(Construction_CAMPFIRE fire)
		{
			_fire = fire;
			_fire.FireStarted += Fire_FireStarted;
			_fire.FireStopped += Fire_FireStopped;
			_fire.FireBurned += Fire_FireBurned;

			if (_fire.IsBurning)
			{
				Fire_FireStarted();
			}
		}

		private void OnDestroy()
		{
			if (_fire)
			{
				_fire.FireStarted -= Fire_FireStarted;
				_fire.FireStopped -= Fire_FireStopped;
				_fire.FireBurned -= Fire_FireBurned;
			}

			// Drops every subscriber of the five events.
			Attached = null;
			Detached = null;
			StartedCooking = null;
			StoppedCooking = null;
			Burned = null;
		}

		private void Fire_FireStarted()
		{
			_isCooking = true;

			// Food may be null here, so StartedCooking handlers receive null when the fire starts
			// on an empty spit.
			OnStartedCooking(Food);
		}

		private void Fire_FireStopped()
		{
			_isCooking = false;

			OnStoppedCooking();
		}

		private void Fire_FireBurned(float hours)
		{
			OnBurnt(hours);
		}

		public bool Interact(IPlayer player)
		{
			return false;
		}

		public bool InteractWithObject(IPlayer player, IBase obj)
		{
			// Only one food fits, so an occupied spit refuses without dropping the held item.
			if (Food != null)
			{
				return false;
			}

			InteractiveObject_FOOD food = obj as InteractiveObject_FOOD;
			if (food != null)
			{
				player.Holder.DropCurrent();

				Attach(food);
				return true;
			}

			return false;
		}

		private void Attach(InteractiveObject_FOOD food)
		{
			Food = food;
			// The anchor offset is subtracted unrotated so the food's anchor lands on
			// _attachedPosition.
			Food.transform.position = _attachedPosition.position - Food.AttachingAnchor.GetPosition();
			Food.transform.rotation = _attachedPosition.rotation * Food.AttachingAnchor.GetRotation();
			Food.Attach(new StaticAttachingAnchor(_attachedPosition));
			Food.Detached += Food_Detached;

			// Food.Cooking is tested as a Unity object, so food without a live Cooking component
			// is hung but not cooked.
			if (Food.Cooking)
			{
				_fire.AddCookable(Food.Cooking, Food.PreviousOwnerId);
			}

			// CanInteract is set before Attached is raised, so handlers see the spit as occupied.
			CanInteract = false;
			OnAttached(Food);
		}

		private void Detach()
		{
			if(Food != null)
			{
				if (Food.Cooking)
				{
					_fire.RemoveCookable(Food.Cooking);
				}

				Food.Detached -= Food_Detached;
				Food = null;

				CanInteract = true;
				OnDetached();
			}
		}

		private void Food_Detached(IAttachable sender)
		{
			Detach();
		}

		public override void Damage(float damage, IBase damager)
		{
			// Damage from anything other than a pickupable whose owner resolves to a player is
			// ignored.
			IPickupable interactor = damager as IPickupable;
			if (interactor.IsNullOrDestroyed())
			{
				return;
			}
			IPlayer holder = PlayerUtilities.GetPlayerFromId(interactor.OwnerId);
			if (holder.IsNullOrDestroyed())
			{
				return;
			}

			// Attached food blocks destruction, and any connector whose IsValid is false blocks it
			// with a different notification. Base damage applies only when neither case holds.
			if (Food)
			{
				LocalizedNotification lNotification = new LocalizedNotification(new Notification());
				lNotification.Priority = NotificationPriority.Low;
				lNotification.Duration = 4.0f;
				lNotification.PlayerId = holder.Id;
				lNotification.MessageText.SetTerm("CONSTRUCTING_NTF_CANT_DESTROY_WITH_ATTACHED_DESC");
				lNotification.Raise();
			}
			else
			{
				for (int i = 0; i < MyConnectors.Length; i++)
				{
					if (!MyConnectors[i].IsValid)
					{
						LocalizedNotification lNotification = new LocalizedNotification(new Notification());
						lNotification.Priority = NotificationPriority.Low;
						lNotification.Duration = 4.0f;
						lNotification.PlayerId = holder.Id;
						lNotification.MessageText.SetTerm("CONSTRUCTING_NTF_CANT_DESTROY_ANOTHER_DEPENDS_DESC");
						lNotification.Raise();

						return;
					}
				}

				base.Damage(damage, damager);
			}
		}

		#region ISavable
		
		public override JObject Save()
		{
			JObject data = base.Save();

			// An empty string is saved when no fire is set, and the Food field is written only
			// when food is attached.
			data.AddField("Fire", _fire != null ? _fire.ReferenceId : string.Empty);

			if (Food != null)
			{
				data.AddField("Food", Food.ReferenceId);
			}

			return data;
		}

		public override void Load(JObject data)
		{
			base.Load(data);

			string fireReferenceId = data.GetField("Fire").GetValue<string>();
			LevelLoader.CurrentLoader.DeferredLoading.Add(() => {
				_fire = ZoneUtilities.FindObject<Construction_CAMPFIRE>(Structure.transform, fireReferenceId);
				if(_fire != null)
				{
					Initialize(_fire);
				}
				else
				{
					Debug.LogError("Constructing_SPIT::Load:: Error finding fire.");
				}
				
			});

			JObject foodReferenceData = data.GetField("Food");
			// The Food field is absent when nothing was attached, so no lambda is queued.
			if (foodReferenceData)
			{
				LevelLoader.CurrentLoader.DeferredLoading.Add(() => {
					string foodId = foodReferenceData.GetValue<string>();
					// Food takes the lookup result and Attach then assigns it again and
					// subscribes, so a failed lookup leaves the spit empty.
					Food = ZoneUtilities.FindObject<InteractiveObject_FOOD>(LevelLoader.Instance.LoadingZones, foodId);
					if (Food != null)
					{
						Attach(Food);
					}
					else
					{
						Debug.LogError("Constructing_SPIT::Load:: Error finding food.");
					}
				});
			}
		}
		#endregion
	}
}
