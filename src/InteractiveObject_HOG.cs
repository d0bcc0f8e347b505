/*
 * Handles damage and death for the hog as the other hunted animals do, except that its ragdoll
 * takes the hog's exact pose and the projectiles stuck in it.
 */
using UnityEngine;
using Prinelix;
using Prinelix.Events;
using Prinelix.Utilities;
using Prinelix.Obfuscated.Users;

public class InteractiveObject_HOG : InteractiveObject
{
    [PREFAB_PROCESSOR_GetComponent]
    [SerializeField]
    private Hog _hog;

    [SerializeField]
    private InteractiveObject_RAGDOLL _ragdollPrefab;

    [SerializeField]
    private GameObject _gib;

    public override void Damage(float damage, IBase damager)
    {
        if (!(damager as IPickupable).IsNullOrDestroyed())
        {
            BaseUtilities.DoPlayerDamageExperience_Hunting(damager as IPickupable);
            // Damage is passed by reference, so the multiplier has to run before base.Damage for
            // the scaled value to take effect.
            BaseUtilities.DoPlayerDamageMultipliers_Hunting(ref damage, damager as IPickupable);
        }

        _hog.TakeDamage();

        base.Damage(damage, damager);
    }

    public override void Destroy()
    {
        EventManager.RaiseEvent(new ExperienceEvent(LastPlayerIdToDamageThis, PlayerSkills.Skills.HUNTING, PlayerSkills.ExpSource.SHARK_KILL));
        EventManager.RaiseEvent(new AddStatsEvent(LastPlayerIdToDamageThis, new Stats { AnimalsKilled = 1 }));

        _hog.Kill();
        CreateRagdoll();

        Destroy(gameObject);
    }

    public void CreateRagdoll()
    {
        InteractiveObject_RAGDOLL ragdoll = Instantiate(_ragdollPrefab);
        // Bones are matched by name from the root down. Projectiles are moved after the pose is
        // copied, so they attach to bones already in place and take the ragdoll as their owner.
        ragdoll.transform.position = transform.position;
        transform.CopyTransformsToRecursive(ragdoll.transform);
        transform.CopyProjectiles(ragdoll.transform, ragdoll);
    }
}
