using System;
using Prinelix.Events;
using Prinelix.UI;
using Prinelix.Utilities;
using UnityEngine;

namespace Prinelix.Crafting
{
	/// <summary>
	/// Lighting a campfire by hand. Pressing the first fire-lighting button at an unlit campfire
	/// starts it; alternating the two buttons builds energy, which drains while idle. Full energy
	/// lights the fire (campfire-light cooking experience); energy drained back to zero gives up
	/// (campfire-fail cooking experience). While lighting, this handler takes the input alone.
	/// </summary>
	public class FireLighter : MonoBehaviour, IGameInputHandler, INeedPlayerComponent
	{
		private const float ENERGY_PER_PRESS = 0.1f;
		private const float ENERGY_DRAIN_PER_SECOND = 0.2f;

		private IPlayer					_player;
		private IGameInputController	_controller;
		private Construction_CAMPFIRE	_campfire;
		private float					_energy;
		private int						_nextAction;

		public bool IsLightingFire { get; private set; }
		IPlayer INeedPlayerComponent.Player { get { return _player; } }

		public event Action<bool> ToggleFiring;
		protected virtual void OnToggleFiring(bool firing)
		{
			if (ToggleFiring == null)
				return;
			ToggleFiring(firing);
		}

		public event Action<float> EnergyPercentUpdated;
		protected virtual void OnEnergyPercentUpdated(float energy)
		{
			if (EnergyPercentUpdated == null)
				return;
			EnergyPercentUpdated(energy);
		}

		public void SetPlayer(IPlayer player)
		{
			_player = player;
		}

		public void Initialize(IGameInputController controller)
		{
			_controller = controller;
		}

		public void CheckInput()
		{
			if (!IsLightingFire)
			{
				Construction_CAMPFIRE campfire = _controller.Raycaster.CurrentObject as Construction_CAMPFIRE;
				if (!campfire.IsNullOrDestroyed() && !campfire.IsBurning && _player.Input.GetButtonDown(RewiredAction.Fire_Lighting_Action_1))
					Begin(campfire);
				return;
			}

			// A destroyed or already burning fire ends the attempt without experience.
			if (_campfire.IsNullOrDestroyed() || _campfire.IsBurning)
			{
				End();
				return;
			}

			int action = _nextAction == 0 ? RewiredAction.Fire_Lighting_Action_1 : RewiredAction.Fire_Lighting_Action_2;
			if (_player.Input.GetButtonDown(action))
			{
				_energy += ENERGY_PER_PRESS;
				_nextAction = 1 - _nextAction;
			}
			else
			{
				_energy -= ENERGY_DRAIN_PER_SECOND * Time.deltaTime;
			}
			_energy = Mathf.Clamp01(_energy);
			OnEnergyPercentUpdated(_energy);

			if (_energy >= 1f)
			{
				_campfire.Ignite();
				EventManager.RaiseEvent(new ExperienceEvent(_player.Id, PlayerSkills.Skills.COOKING, PlayerSkills.ExpSource.CAMPFIRE_LIGHT));
				End();
			}
			else if (_energy <= 0f)
			{
				EventManager.RaiseEvent(new ExperienceEvent(_player.Id, PlayerSkills.Skills.COOKING, PlayerSkills.ExpSource.CAMPFIRE_FAIL));
				End();
			}
		}

		private void Begin(Construction_CAMPFIRE campfire)
		{
			if (campfire.FuelHours <= 0f)
			{
				Notify("FIRE_LIGHTER_NTF_OUT_OF_FUEL_DESC");
				return;
			}

			_campfire = campfire;
			// The first press already counts, so the next one expected is the second button.
			_energy = ENERGY_PER_PRESS;
			_nextAction = 1;
			IsLightingFire = true;
			_controller.CurrentHandler = this;
			_player.Input.SetAndCacheMapsEnabled(false, RewiredMapCategory.Default);
			_player.Input.SetAndCacheMapsEnabled(true, RewiredMapCategory.Fire_Lighter);
			OnToggleFiring(true);
			OnEnergyPercentUpdated(_energy);
			Notify("FIRE_LIGHTER_NTF_PRESS_TO_LIGHT");
		}

		private void End()
		{
			_campfire = null;
			_energy = 0f;
			IsLightingFire = false;
			_controller.CurrentHandler = null;
			_player.Input.SetAndCacheMapsEnabled(false, RewiredMapCategory.Fire_Lighter);
			_player.Input.SetAndCacheMapsEnabled(true, RewiredMapCategory.Default);
			OnToggleFiring(false);
		}

		private void Notify(string term)
		{
			LocalizedNotification notification = new LocalizedNotification(new Notification());
			notification.Priority = NotificationPriority.Normal;
			notification.Duration = 4f;
			notification.PlayerId = _player.Id;
			notification.MessageText.SetTerm(term);
			notification.Raise();
		}

		private void OnDestroy()
		{
			ToggleFiring = null;
			EnergyPercentUpdated = null;
		}
	}
}
