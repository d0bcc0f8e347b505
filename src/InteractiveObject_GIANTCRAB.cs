/*
 * Handles damage and death for the giant crab. Hits from a pickupable damager grant hunting
 * experience and scale the damage before the base class applies it. On destruction it reports a
 * kill, spawns a ragdoll and a gib effect where the crab stands, then removes the crab object.
 */
using UnityEngine;
using Prinelix;
using Prinelix.Events;
using Prinelix.Utilities;
using Prinelix.Obfuscated.Users;

public class InteractiveObject_GIANTCRAB : InteractiveObject
{
    [PREFAB_PROCESSOR_GetComponent]
    [SerializeField]
    private GiantCrab _giantCrab;

    [SerializeField]
    private InteractiveObject_RAGDOLL _ragdollPrefab;

    [SerializeField]
    private GameObject _gib;

    public override void Damage(float damage, IBase damager)
    {
        // Only a damager that is an IPickupable earns experience and multipliers; any other
        // damager deals its damage unchanged.
        if (!(damager as IPickupable).IsNullOrDestroyed())
        {
            BaseUtilities.DoPlayerDamageExperience_Hunting(damager as IPickupable);
            BaseUtilities.DoPlayerDamageMultipliers_Hunting(ref damage, damager as IPickupable);
        }

        _giantCrab.TakeDamage();

        base.Damage(damage, damager);
    }

    public override void Destroy()
    {
        EventManager.RaiseEvent(new ExperienceEvent(LastPlayerIdToDamageThis, PlayerSkills.Skills.HUNTING, PlayerSkills.ExpSource.SHARK_KILL));
        EventManager.RaiseEvent(new AddStatsEvent(LastPlayerIdToDamageThis, new Stats { AnimalsKilled = 1 }));

        _giantCrab.Kill();
        CreateRagdoll();
        CreateGibs();

        Destroy(gameObject);
    }

    private void CreateRagdoll()
    {
        // Spawned half a unit above the crab with the crab's rotation; no per-bone pose is copied.
        InteractiveObject_RAGDOLL ragdoll = Instantiate(_ragdollPrefab, transform.position + Vector3.up * 0.5f, transform.rotation);
    }

    private void CreateGibs()
    {
        GameObject gib = Instantiate(_gib, transform.position, transform.rotation);
    }
}
