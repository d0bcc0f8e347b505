using UnityEngine;
using System;
using Prinelix.Events;
using Prinelix.Utilities;
#if UNITY_EDITOR
using UnityEditor;
#endif

namespace Prinelix
{
	public static class BaseUtilities {
		public static void DoPlayerDamageExperience_Hunting(int playerId) {
			EventManager.RaiseEvent(new ExperienceEvent(playerId, PlayerSkills.Skills.HUNTING, PlayerSkills.ExpSource.ANIMAL_HIT));
		}

		public static void DoPlayerDamageExperience_Hunting(IPickupable damager) {
			if(damager.IsNullOrDestroyed()) {
				return;
			}

			DoPlayerDamageExperience_Hunting(damager.PreviousOwnerId);
		}

		public static void DoPlayerDamageExperience_Harvesting(float exp, int playerId) {
			EventManager.RaiseEvent(new ExperienceEvent(playerId, PlayerSkills.Skills.HARVESTING, exp * 0.5f));
		}

		public static void DoPlayerDamageExperience_Harvesting(float exp, IPickupable damager) {
			if(damager.IsNullOrDestroyed()) {
				return;
			}

			DoPlayerDamageExperience_Harvesting(exp, damager.PreviousOwnerId);
		}

		public static void DoPlayerDamageMultipliers_Hunting(ref float damage, IPickupable damager) {
			DoPlayerDamageMultipliers(ref damage, damager, DoHuntingMultiplier);
		}

		public static void DoPlayerDamageMultipliers_Harvesting(ref float damage, IPickupable damager) {
			DoPlayerDamageMultipliers(ref damage, damager, DoHarvestingMultiplier);
		}

		static void DoPlayerDamageMultipliers(ref float damage, IPickupable damager, Func<float, IPlayer, float> callback) {
			if(damager.IsNullOrDestroyed() || callback == null) {
				return;
			}

			IPlayer player = damager.PreviousOwnerId.GetPlayerFromId();
			if(!player.IsNullOrDestroyed()) {
				damage = callback(damage, player);
			}
		}

		static float DoHuntingMultiplier(float damage, IPlayer player) { return damage * player.PlayerSkills.HuntingMultiplier; }
		static float DoHarvestingMultiplier(float damage, IPlayer player) { return damage * player.PlayerSkills.HarvestingMultiplier; }
	}
}
