/*
 * Medical consumable whose effect on the owner depends on its crafting interactive type; its
 * durability points count the remaining doses. ValidatePrimary applies the effect and reports
 * whether anything changed. Use spends one dose and then either destroys the item or marks it
 * empty.
 */
using Prinelix;
using Prinelix.Crafting;

public class InteractiveObject_MEDICAL : ConstructionObject
{
	public override string GetHealthTerm()
	{
		// The plural label is used only for more than one dose.
		return DurabilityPoints > 1 ? "ITEM_DISPLAY_HEALTH_DOSES_LABEL" : "ITEM_DISPLAY_HEALTH_DOSE_LABEL";
	}

	public override bool ValidatePrimary(IBase obj)
	{
		bool success = false;

		if(this.CraftingType.InteractiveType == InteractiveType.MEDICAL_BANDAGE ||
			this.CraftingType.InteractiveType == InteractiveType.MEDICAL_GAUZE) {
			// Health is added only when a bleeding effect was actually removed.
			success = Owner.Statistics.RemoveStatusEffect(StatusEffect.BLEEDING);
			if(success) {
				Owner.Statistics.AddHealth(200);
			}
		}
		else if (this.CraftingType.InteractiveType == InteractiveType.MEDICAL_ANTIDOTE) {
			success = Owner.Statistics.RemoveStatusEffect(StatusEffect.POISON);
		}
		else if (this.CraftingType.InteractiveType == InteractiveType.MEDICAL_ALOE_SALVE) {
			success = Owner.Statistics.ApplyStatusEffect(Prinelix.StatusEffect.SUNBLOCK);
			// Sunburn exposure is reset and sunstroke removed only when the sunblock effect was
			// applied.
			if (success) {
				Sunburn burn = Owner.Statistics.GetPlayerEffect<Sunburn>();
				if (burn != null) {
					burn.ResetExposure();
				}

				Owner.Statistics.RemoveStatusEffect(StatusEffect.SUNSTROKE);
			}
		}
		else if (this.CraftingType.InteractiveType == InteractiveType.MEDICAL_SPLINT) {
			success = Owner.Statistics.ApplyStatusEffect(Prinelix.StatusEffect.SPLINT);
			if (success) {
				Owner.Statistics.RemoveStatusEffect(StatusEffect.BROKEN_BONES);
			}
		}
		else if (this.CraftingType.InteractiveType == InteractiveType.MEDICAL_BREATH_BOOST) {
			success = Owner.Statistics.ApplyStatusEffect(Prinelix.StatusEffect.BOOST_BREATH);
		}
		else if (this.CraftingType.InteractiveType == InteractiveType.MEDICAL_REPELLENT) {
			success = Owner.Statistics.ApplyStatusEffect(Prinelix.StatusEffect.SHARK_REPELLENT);
			if (success) {
				Owner.Statistics.RemoveStatusEffect(StatusEffect.POISON);

			}
		}

		// Types not listed above return false.
		return success;
	}

	public override void Use()
	{
		base.Use();

		DurabilityPoints--;

		if (DurabilityPoints <= 0)
		{
			// Without DestroyOnEmpty the item stays, capped at zero doses, unusable and shown with
			// the empty prefix.
			if (DestroyOnEmpty)
			{
				Destroy();
			}
			else
			{
				DurabilityPoints = 0;
				CanUse = false;
				CanUseOnObjects = false;
				DisplayNamePrefixes.AddOrIgnore("ITEM_DISPLAY_NAME_PREFIX_EMPTY", -1);
			}
		}
	}
}
