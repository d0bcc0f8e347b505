using UnityEngine;
using UnityEngine.Events;

using Prinelix.Events;
using Prinelix.Obfuscated.Users;
using Prinelix.Utilities;

namespace Prinelix
{
    /// <summary>
    /// This class represents an <see cref="InteractiveObject"/> mission goal that can be
    /// damaged and destroyed.
    /// </summary>
    public class InteractiveObject_GOAL : InteractiveObject, IDisintegratable
    {
        /// <summary>
        /// Called when this object is destroyed.
        /// </summary>
        [HideInInspector]
        public UnityEvent Destroyed;

        [HideInInspector]
        public UnityEvent Resetted;
        
        /// <summary>
        /// Resets this object.
        /// </summary>
        public void Reset()
        {
            HealthPoints = OriginalHealthPoints;

            // Notify the event.
            if (Resetted != null) { Resetted.Invoke(); }
        }

        /// <summary>
        /// Damage this object.
        /// </summary>
        public override void Damage(float damage, IBase damager)
        {
            // Get it if it is a pickupable.
            IPickupable pickupable = damager as IPickupable;

            // Do experience.
            BaseUtilities.DoPlayerDamageExperience_Hunting(pickupable);

            // Check if any multipliers should be applied.
            BaseUtilities.DoPlayerDamageMultipliers_Hunting(ref damage, pickupable);

            // The kill experience in Destroy goes to the last player who hit this.
            if (!BravaNia.IsNullOrDestroyed(pickupable))
            {
                LastPlayerIdToDamageThis = pickupable.PreviousOwnerId;
            }

            // Call event
            OnDamaged(damage, damager);
        }

        /// <summary>
        /// Destroys this object the immediate other events are called.
        /// </summary>
        public override void Destroy()
        {
            // Do meat hunting experience boost.
            EventManager.RaiseEvent(new ExperienceEvent(LastPlayerIdToDamageThis, PlayerSkills.Skills.HUNTING, PlayerSkills.ExpSource.MONSTER_KILL));

            // Update animals killed stat
            EventManager.RaiseEvent(new AddStatsEvent(LastPlayerIdToDamageThis, new Stats() { AnimalsKilled = 1 }));

            // Notify the event.
            if (Destroyed != null) { Destroyed.Invoke(); }

            // Destroy this object.
            BravaNia.Destroy(gameObject);
        }
    }
}
