/*
 * Routes damage to a boar. When the damager is a live IPickupable, hunting experience and damage
 * multipliers are applied before the boar reacts and the base damage handling runs. On destruction
 * it raises experience and kill-stat events for the last damaging player, kills the boar, and puts
 * a ragdoll in its place that copies its pose and projectiles.
 */
using Prinelix;
using Prinelix.Utilities;
using UnityEngine;

/// <summary>
/// Boar Wildlife Object
/// </summary>
public class InteractiveObject_BOAR : InteractiveObject {

	[PREFAB_PROCESSOR_GetComponent]
	[SerializeField] private Boar _boar;
	[SerializeField] private InteractiveObject _ragdoll;
		
	public override void Damage(float damage, IBase damager) {
		IPickupable player = damager as IPickupable;
		if (player.IsNullOrDestroyed() == false) {
			BaseUtilities.DoPlayerDamageExperience_Hunting(player);
			// Passed by ref, so the adjusted damage is the value base.Damage receives below.
			BaseUtilities.DoPlayerDamageMultipliers_Hunting(ref damage, player);
		}

		_boar.TakeDamage();
		base.Damage(damage, damager);
	}

    /// <summary>
    /// Destroys the boar object and spawns its ragdoll
    /// </summary>
    public override void Destroy() {

		Prinelix.Events.EventManager.RaiseEvent(new ExperienceEvent(LastPlayerIdToDamageThis, PlayerSkills.Skills.HUNTING, PlayerSkills.ExpSource.SMALL_KILL));
		Prinelix.Events.EventManager.RaiseEvent(new Prinelix.Obfuscated.Users.AddStatsEvent(LastPlayerIdToDamageThis, new Prinelix.Obfuscated.Users.Stats { AnimalsKilled = 1 }));

		_boar.Kill();
		// Must run before the destroy call so this transform can still be read and copied.
		CreateRagdoll();
		BravaNia.Destroy(gameObject);
	}

	public void CreateRagdoll() {
		var ragdoll = Instantiate(_ragdoll);
		ragdoll.transform.position = transform.position;
		transform.CopyTransformsToRecursive(ragdoll.transform);
		// Projectiles stuck in the boar are moved onto the ragdoll, so they stay when this object
		// is destroyed.
		transform.CopyProjectiles(ragdoll.transform, ragdoll);
	}
}
