/*
 * Small fish that plays a hit animation, grants hunting experience and applies hunting damage
 * multipliers on each hit. On death it grants a small-kill hunting reward and is replaced by a
 * ragdoll that copies its pose and any projectiles stuck in it.
 */
using Prinelix.Events;
using UnityEngine;

namespace Prinelix
{
	public class InteractiveObject_MIDFISH : InteractiveObject
	{
		[SerializeField]
		private InteractiveObject _ragdollPrefab;
		[SerializeField]
		private Animation _animation;

		public override void Destroy()
		{
			EventManager.RaiseEvent<ExperienceEvent>(new ExperienceEvent(LastPlayerIdToDamageThis, PlayerSkills.Skills.HUNTING, PlayerSkills.ExpSource.SMALL_KILL));

			CreateRagdoll();

			base.Destroy();
		}

		protected virtual void CreateRagdoll()
		{
			var ragdoll = (InteractiveObject)Instantiate(_ragdollPrefab);
			ragdoll.transform.position = transform.position;

			// The pose and projectiles are copied before base.Destroy removes this object.
			transform.CopyTransformsToRecursive(ragdoll.transform);
			transform.CopyProjectiles(ragdoll.transform, ragdoll);
		}

		public override void Damage(float damage, IBase damager)
		{
			// Play shake animation
			if (_animation && _animation["TakeDamage"])
			{
				_animation.CrossFade("TakeDamage", 0.1f);
			}

			// Manage damage based on player.
			var pickupable = damager as IPickupable;
			// Experience is granted for every hit, before the multiplier changes the damage.
			BaseUtilities.DoPlayerDamageExperience_Hunting(pickupable);
			BaseUtilities.DoPlayerDamageMultipliers_Hunting(ref damage, pickupable);

			base.Damage(damage, damager);
		}
	}
}
