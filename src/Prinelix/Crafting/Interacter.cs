/*
 * Turns a press-and-hold of the pickup button into a game action on whatever object the raycaster
 * currently has. GetGameActions clears the action list and raises RequestGameActions so listeners
 * can add object-specific actions through AddGameAction. When nobody adds one, it falls back to a
 * shared default action, set up in SetPlayer, that interacts with the object. CheckInput times the
 * hold and runs only the first listed action. Leaving an object empties the list. Initialize and
 * SetPlayer must both run before CheckInput or GetGameActions, since both use the controller and
 * the player.
 */
using Prinelix.Language;
using Prinelix.Utilities;
using MEC;
using Rewired;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;

namespace Prinelix.Crafting
{
	/// <summary>
	/// Serializable so that handlers taking an IBase can be wired up in the inspector.
	/// </summary>
	[Serializable]
	public class GameActionEvent : UnityEvent<IBase>
	{
	}

	/// <summary>
	/// Action set from code; DoAction does nothing while Action is unset.
	/// </summary>
	public class GameAction : IGameAction
	{
		#region IGameAction Members

		public string PlayerActionRequiredDescription { get; set; }
		public int ElementRequiredId { get; set; }
		public string ResultingActionDescription { get; set; }
		public Action<IBase> Action { get; set; }
		public void DoAction(IBase obj)
		{
			if (this.Action == null)
				return;
			this.Action(obj);
		}

		#endregion
	}

	/// <summary>
	/// Action configured in the inspector; code can read its values but not change them.
	/// </summary>
	[Serializable]
	public class SceneGameAction : IGameAction
	{
		[SerializeField, LocalizationTermDropdown, LocalizationTermPreview]
		private string _playerActionRequiredDescription;
		[SerializeField, RewiredActionDropdown]
		private int _elementRequiredId;
		[SerializeField, LocalizationTermDropdown, LocalizationTermPreview]
		private string _resultingActionDescription;
		[SerializeField]
		private GameActionEvent _action;

		public string PlayerActionRequiredDescription { get { return _playerActionRequiredDescription; } }
		public int ElementRequiredId { get { return _elementRequiredId; } }
		public string ResultingActionDescription { get { return _resultingActionDescription; } }
		public void DoAction(IBase obj)
		{
			if (_action == null)
				return;
			_action.Invoke(obj);
		}
	}


	public class Interacter : MonoBehaviour, IGameInputHandler, IGameActionProvider, INeedPlayerComponent
	{
		/// <summary>
		/// Rebuilt by GetGameActions and emptied when the raycaster leaves an object; a hold only
		/// runs the entry at index 0.
		/// </summary>
		private List<IGameAction>	_gameActions	=   new List<IGameAction>();
		/// <summary>
		/// One shared default action; its result description is overwritten each time it is
		/// offered.
		/// </summary>
		private GameAction			_gameAction		=   new GameAction();
		private IPlayer				_player;
		private IGameInputController _controller;

		/// <summary>
		/// True while a hold is being timed; _timer holds the seconds held so far.
		/// </summary>
		private bool _time;
		private float _timer;

		IPlayer INeedPlayerComponent.Player { get { return _player; } }

		public event Action<bool> InteractingEnabled;
		protected virtual void OnInteractingEnabled(bool enabled)
		{
			if (this.InteractingEnabled == null)
				return;
			this.InteractingEnabled(enabled);
		}

		public event FloatEventHandler InteractingUpdated;
		protected virtual void OnInteractingUpdated(float value)
		{
			if (this.InteractingUpdated == null)
				return;
			this.InteractingUpdated(value);
		}

		public event EmptyEventHandler InteractingFinished;
		protected virtual void OnInteractingFinished()
		{
			if (this.InteractingFinished == null)
				return;
			this.InteractingFinished();
		}

		public event EmptyEventHandler	InteractingFellThrough;
		protected virtual void OnInteractingFellThrough()
		{
			if (this.InteractingFellThrough == null)
				return;
			this.InteractingFellThrough();
		}

		/// <summary>
		/// Raised with this instance as the sender, so listeners can call AddGameAction on it while
		/// the list is being built.
		/// </summary>
		public event Action<Interacter, IBase> RequestGameActions;
		protected virtual void OnRequestGameActions(Interacter sender, IBase obj)
		{
			if (this.RequestGameActions == null)
				return;
			this.RequestGameActions(this, obj);
		}

		#region IGameInputHandler Members

		public void Initialize(IGameInputController controller)
		{
			_controller = controller;
			// Empties the action list as soon as the aim leaves an object.
			_controller.Raycaster.LeaveObject	+=  Raycaster_LeaveObject;
		}
		public void SetPlayer(IPlayer player)
		{
			_player = player;
			_gameAction.PlayerActionRequiredDescription   = "PLAYER_ACTION_HOLD";

			// The default action asks for the same Pickup_Item button that CheckInput times.
			_gameAction.ElementRequiredId = RewiredAction.Pickup_Item;
			_gameAction.Action            =   this.Interact_GameAction;
		}
		public void CheckInput()
		{
			// For example, at 60 fps the timer passes 0.35 after about 21 frames, and the first
			// action runs; releasing at 0.2 s raises fell-through and finished without running
			// anything.
			if (_time)
			{
				_timer  +=  Time.deltaTime;
				OnInteractingUpdated(_timer);
				if (_timer > 0.35f ||
					!_player.Input.GetButton(RewiredAction.Pickup_Item))
				{
					_time = false;
					if (_timer < 0.35f)
					{
						OnInteractingFellThrough();
						OnInteractingFinished();
						return;
					}
				}
				else
					return;

				// The list may have been emptied during the hold by leaving the object; Finished
				// is still raised then.
				IGameAction gameAction  =   _gameActions.FirstOrDefault_NonAlloc();
				if (gameAction != null)
					gameAction.DoAction(_controller.Raycaster.CurrentObject);
				OnInteractingFinished();
			}
			else
			{
				if (_player.Input.GetButtonDown(RewiredAction.Pickup_Item))
				{
					// With nothing on offer, a press reports fell-through at once and starts no
					// timer.
					if (_gameActions.Count > 0)
					{
						_timer      =   0.0f;
						_time       =   true;
					}
					else
						OnInteractingFellThrough();
				}
			}
		}

		#endregion

		#region MonoBehaviour Members
		/// <summary>
		/// Uses _controller, so Initialize must have run before this object is destroyed.
		/// </summary>
		private void OnDestroy()
		{
			_controller.Raycaster.LeaveObject	-=  Raycaster_LeaveObject;

			this.InteractingUpdated = null;
			this.InteractingFinished = null;
			this.InteractingFellThrough = null;
			this.RequestGameActions = null;
		}
		#endregion

		#region Signal Handling
		private void Raycaster_LeaveObject(IBase obj)
		{
			_gameActions.Clear();
		}
		#endregion

		#region IGameActionProvider Members

		public void AddGameAction(IGameAction gameAction)
		{
			_gameActions.Add(gameAction);
		}

		IEnumerable<IGameAction> IGameActionProvider.GetGameActions()
		{
			// Cleared first so the list holds only actions for the object under the aim right now.
			_gameActions.Clear();

			this.OnRequestGameActions(this, _controller.Raycaster.CurrentObject);

			if (_gameActions.Count == 0) // The object doesn't require a specific action, use default.
			{
				// The cast yields null for objects that are not interactable, and the null check
				// covers that.
				IInteractable interactableObj	=   _controller.Raycaster.CurrentObject as IInteractable;
				if (!interactableObj.IsNullOrDestroyed() &&
					interactableObj.CanInteract)
				{

					string actionDes            =
						interactableObj.GetInteractionDescription(_player.Id,
					                                              _player.Holder.CurrentObject);
                    // An empty description means no default action is offered, and
                    // InteractingEnabled receives false.
                    if (!string.IsNullOrEmpty(actionDes))
                    {
                        _gameAction.ResultingActionDescription = actionDes;
                        _gameActions.Add(_gameAction);
                    }
				}
			}

			this.OnInteractingEnabled(_gameActions.Count > 0);
			// Returns the live list, so later clears or additions change what the caller holds.
			return _gameActions;
		}

		#endregion

		/// <summary>
		/// Handler of the default action; it runs on whatever object is passed in and skips objects
		/// that cannot interact.
		/// </summary>
		private void Interact_GameAction(IBase obj)
		{
			IInteractable interactableObj   =   obj as IInteractable;
			if (!interactableObj.IsNullOrDestroyed() &&
				interactableObj.CanInteract)
			{
                IInteractableMixins.Interact_(interactableObj, _player, _player.Holder.CurrentObject);
            }
		}
	}
}
