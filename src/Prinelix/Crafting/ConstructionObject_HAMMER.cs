/*
 * A repair tool: holding it puts the owner's crafter in crafting state, and each use on a
 * constructable adds health and wears the hammer down.
 */
using Prinelix.Utilities;
using UnityEngine;

namespace Prinelix.Crafting
{
	public class ConstructionObject_HAMMER : ConstructionObject
	{
		[SerializeField]
		private float HealthPointsToAdd;

		public override void Hold(bool holding)
		{
			Owner.Crafter.State = (holding ? CrafterState.CRAFTING : CrafterState.NORMAL);
			base.Hold(holding);
		}

		public override void UseOnObject(IBase obj)
		{
			base.UseOnObject(obj);
			IConstructable constructable = obj as IConstructable;
			if (!BravaNia.IsNullOrDestroyed(constructable))
			{
				if (!constructable.HasMaxHealth() && !BravaNia.IsNullOrDestroyed(Owner))
				{
					// Experience is granted only while the target is below max health and the
					// owner still exists.
					Prinelix.Events.EventManager.RaiseEvent(new ExperienceEvent(Owner.Id, PlayerSkills.Skills.PHYSICAL, PlayerSkills.ExpSource.HAMMER_HIT));
				}
				constructable.HealthPoints += HealthPointsToAdd;
				constructable.CheckHealth();
				// Each hit costs one durability, so a hammer with 3 points breaks on the third
				// hit.
				DurabilityPoints -= 1f;
				if (DurabilityPoints <= 0)
				{
					Destroy();
				}
			}
		}
	}
}
