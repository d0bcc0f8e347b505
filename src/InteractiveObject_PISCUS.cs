/*
 * Game object for a piscus creature. It scales incoming tool damage with the hunting bonuses and
 * passes that damage to both the base object and the Piscus_Creature component. On destruction it
 * credits the last player who damaged it and swaps itself for a carcass ragdoll. The creature's
 * position setup runs again after a custom map loads and after saved data loads.
 */
using UnityEngine;

using Prinelix;
using Prinelix.Events;
using Prinelix.Serialization.Json;
using Prinelix.Utilities;
using Prinelix.Obfuscated.Users;

public class InteractiveObject_PISCUS : InteractiveObject
{
	[PREFAB_PROCESSOR_GetComponentAttribute][SerializeField] Piscus_Creature _piscusCreature = null;
	[SerializeField] InteractiveObject_RAGDOLL _piscusCarcass = null;

	public override void Damage (float damage, IBase damager)
	{
		var pickupableDamager = damager as IPickupable;
		if (!pickupableDamager.IsNullOrDestroyed())
		{
			BaseUtilities.DoPlayerDamageExperience_Hunting(pickupableDamager);
			// Multipliers are applied before both damage calls, so base health and the creature
			// see the same scaled value. Damagers that aren't IPickupable arrive here as null from
			// the cast.
			BaseUtilities.DoPlayerDamageMultipliers_Hunting(ref damage, pickupableDamager);
		}		

		base.Damage (damage, damager);
		_piscusCreature.ApplyDamage (damage);
	}

	public override void OnCustomMapLoaded ()
	{
		base.OnCustomMapLoaded ();
		_piscusCreature.Setup_Position ();
	}

	public override void Load (JObject data)
	{
		base.Load (data);
		_piscusCreature.Setup_Position ();
	}

	public override void Destroy ()
	{
		// Experience and the kill statistic go to whichever player last damaged this object.
		// base.Destroy isn't called; the object is removed with Unity's Destroy after the carcass
		// is spawned.
		EventManager.RaiseEvent (new ExperienceEvent (LastPlayerIdToDamageThis, PlayerSkills.Skills.HUNTING, PlayerSkills.ExpSource.SHARK_KILL));
		EventManager.RaiseEvent (new AddStatsEvent (LastPlayerIdToDamageThis, new Stats { AnimalsKilled = 1 }));
		CreateRagdoll ();
		Destroy (gameObject);
	}

	/// <summary>
	/// Instantiate a ragdoll prefab and transform it to match that of the original animal
	/// </summary>
	void CreateRagdoll()
	{
		var ragdoll = Instantiate (_piscusCarcass);
		ragdoll.transform.position = transform.position;
		// The carcass is placed at the animal's position first, and then its transforms and any
		// projectiles are copied over from the animal before the animal is destroyed.
		transform.CopyTransformsToRecursive(ragdoll.transform);
		transform.CopyProjectiles (ragdoll.transform, ragdoll);
	}
}
