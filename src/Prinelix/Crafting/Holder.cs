using System;
using System.Collections.Generic;
using Prinelix.Serialization;
using Prinelix.Serialization.Json;
using Prinelix.Utilities;
using UnityEngine;

namespace Prinelix.Crafting
{
	/// <summary>
	/// The item in the player's hand. Items are picked up into the inventory storage; the one
	/// selected there is taken out of it and held, and goes back into it when another is selected.
	/// The held item is therefore never in the storage at the same time. While the storage is open
	/// (the backpack menu), a selected item stays in its slot, where the menu can still drop it; the
	/// last one selected is taken in hand when the storage closes. The holder's own selections are
	/// taken at once.
	/// </summary>
	public class Holder : MonoBehaviour, IHolder, IGameActionProvider, IHotkeySource, INeedPlayerComponent, ISaveable
	{
		[SerializeField]
		private ItemProxies				_proxies		=	new ItemProxies();

		private IPlayer					_player;
		private SlotStorage				_storage;
		private IPickupable				_currentObject;
		private bool					_hidden;
		private Action					_selectionOnClose;
		private List<IGameAction>		_gameActions	=	new List<IGameAction>();
		private GameAction				_pickupAction	=	new GameAction();
		private GameAction				_useAction		=	new GameAction();

		public ISlotStorage<IPickupable>	Storage			{ get { return _storage; } }
		public IPickupable					CurrentObject	{ get { return _currentObject; } }
		public ItemProxies					Proxies			{ get { return _proxies; } }
		IPlayer INeedPlayerComponent.Player					{ get { return _player; } }

		public event Action<IPickupable> PickedUp;
		protected virtual void OnPickedUp(IPickupable pickupable)
		{
			if (PickedUp == null)
				return;
			PickedUp(pickupable);
		}

		public event Action<IPickupable> Dropped;
		protected virtual void OnDropped(IPickupable pickupable)
		{
			if (Dropped == null)
				return;
			Dropped(pickupable);
		}

		/// <summary>
		/// Needs the player's inventory and input controller, so it runs after their Awake.
		/// </summary>
		public void SetPlayer(IPlayer player)
		{
			_player		=	player;
			_storage	=	(SlotStorage)_player.Inventory.GetSlotStorage();
			_storage.SelectionChanged	+=	Storage_SelectionChanged;
			_storage.Closed				+=	TakeSelection;
			// A short press of the interaction button on an object that offers no held
			// interaction picks it up.
			_player.GameInput.Interacter.InteractingFellThrough	+=	Interacter_InteractingFellThrough;

			_pickupAction.PlayerActionRequiredDescription	=	"PLAYER_ACTION_PRESS";
			_pickupAction.ElementRequiredId					=	RewiredAction.Pickup_Item;
			_pickupAction.ResultingActionDescription		=	"PLAYER_ACTION_PICK_UP";
			_useAction.PlayerActionRequiredDescription		=	"PLAYER_ACTION_CLICK";
			_useAction.ElementRequiredId					=	RewiredAction.Use_Item;
		}

		private void OnDestroy()
		{
			if (_storage != null)
			{
				_storage.SelectionChanged	-=	Storage_SelectionChanged;
				_storage.Closed				-=	TakeSelection;
			}
			if (_player != null && _player.GameInput != null && _player.GameInput.Interacter != null)
				_player.GameInput.Interacter.InteractingFellThrough	-=	Interacter_InteractingFellThrough;
			PickedUp	=	null;
			Dropped		=	null;
		}

		private void Update()
		{
			if (_player == null || _player.Input == null)
				return;

			if (_player.Input.GetButtonDown(RewiredAction.Drop_Item))
				DropCurrent();
		}

		#region Holding

		/// <summary>
		/// Puts the item into the storage. It is also taken in hand when select is true or the hand
		/// is empty; otherwise it stays in the backpack.
		/// </summary>
		public bool Pickup(IPickupable pickupable, bool select = true)
		{
			if (pickupable.IsNullOrDestroyed() || !_storage.Push(pickupable))
				return false;

			pickupable.SetOwner(_player);
			_player.Character.PlayPickupAnimation();
			OnPickedUp(pickupable);

			if (select || _currentObject.IsNullOrDestroyed())
				Select(pickupable);
			return true;
		}

		/// <summary>
		/// Takes a stored item in hand; the held one goes back into the storage. Returns whether the
		/// item is now held.
		/// </summary>
		public bool Select(IPickupable pickupable)
		{
			if (pickupable.IsNullOrDestroyed())
				return false;
			if (pickupable == _currentObject)
				return true;
			if (!_storage.Has(pickupable))
				return false;

			_storage.Select(pickupable);
			TakeSelection();
			return pickupable == _currentObject;
		}

		/// <summary>
		/// Lets the held item go into the world where it is, with physics on.
		/// </summary>
		public void DropCurrent()
		{
			IPickupable current	=	TakeCurrent();
			if (current == null)
				return;

			current.transform.parent	=	null;
			current.TransformParent		=	null;
			current.Parent();
			current.Hold(false);
			current.SetOwner(null);
			OnDropped(current);
		}

		/// <summary>
		/// Destroys the item, held or stored. A held item is followed in hand by the next stored
		/// item of its slot, if any.
		/// </summary>
		public void ReleaseAndDestroy(IPickupable pickupable)
		{
			if (pickupable.IsNullOrDestroyed())
				return;

			if (pickupable == _currentObject)
			{
				TakeCurrent();
				_storage.PopNext(pickupable);
				TakeSelection();
			}
			else if (_storage.Has(pickupable))
			{
				_storage.Pop(pickupable);
			}

			pickupable.SetOwner(null);
			OnDropped(pickupable);
			Destroy(pickupable.gameObject);
		}

		public void ReleaseAndDestroyCurrent()
		{
			ReleaseAndDestroy(_currentObject);
		}

		public void ShowCurrent()
		{
			_hidden	=	false;
			if (!_currentObject.IsNullOrDestroyed())
				_currentObject.gameObject.SetActive(true);
		}

		public void HideCurrent()
		{
			_hidden	=	true;
			if (!_currentObject.IsNullOrDestroyed())
				_currentObject.gameObject.SetActive(false);
		}

		/// <summary>
		/// Whether an item is in hand; a held item that was destroyed elsewhere is forgotten.
		/// </summary>
		public bool CheckCurrent()
		{
			if (_currentObject.IsNullOrDestroyed())
				_currentObject	=	null;
			return _currentObject != null;
		}

		/// <summary>
		/// Clears the hand and returns what was in it, still parented to the hand.
		/// </summary>
		private IPickupable TakeCurrent()
		{
			IPickupable current	=	_currentObject;
			_currentObject		=	null;
			_player.Character.Hold(null);
			return current.IsNullOrDestroyed() ? null : current;
		}

		private void Hold(IPickupable pickupable)
		{
			_currentObject						=	pickupable;
			pickupable.SetOwner(_player);
			pickupable.transform.parent			=	null;
			pickupable.TransformParent			=	_player.Character.HoldingPosition;
			pickupable.Parent();
			pickupable.Hold(true);
			pickupable.gameObject.SetActive(!_hidden);
			_player.Character.Hold(pickupable);
		}

		private void Storage_SelectionChanged(IPickupable pickupable)
		{
			_selectionOnClose	=	() => TakeInHand(pickupable);
			if (!_storage.IsOpened)
				TakeSelection();
		}

		private void TakeInHand(IPickupable pickupable)
		{
			// A selected item dropped from the open storage is gone from it by now.
			if (pickupable == _currentObject || pickupable != null && !_storage.Has(pickupable))
				return;

			IPickupable previous	=	TakeCurrent();
			if (previous != null && !_storage.Push(previous))
			{
				// No room left for it (its slot was taken meanwhile), so it falls to the ground.
				_currentObject	=	previous;
				DropCurrent();
			}

			if (!pickupable.IsNullOrDestroyed() && _storage.Has(pickupable))
			{
				_storage.Pop(pickupable);
				Hold(pickupable);
			}
		}

		private void TakeSelection()
		{
			Action selection	=	_selectionOnClose;
			_selectionOnClose	=	null;
			selection?.Invoke();
		}

		private void Interacter_InteractingFellThrough()
		{
			IPickupable pickupable	=	_player.GameInput.Raycaster.CurrentObject as IPickupable;
			if (!pickupable.IsNullOrDestroyed() && pickupable.CanPickUp)
				Pickup(pickupable);
		}

		#endregion

		#region IGameActionProvider Members

		/// <summary>
		/// Offers picking up the looked-at object and using the held item on it.
		/// </summary>
		IEnumerable<IGameAction> IGameActionProvider.GetGameActions()
		{
			_gameActions.Clear();
			IBase obj	=	_player.GameInput.Raycaster.CurrentObject;

			IPickupable pickupable	=	obj as IPickupable;
			if (!pickupable.IsNullOrDestroyed() && pickupable.CanPickUp)
				_gameActions.Add(_pickupAction);

			IUseable useable	=	_currentObject as IUseable;
			if (!useable.IsNullOrDestroyed() && useable.CanUse)
			{
				string description	=	useable.GetUsingDescription(obj);
				if (!string.IsNullOrEmpty(description))
				{
					_useAction.ResultingActionDescription	=	description;
					_gameActions.Add(_useAction);
				}
			}
			return _gameActions;
		}

		#endregion

		#region ISaveable Members

		/// <summary>
		/// Only the held item is saved here; the stored ones are saved with the inventory.
		/// </summary>
		public JObject Save()
		{
			JObject data	=	new JObject();
			if (!_currentObject.IsNullOrDestroyed())
			{
				JObject currentData	=	SavingUtilities.SavePrefabToJObject(_currentObject);
				if (currentData != null)
					data.AddField("CurrentObject", currentData);
			}
			return data;
		}

		/// <summary>
		/// The held item is recreated and taken in hand once the level's objects are loaded.
		/// </summary>
		public void Load(JObject data)
		{
			JObject currentData	=	data == null ? null : data.GetField("CurrentObject");
			if (currentData == null || currentData.IsNull())
				return;

			SaveablePrefab prefab	=	SavingUtilities.LoadPrefabFromJData(currentData);
			if (prefab == null)
				return;

			IPickupable pickupable	=	prefab.GetInterface<IPickupable>();
			pickupable.CanPickUp	=	true;
			LevelLoader.CurrentLoader.DeferredLoading.Add(() => { Hold(pickupable); });
		}

		#endregion
	}
}
