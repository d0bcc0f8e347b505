/*
 * Gives the player ten numbered quick-access slots that select inventory items by reference id.
 * Each slot has three input handlers: a press records the time, a held repeat assigns whatever is
 * current, and a release within one second selects the assigned item. Slot unlocking follows
 * `_level`, which unlock events and saved data set. The unlock state and assigned items are saved
 * and restored. `Awake` must build `_hotkeys` before `SetPlayer` passes them to the view.
 * `LoadOptions` then decides whether the bar is always visible or follows the inventory radial
 * menu's show and hide events.
 */
using System.Collections.Generic;
using System.Linq;
using Prinelix.Events;
using Prinelix.Serialization.Json;
using Prinelix.UI;
using Prinelix.Utilities;
using Rewired;
using UnityEngine;

namespace Prinelix
{
	public class HotkeyController : MonoBehaviour, INeedPlayerComponent, ISaveable
	{
		/// <summary>
		/// Rewired action ids for the ten slots, in slot order. `GetHotkeyNumber` maps each one
		/// back to an index from 0 to 9, and the subscribe and unsubscribe lists must name the same
		/// ten ids.
		/// </summary>
		private const int HotkeyAction0 = 67;
		private const int HotkeyAction1 = 69;
		private const int HotkeyAction2 = 70;
		private const int HotkeyAction3 = 71;
		private const int HotkeyAction4 = 72;
		private const int HotkeyAction5 = 73;
		private const int HotkeyAction6 = 74;
		private const int HotkeyAction7 = 75;
		private const int HotkeyAction8 = 76;
		private const int HotkeyAction9 = 77;

		private UI.HotkeyView _view;
		
		private IPlayer _player;
		public IPlayer Player
		{
			get { return _player; }
		}

		/// <summary>
		/// Index i is labelled i+1, except index 9, which is labelled 0. The same index is used by
		/// `GetHotkeyNumber`, the lock tiers in `UpdateLevel` and the saved key order.
		/// </summary>
		private HotkeyData[] _hotkeys;
		private InventoryRadialMenuPresenter _inventoryRadialMenu;
		/// <summary>
		/// Tracks whether `Show` and `Hide` are attached to the radial menu view, so repeated
		/// option changes neither attach them twice nor detach them when absent.
		/// </summary>
		private bool _subbedToInventoryEvents;

		/// <summary>
		/// Realtime of the last press. It is reset to 0 after a long press or a release, so a later
		/// release cannot count as a short tap.
		/// </summary>
		private float _keyPressTime;
		
		/// <summary>
		/// Unlock tier. At 0 every slot is locked, and at 4 or above every slot is open.
		/// </summary>
		private int _level;

		/// <summary>
		/// Runs before `SetPlayer` so the view receives fully built slots. For example, i=0 gives
		/// Number 1 and i=9 gives Number 0.
		/// </summary>
		void Awake()
		{
			_hotkeys = new HotkeyData[10];
			for(int i = 0; i < 10; i++)
			{
				int number = i + 1;
				if(number == 10)
				{
					// assign tens position to zero's position since 0 key is to the right of the 9 key
					number = 0;
				}
			
				_hotkeys[i] = new HotkeyData
				{
					Number = number
				};
			}
		}

		/// <summary>
		/// Wires the view, the drop event, input, global events and options. It needs `Awake` to
		/// have run first.
		/// </summary>
		public void SetPlayer(IPlayer player)
		{
			_player = player;
			_view = _player.PlayerUI.Canvas.GetComponentInChildren<UI.HotkeyView>();
			// Without a view, nothing is subscribed and the options are not loaded, so the
			// controller stays inert.
			if(_view == null)
			{
				Debug.LogError("HotkeyController:: No view component found!");
				return;
			}
			
			_view.Initialize(_hotkeys);
			_player.Holder.Dropped += Holder_Dropped;
			_inventoryRadialMenu = _player.PlayerUI.GetController<UI.InventoryRadialMenuPresenter>();;
			
			SubscribeToInputEvents(_player.Input);
			EventManager.AddListener<QuickAccessSlotUnlockedEvent>(EventManager_QuickAccessSlotUnlocked);
			EventManager.AddListener<OptionsAppliedEvent>(EventManager_OptionsApplied);
			
			// Must run last, because it uses both `_view` and `_inventoryRadialMenu`, which are
			// assigned above.
			LoadOptions();
		}

		/// <summary>
		/// The guards allow for a player that was never set or is already destroyed. The radial
		/// menu handlers are detached only if `LoadOptions` attached them.
		/// </summary>
		private void OnDestroy()
		{
			if(!_player.IsNullOrDestroyed() && _player.Holder != null)
			{
				_player.Holder.Dropped -= Holder_Dropped;
			}

			if(_subbedToInventoryEvents && _inventoryRadialMenu != null)
			{
				_inventoryRadialMenu.View.ShowView -= Show;
				_inventoryRadialMenu.View.HideView -= Hide;
			}

			UnsubscribeFromInputEvents(_player?.Input);
			EventManager.RemoveListener<QuickAccessSlotUnlockedEvent>(
				EventManager_QuickAccessSlotUnlocked);
			EventManager.RemoveListener<OptionsAppliedEvent>(EventManager_OptionsApplied);
		}

		/// <summary>
		/// Registers press, repeat and release handlers for each of the ten actions in the Update
		/// loop. All three handler kinds resolve the slot from the event's action id.
		/// </summary>
		private void SubscribeToInputEvents(Rewired.Player input)
		{
			if(input == null)
			{
				Debug.LogError("HotkeyController:: Null input.");
				return;
			}
			
			input.AddInputEventDelegate(Rewired_HotkeyButtonPressed, UpdateLoopType.Update, InputActionEventType.ButtonJustPressed, HotkeyAction0);
			input.AddInputEventDelegate(Rewired_HotkeyButtonLongPressed, UpdateLoopType.Update, InputActionEventType.ButtonRepeating, HotkeyAction0);
			input.AddInputEventDelegate(Rewired_HotkeyButtonReleased, UpdateLoopType.Update, InputActionEventType.ButtonJustReleased, HotkeyAction0);
			input.AddInputEventDelegate(Rewired_HotkeyButtonPressed, UpdateLoopType.Update, InputActionEventType.ButtonJustPressed, HotkeyAction1);
			input.AddInputEventDelegate(Rewired_HotkeyButtonLongPressed, UpdateLoopType.Update, InputActionEventType.ButtonRepeating, HotkeyAction1);
			input.AddInputEventDelegate(Rewired_HotkeyButtonReleased, UpdateLoopType.Update, InputActionEventType.ButtonJustReleased, HotkeyAction1);
			input.AddInputEventDelegate(Rewired_HotkeyButtonPressed, UpdateLoopType.Update, InputActionEventType.ButtonJustPressed, HotkeyAction2);
			input.AddInputEventDelegate(Rewired_HotkeyButtonLongPressed, UpdateLoopType.Update, InputActionEventType.ButtonRepeating, HotkeyAction2);
			input.AddInputEventDelegate(Rewired_HotkeyButtonReleased, UpdateLoopType.Update, InputActionEventType.ButtonJustReleased, HotkeyAction2);
			input.AddInputEventDelegate(Rewired_HotkeyButtonPressed, UpdateLoopType.Update, InputActionEventType.ButtonJustPressed, HotkeyAction3);
			input.AddInputEventDelegate(Rewired_HotkeyButtonLongPressed, UpdateLoopType.Update, InputActionEventType.ButtonRepeating, HotkeyAction3);
			input.AddInputEventDelegate(Rewired_HotkeyButtonReleased, UpdateLoopType.Update, InputActionEventType.ButtonJustReleased, HotkeyAction3);
			input.AddInputEventDelegate(Rewired_HotkeyButtonPressed, UpdateLoopType.Update, InputActionEventType.ButtonJustPressed, HotkeyAction4);
			input.AddInputEventDelegate(Rewired_HotkeyButtonLongPressed, UpdateLoopType.Update, InputActionEventType.ButtonRepeating, HotkeyAction4);
			input.AddInputEventDelegate(Rewired_HotkeyButtonReleased, UpdateLoopType.Update, InputActionEventType.ButtonJustReleased, HotkeyAction4);
			input.AddInputEventDelegate(Rewired_HotkeyButtonPressed, UpdateLoopType.Update, InputActionEventType.ButtonJustPressed, HotkeyAction5);
			input.AddInputEventDelegate(Rewired_HotkeyButtonLongPressed, UpdateLoopType.Update, InputActionEventType.ButtonRepeating, HotkeyAction5);
			input.AddInputEventDelegate(Rewired_HotkeyButtonReleased, UpdateLoopType.Update, InputActionEventType.ButtonJustReleased, HotkeyAction5);
			input.AddInputEventDelegate(Rewired_HotkeyButtonPressed, UpdateLoopType.Update, InputActionEventType.ButtonJustPressed, HotkeyAction6);
			input.AddInputEventDelegate(Rewired_HotkeyButtonLongPressed, UpdateLoopType.Update, InputActionEventType.ButtonRepeating, HotkeyAction6);
			input.AddInputEventDelegate(Rewired_HotkeyButtonReleased, UpdateLoopType.Update, InputActionEventType.ButtonJustReleased, HotkeyAction6);
			input.AddInputEventDelegate(Rewired_HotkeyButtonPressed, UpdateLoopType.Update, InputActionEventType.ButtonJustPressed, HotkeyAction7);
			input.AddInputEventDelegate(Rewired_HotkeyButtonLongPressed, UpdateLoopType.Update, InputActionEventType.ButtonRepeating, HotkeyAction7);
			input.AddInputEventDelegate(Rewired_HotkeyButtonReleased, UpdateLoopType.Update, InputActionEventType.ButtonJustReleased, HotkeyAction7);
			input.AddInputEventDelegate(Rewired_HotkeyButtonPressed, UpdateLoopType.Update, InputActionEventType.ButtonJustPressed, HotkeyAction8);
			input.AddInputEventDelegate(Rewired_HotkeyButtonLongPressed, UpdateLoopType.Update, InputActionEventType.ButtonRepeating, HotkeyAction8);
			input.AddInputEventDelegate(Rewired_HotkeyButtonReleased, UpdateLoopType.Update, InputActionEventType.ButtonJustReleased, HotkeyAction8);
			input.AddInputEventDelegate(Rewired_HotkeyButtonPressed, UpdateLoopType.Update, InputActionEventType.ButtonJustPressed, HotkeyAction9);
			input.AddInputEventDelegate(Rewired_HotkeyButtonLongPressed, UpdateLoopType.Update, InputActionEventType.ButtonRepeating, HotkeyAction9);
			input.AddInputEventDelegate(Rewired_HotkeyButtonReleased, UpdateLoopType.Update, InputActionEventType.ButtonJustReleased, HotkeyAction9);
		}

		/// <summary>
		/// Mirrors `SubscribeToInputEvents` exactly, with the same handlers, loop type, event type
		/// and action id. A null input simply skips removal.
		/// </summary>
		private void UnsubscribeFromInputEvents(Rewired.Player input)
		{
			if(input == null) return;

			input.RemoveInputEventDelegate(Rewired_HotkeyButtonPressed, UpdateLoopType.Update, InputActionEventType.ButtonJustPressed, HotkeyAction0);
			input.RemoveInputEventDelegate(Rewired_HotkeyButtonLongPressed, UpdateLoopType.Update, InputActionEventType.ButtonRepeating, HotkeyAction0);
			input.RemoveInputEventDelegate(Rewired_HotkeyButtonReleased, UpdateLoopType.Update, InputActionEventType.ButtonJustReleased, HotkeyAction0);
			input.RemoveInputEventDelegate(Rewired_HotkeyButtonPressed, UpdateLoopType.Update, InputActionEventType.ButtonJustPressed, HotkeyAction1);
			input.RemoveInputEventDelegate(Rewired_HotkeyButtonLongPressed, UpdateLoopType.Update, InputActionEventType.ButtonRepeating, HotkeyAction1);
			input.RemoveInputEventDelegate(Rewired_HotkeyButtonReleased, UpdateLoopType.Update, InputActionEventType.ButtonJustReleased, HotkeyAction1);
			input.RemoveInputEventDelegate(Rewired_HotkeyButtonPressed, UpdateLoopType.Update, InputActionEventType.ButtonJustPressed, HotkeyAction2);
			input.RemoveInputEventDelegate(Rewired_HotkeyButtonLongPressed, UpdateLoopType.Update, InputActionEventType.ButtonRepeating, HotkeyAction2);
			input.RemoveInputEventDelegate(Rewired_HotkeyButtonReleased, UpdateLoopType.Update, InputActionEventType.ButtonJustReleased, HotkeyAction2);
			input.RemoveInputEventDelegate(Rewired_HotkeyButtonPressed, UpdateLoopType.Update, InputActionEventType.ButtonJustPressed, HotkeyAction3);
			input.RemoveInputEventDelegate(Rewired_HotkeyButtonLongPressed, UpdateLoopType.Update, InputActionEventType.ButtonRepeating, HotkeyAction3);
			input.RemoveInputEventDelegate(Rewired_HotkeyButtonReleased, UpdateLoopType.Update, InputActionEventType.ButtonJustReleased, HotkeyAction3);
			input.RemoveInputEventDelegate(Rewired_HotkeyButtonPressed, UpdateLoopType.Update, InputActionEventType.ButtonJustPressed, HotkeyAction4);
			input.RemoveInputEventDelegate(Rewired_HotkeyButtonLongPressed, UpdateLoopType.Update, InputActionEventType.ButtonRepeating, HotkeyAction4);
			input.RemoveInputEventDelegate(Rewired_HotkeyButtonReleased, UpdateLoopType.Update, InputActionEventType.ButtonJustReleased, HotkeyAction4);
			input.RemoveInputEventDelegate(Rewired_HotkeyButtonPressed, UpdateLoopType.Update, InputActionEventType.ButtonJustPressed, HotkeyAction5);
			input.RemoveInputEventDelegate(Rewired_HotkeyButtonLongPressed, UpdateLoopType.Update, InputActionEventType.ButtonRepeating, HotkeyAction5);
			input.RemoveInputEventDelegate(Rewired_HotkeyButtonReleased, UpdateLoopType.Update, InputActionEventType.ButtonJustReleased, HotkeyAction5);
			input.RemoveInputEventDelegate(Rewired_HotkeyButtonPressed, UpdateLoopType.Update, InputActionEventType.ButtonJustPressed, HotkeyAction6);
			input.RemoveInputEventDelegate(Rewired_HotkeyButtonLongPressed, UpdateLoopType.Update, InputActionEventType.ButtonRepeating, HotkeyAction6);
			input.RemoveInputEventDelegate(Rewired_HotkeyButtonReleased, UpdateLoopType.Update, InputActionEventType.ButtonJustReleased, HotkeyAction6);
			input.RemoveInputEventDelegate(Rewired_HotkeyButtonPressed, UpdateLoopType.Update, InputActionEventType.ButtonJustPressed, HotkeyAction7);
			input.RemoveInputEventDelegate(Rewired_HotkeyButtonLongPressed, UpdateLoopType.Update, InputActionEventType.ButtonRepeating, HotkeyAction7);
			input.RemoveInputEventDelegate(Rewired_HotkeyButtonReleased, UpdateLoopType.Update, InputActionEventType.ButtonJustReleased, HotkeyAction7);
			input.RemoveInputEventDelegate(Rewired_HotkeyButtonPressed, UpdateLoopType.Update, InputActionEventType.ButtonJustPressed, HotkeyAction8);
			input.RemoveInputEventDelegate(Rewired_HotkeyButtonLongPressed, UpdateLoopType.Update, InputActionEventType.ButtonRepeating, HotkeyAction8);
			input.RemoveInputEventDelegate(Rewired_HotkeyButtonReleased, UpdateLoopType.Update, InputActionEventType.ButtonJustReleased, HotkeyAction8);
			input.RemoveInputEventDelegate(Rewired_HotkeyButtonPressed, UpdateLoopType.Update, InputActionEventType.ButtonJustPressed, HotkeyAction9);
			input.RemoveInputEventDelegate(Rewired_HotkeyButtonLongPressed, UpdateLoopType.Update, InputActionEventType.ButtonRepeating, HotkeyAction9);
			input.RemoveInputEventDelegate(Rewired_HotkeyButtonReleased, UpdateLoopType.Update, InputActionEventType.ButtonJustReleased, HotkeyAction9);
		}

		/// <summary>
		/// When the bar is always shown, it is detached from the radial menu and shown now.
		/// Otherwise it is hidden and made to appear and disappear together with the radial menu
		/// view.
		/// </summary>
		private void LoadOptions()
		{
			if(Options.GeneralSettings.AlwaysShowHotkeyBar)
			{
				if(_subbedToInventoryEvents)
				{
					_inventoryRadialMenu.View.ShowView -= Show;
					_inventoryRadialMenu.View.HideView -= Hide;
					_subbedToInventoryEvents = false;
				}

				_view.Show();
			}
			else
			{
				if(!_subbedToInventoryEvents)
				{
					_inventoryRadialMenu.View.ShowView += Show;
					_inventoryRadialMenu.View.HideView += Hide;
					_subbedToInventoryEvents = true;
				}
				
				_view.Hide();
			}
		}

		private void EventManager_OptionsApplied(OptionsAppliedEvent e)
		{
			LoadOptions();
		}

		/// <summary>
		/// Ignores unlocks for other players. It applies the new tier and raises a four-second
		/// immediate notification for this player.
		/// </summary>
		private void EventManager_QuickAccessSlotUnlocked(QuickAccessSlotUnlockedEvent e)
		{
			if(e.PlayerId != _player.Id) return;

			_level = e.Level;
			UpdateLevel();
			
			var notification = new LocalizedNotification(new Notification());
			notification.Priority = NotificationPriority.Immediate;
			notification.Duration = 4f;
			notification.PlayerId = _player.Id;
			notification.MessageText.SetTerm("HOTKEYS_NTF_NEW_SLOTS_UNLOCKED_DESC");
			notification.Raise();
		}

		/// <summary>
		/// A dropped item no longer belongs on any slot, so every slot pointing at its reference id
		/// is cleared.
		/// </summary>
		private void Holder_Dropped(IPickupable obj)
		{
			ClearExistingHotkey(obj.ReferenceId);
		}

		private void Rewired_HotkeyButtonPressed(InputActionEventData eventData)
		{
			_keyPressTime = Time.realtimeSinceStartup;
		}

		/// <summary>
		/// A held slot assigns the radial menu's current item while that menu is visible, and
		/// otherwise the item in hand. Locked slots and unknown action ids are ignored.
		/// </summary>
		private void Rewired_HotkeyButtonLongPressed(InputActionEventData eventData)
		{
			int hotkeyNumber = GetHotkeyNumber(eventData.actionId);
			if(hotkeyNumber != -1 && !_hotkeys[hotkeyNumber].Locked.Value)
			{
				IHotkeySource source = _inventoryRadialMenu.View.Visible ? (IHotkeySource)_inventoryRadialMenu : _player.Holder;
				DoHotkeyAssignment(hotkeyNumber, source.CurrentObject);
			}

			// Zeroing the press time makes the following release fail its one-second test, so a
			// long press never also selects.
			_keyPressTime = 0f;
		}

		/// <summary>
		/// Counts as a tap only if released within one second of the press. For example, a press at
		/// 10.0 and a release at 10.6 fires, since 10.6 &lt; 11.0, while a release at 11.2 does
		/// nothing.
		/// </summary>
		private void Rewired_HotkeyButtonReleased(InputActionEventData eventData)
		{
			if(Time.realtimeSinceStartup < (_keyPressTime + 1f))
			{
				int hotkeyNumber = GetHotkeyNumber(eventData.actionId);
				if(hotkeyNumber != -1 && !_hotkeys[hotkeyNumber].Locked.Value)
				{
					DoHotkey(hotkeyNumber);
				}
			}

			_keyPressTime = 0f;
		}

		/// <summary>
		/// Looks up the slot's item in the holder's storage and selects it.
		/// </summary>
		private void DoHotkey(int number)
		{
			var id = _hotkeys[number].ReferenceId;
			if(string.IsNullOrEmpty(id))
			{
				// not assigned
				return;
			}

			IPickupable obj = _player.Holder.Storage.Storage.FirstOrDefault_NonAlloc((item, referenceId) => item.ReferenceId == referenceId, id);
			if(obj.IsNullOrDestroyed())
			{
				// An item in hand is not found in storage, so pressing its slot again is silently
				// ignored instead of signalling failure.
				if(!_player.Holder.CurrentObject.IsNullOrDestroyed() && _player.Holder.CurrentObject.ReferenceId == id)
				{
					// object is already held
					return;
				}
				
				_view.OnAssignmentFailed();
				return;
			}

			_player.Holder.Select(obj);
		}

		/// <summary>
		/// A missing or destroyed object only triggers failure feedback.
		/// </summary>
		private void DoHotkeyAssignment(int number, IPickupable obj)
		{
			if(obj.IsNullOrDestroyed())
			{
				_view.OnAssignmentFailed();
				return;
			}
			
			var hotkeyData = _hotkeys[number];
			// Assigning the item a slot already holds toggles that slot off.
			if(hotkeyData.ReferenceId == obj.ReferenceId)
			{
				ClearHotkey(hotkeyData);
				_view.OnAssignmentRemoved();
			}
			else
			{
				// Clearing the id from every slot first keeps each item on at most one slot, so
				// reassigning moves it rather than copying it.
				ClearExistingHotkey(obj.ReferenceId);
				
				_hotkeys[number].ReferenceId = obj.ReferenceId;
				_hotkeys[number].CraftingType.Value = obj.CraftingType;
				_view.OnAssignmentCreated();
			}
		}

		public void Show()
		{
			_view.Show();
		}
		
		public void Hide()
		{
			_view.Hide();
		}

		/// <summary>
		/// Empty id and `CraftingType.Empty` together mark a free slot. `DoHotkey` treats the empty
		/// id as unassigned, and the element view hides its icon for `Empty`.
		/// </summary>
		private void ClearHotkey(HotkeyData hotkeyData)
		{
			hotkeyData.ReferenceId = string.Empty;
			hotkeyData.CraftingType.Value = Crafting.CraftingType.Empty;
		}

		private void ClearExistingHotkey(string referenceId)
		{
			foreach(var hotkeyData in _hotkeys)
			{
				if(hotkeyData.ReferenceId == referenceId)
				{
					ClearHotkey(hotkeyData);
				}
			}
		}

		/// <summary>
		/// Slots unlock in tiers of 1, 2, 3 and 4 slots. For example, at level 3 indices 0 to 5 are
		/// open and 6 to 9 are locked.
		/// </summary>
		private void UpdateLevel()
		{
			_hotkeys[0].Locked.Value = _level < 1;
			
			_hotkeys[1].Locked.Value = _level < 2;
			_hotkeys[2].Locked.Value = _level < 2;
			
			_hotkeys[3].Locked.Value = _level < 3;
			_hotkeys[4].Locked.Value = _level < 3;
			_hotkeys[5].Locked.Value = _level < 3;
			
			_hotkeys[6].Locked.Value = _level < 4;
			_hotkeys[7].Locked.Value = _level < 4;
			_hotkeys[8].Locked.Value = _level < 4;
			_hotkeys[9].Locked.Value = _level < 4;
		}

		/// <summary>
		/// Returns the `_hotkeys` index for a slot action, or -1 for any other action so that
		/// callers skip it.
		/// </summary>
		private int GetHotkeyNumber(int actionId)
		{
			switch(actionId)
			{
				case HotkeyAction0:
					return 0;
				case HotkeyAction1:
					return 1;
				case HotkeyAction2:
					return 2;
				case HotkeyAction3:
					return 3;
				case HotkeyAction4:
					return 4;
				case HotkeyAction5:
					return 5;
				case HotkeyAction6:
					return 6;
				case HotkeyAction7:
					return 7;
				case HotkeyAction8:
					return 8;
				case HotkeyAction9:
					return 9;
			}

			return -1;
		}
		
		/// <summary>
		/// Stores the level as a float, plus each slot's lock state and reference id. The crafting
		/// type is not saved, because `Load` rebuilds it from the matching inventory item.
		/// </summary>
		public JObject Save()
		{
			JObject data = new JObject();
			data.AddField("Level", (float)_level);
			
			var hotkeysList = new JObject();
			for(int i = 0; i < _hotkeys.Length; i++)
			{
				var hotkey = _hotkeys[i];
				JObject hotkeyData = new JObject();
				hotkeyData.AddField("Locked", hotkey.Locked.Value);
				hotkeyData.AddField("ReferenceId", hotkey.ReferenceId);
				// Keys take the form "[0]HotkeyData" to "[9]HotkeyData". `Load` reads the children
				// by position, so their order matters.
				hotkeysList.AddField($"[{i}]HotkeyData", hotkeyData);
			}
			
			data.AddField("Hotkeys", hotkeysList);

			return data;
		}

		/// <summary>
		/// Needs `SetPlayer` to have run, since it reads the player's inventory and held object.
		/// The level is applied before the slots.
		/// </summary>
		public void Load(JObject data)
		{
			_level = data.GetField("Level").GetValue<int>();
			UpdateLevel();

			// Candidates are the slot inventory plus the item in hand, so a slot whose item is
			// currently held is still restored.
			var inventory = new List<IPickupable>();
			inventory.AddRange(_player.Inventory.GetSlotStorage().Storage);
			if(!_player.Holder.CurrentObject.IsNullOrDestroyed())
			{
				inventory.Add(_player.Holder.CurrentObject);
			}

			var hotkeysList = data.GetField("Hotkeys");
			for(int i = 0; i < hotkeysList.Children.Count; i++)
			{
				var hotkeyData = hotkeysList.Children[i];

				var locked = hotkeyData.GetField("Locked").GetValue<bool>();
				// Tiers open slots from index 0 upwards, so saved locked slots form a tail. Slots
				// from here on keep the lock state `UpdateLevel` just set.
				if(locked)
				{
					// this and all subsequent hotkeys are locked; nothing to do here
					break;
				}

				_hotkeys[i].Locked.Value = locked;
				var referenceId = hotkeyData.GetField("ReferenceId").GetValue<string>();
				// An id whose item is no longer found is dropped, and the slot stays free.
				if(!string.IsNullOrEmpty(referenceId))
				{
					var item = inventory.FirstOrDefault_NonAlloc((o, id) => o.ReferenceId == id, referenceId);
					if(!item.IsNullOrDestroyed())
					{
						// item still in inventory
						_hotkeys[i].ReferenceId = referenceId;
						_hotkeys[i].CraftingType.Value = item.CraftingType;
					}
				}
			}
		}
	}
}
