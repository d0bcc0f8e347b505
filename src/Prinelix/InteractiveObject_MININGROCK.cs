/*
 * Mineable rock shown as a sequence of stage models, switched as health drops. Each stage passed
 * on a hit spawns a resource and an optional gib, grants a share of harvesting experience and
 * raises Harvested. After the last stage the rock removes its game object. Damage is ignored when
 * a pick is required, so PickMine is the only damage path then. Awake and Load refresh the stage
 * without rewards.
 */
using Prinelix.Serialization.Json;
using Prinelix.Utilities;
using System;
using UnityEngine;

namespace Prinelix
{
	public class InteractiveObject_MININGROCK : InteractiveObject
	{
		[SerializeField]
		private GameObject _spawnPrefab;

		[Serializable]
		public class RockStage
		{
			public GameObject obj;
			public Transform trans;
		}

		[SerializeField]
		private RockStage[] _STAGES;

		[SerializeField]
		private GameObject _mineGib;

		[SerializeField]
		private bool _requirePick;

		[HideInInspector]
		public BaseActionUnityEvent Harvested = new BaseActionUnityEvent();

		public bool RequirePick
		{
			get
			{
				return _requirePick;
			}
		}

		protected override void Awake()
		{
			base.Awake();
			CheckHealth();
		}

		public override void Damage(float damage, IBase damager)
		{
			if (_requirePick)
			{
				return;
			}

			PickMine(damage, damager);
		}

		public void PickMine(float damage, IBase damager)
		{
			var pickupable = damager as IPickupable;
			if (!pickupable.IsNullOrDestroyed())
			{
				BaseUtilities.DoPlayerDamageMultipliers_Harvesting(ref damage, pickupable);
			}
			base.Damage(damage, damager);
			CheckHealth(true);
		}

		public virtual void CheckHealth(bool hit = false)
		{
			if (_STAGES == null || _STAGES.Length == 0)
				return;

			// Capping health at its original value keeps the ratio at 1 or less.
			HealthPoints = Mathf.Min(HealthPoints, OriginalHealthPoints);

			// With 4 stages and 60/100 health, 0.6/0.25 rounds up to 3, giving stage 4-3=1; full
			// health gives stage 0, and zero or less gives 4, where no stage is active.
			int stage = Mathf.CeilToInt(HealthPoints / OriginalHealthPoints / (1 / (float)_STAGES.Length));
			stage = _STAGES.Length - Mathf.Max(0, Mathf.Min(stage, _STAGES.Length));

			int prevI = -1;
			for (int i = 0; i < _STAGES.Length; ++i)
			{
				var rockStage = _STAGES[i];
				bool active = i == stage;

				// Records the stage that was visible and is now hidden; if several are, the
				// highest index wins.
				if (!active && rockStage.obj.activeSelf) prevI = i;
				rockStage.obj.SetActive(active);
			}

			if (prevI >= 0 && hit)
			{
				// Each stage is worth an equal share of health in experience, for example 100/4 =
				// 25.
				float origHealth = OriginalHealthPoints / _STAGES.Length;
				BaseUtilities.DoPlayerDamageExperience_Harvesting(origHealth, LastPlayerIdToDamageThis);

				HarvestResource(_STAGES[prevI].trans);
				// Passing the last stage removes the rock.
				if (prevI == _STAGES.Length - 1)
				{
					Destroy(gameObject);
				}
			}
		}

		private void HarvestResource(Transform pos)
		{
			Instantiate(_spawnPrefab, pos.position, pos.rotation);

			if (_mineGib != null)
			{
				Instantiate(_mineGib, pos.position, pos.rotation);
			}

			// Call event
			BaseActionUtilities.Populate(ActionEventData, this, null);
			Harvested?.Invoke(this, ActionEventData);
		}

		public override void Load(JObject data)
		{
			base.Load(data);

			CheckHealth();
		}
	}
}
