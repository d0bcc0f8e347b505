/*
 * Harvestable resource that scales incoming damage by the harvesting multiplier of the damaging
 * tool's previous owner. When destroyed, it grants harvesting experience, spawns its resource
 * prefabs, raises Destroyed and then runs the base destruction.
 */
using Prinelix.Utilities;
using UnityEngine;

namespace Prinelix
{
	public class InteractiveObject_HARVESTRESOURCE : InteractiveObject
	{
		[SerializeField]
		private GameObject[] _resources;
		[SerializeField]
		private Transform[] _resourceSpawns;

		[HideInInspector]
		public BaseActionUnityEvent Destroyed = new BaseActionUnityEvent();

		public override void Damage(float damage, IBase damager)
		{
			var interactiveHarvestResource = damager as InteractiveObject;
			if (!interactiveHarvestResource.IsNullOrDestroyed())
			{
				// The player is found through the tool's PreviousOwnerId, not through the damager
				// itself.
				var player = interactiveHarvestResource.PreviousOwnerId.GetPlayerFromId();
				if (!player.IsNullOrDestroyed())
				{
					damage *= player.PlayerSkills.HarvestingMultiplier;
				}
			}

			base.Damage(damage, damager);
		}

		public override void Destroy()
		{
			var origHealth = OriginalHealthPoints;
			BaseUtilities.DoPlayerDamageExperience_Harvesting(origHealth, LastPlayerIdToDamageThis);

			// _resourceSpawns is indexed in parallel with _resources, so it needs at least as many
			// entries.
			for (int i = 0; i < _resources.Length; i++)
				Instantiate(_resources[i], _resourceSpawns[i].position, _resourceSpawns[i].rotation);

			// Call event
			BaseActionUtilities.Populate(ActionEventData, this, null);
			Destroyed?.Invoke(this, ActionEventData);

			// Base destruction runs last, so listeners receive the event while the object still
			// exists.
			base.Destroy();
		}
	}
}
