/*
 * Handles damage and death for the snake. Hits give hunting experience and multipliers, and death
 * gives small-kill experience and a kill stat. The snake is then replaced by a ragdoll that copies
 * its pose and takes over its stuck projectiles. Health loaded from save data is capped at 40.
 */
using UnityEngine;
using Prinelix;
using Prinelix.Events;
using Prinelix.Utilities;
using Prinelix.Obfuscated.Users;
using Prinelix.Crafting;
using Prinelix.Serialization.Json;

public class InteractiveObject_SNAKE : InteractiveObject
{
    [PREFAB_PROCESSOR_GetComponent]
    [SerializeField]
    private Snake _snake;

    [SerializeField]
    private InteractiveObject_RAGDOLL _ragdollPrefab;

    public override void Damage(float damage, IBase damager)
    {
        if (!(damager as IPickupable).IsNullOrDestroyed())
        {
            BaseUtilities.DoPlayerDamageExperience_Hunting(damager as IPickupable);
            BaseUtilities.DoPlayerDamageMultipliers_Hunting(ref damage, damager as IPickupable);
        }

        _snake.TakeDamage();

        base.Damage(damage, damager);
    }

    public override void Destroy()
    {
        EventManager.RaiseEvent(new ExperienceEvent(LastPlayerIdToDamageThis, PlayerSkills.Skills.HUNTING, PlayerSkills.ExpSource.SMALL_KILL));
        EventManager.RaiseEvent(new AddStatsEvent(LastPlayerIdToDamageThis, new Stats { AnimalsKilled = 1 }));

        CreateRagdoll();

        Destroy(gameObject);
    }

    private void CreateRagdoll()
    {
        InteractiveObject_RAGDOLL ragdoll = Instantiate(_ragdollPrefab);
        ragdoll.transform.position = transform.position;
        CopyTransformsRecurse(transform, ragdoll.transform);
        CopyProjectiles(transform, ragdoll.transform, ragdoll);
    }

    private void CopyTransformsRecurse(Transform source, Transform destination)
    {
        destination.position = source.position;
        destination.rotation = source.rotation;

        foreach (Transform child in destination)
        {
            // The name is searched anywhere under this snake's own transform, depth first, so if
            // bone names repeat, the first match found is used.
            Transform next = transform.FindInChildren(child.name);

            if (next)
            {
                CopyTransformsRecurse(next, child);
            }
        }
    }

    public void CopyProjectiles(Transform source, Transform destination, BaseObject owner)
    {
        // Inactive projectiles are included. Each one is reattached to the ragdoll bone named like
        // its current parent. A projectile with no such bone stays where it is.
        foreach (ProjectileObject projectile in transform.GetComponentsInChildren<ProjectileObject>(true))
        {
            Transform parent = destination.FindInChildren(projectile.transform.parent.name);

            if (parent != null)
            {
                projectile.transform.parent = null;
                projectile.TransformParent = parent;
                projectile.Parent();
                projectile.ProjectileMovement.Attached = owner;
            }
        }
    }

    public override void Load(JObject data)
    {
        base.Load(data);
        // Caps saved health at 40. For example, a loaded value of 55 becomes 40 for both current
        // and original health, while 40 or less is kept as loaded.
        if (HealthPoints > 40)
        {
            HealthPoints = 40;
            OriginalHealthPoints = 40;
        }
    }
}
