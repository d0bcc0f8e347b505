/*
 * Tests the player's hunger and thirst drain, the hard-difficulty rate, dehydration damage and
 * knockout, and a bleeding effect carried through save and load. SetDifficulty loads a settings
 * object that holds only Difficulty into Options.CustomSettings. Dispose restores NORMAL after the
 * base disposal, so the next test starts at normal difficulty.
 */
using System.Collections.Generic;
using Prinelix.Events;
using Prinelix.Obfuscated.Users;
using Prinelix.Serialization.Json;
using UnityEngine;
using Xunit;

namespace Prinelix.Tests
{
	public class VitalsTests : EngineTest
	{
		private static void SetDifficulty(GameDifficulty difficulty)
		{
			var settings = new JObject();
			settings.AddField("Difficulty", JSerializer.Serialize(difficulty));
			Options.CustomSettings.Load(settings);
		}

		public override void Dispose()
		{
			base.Dispose();
			SetDifficulty(GameDifficulty.NORMAL);
		}

		[Fact]
		public void HungerAndThirstDrainPerDayHardDoublesAndDehydrationKnocksOut()
		{
			SurvivalRig.Scene();
			Player player = SurvivalRig.Compose();
			Statistics statistics = player.Statistics;
			Engine.DeltaTime = 1f;

			// With one-second frames, 1200 s at normal difficulty take 25% of calories and 50% of
			// fluids.
			Engine.Run(1200);
			Assert.Equal(0.75f, statistics.CaloriesPercent, 3);
			Assert.Equal(0.5f, statistics.FluidsPercent, 3);
			// A new player starts with full nutrients.
			Assert.DoesNotContain(StatusEffect.MALNUTRITION, statistics.PlayerEffects);

			SetDifficulty(GameDifficulty.HARD);
			Engine.Run(600);
			// On hard the rates double: 600 s take another 25% of calories (12.5% at normal) and
			// the last 50% of fluids.
			Assert.Equal(0.5f, statistics.CaloriesPercent, 3);
			Assert.Equal(0f, statistics.FluidsPercent);
			Assert.Contains(StatusEffect.DEHYDRATION, statistics.PlayerEffects);
			Assert.False(statistics.KnockedOut);

			// Dehydration on hard takes 100 health per game hour (100 s): 700 health lasts 7 hours.
			Engine.Run(710);
			// A knocked-out player's object is deactivated.
			Assert.True(statistics.KnockedOut);
			Assert.False(player.gameObject.activeSelf);
		}

		[Fact]
		public void BleedingComesBackFromASaveWithoutCountingAgainAndReviveRemovesIt()
		{
			SurvivalRig.Scene();
			Player player = SurvivalRig.Compose();
			Player loaded = SurvivalRig.Compose(1);
			Engine.Frame();
			player.Statistics.ApplyStatusEffect(StatusEffect.BLEEDING);
			// Round-tripped through text, so Load reads a parsed copy and not the object Save
			// built.
			JObject saved = new JObject(player.Statistics.Save().ToString());

			int counted = 0;
			// Counts the status effects that AddStatsEvent reports during the load only; the
			// listener is removed straight after.
			EventManager.EventDelegate<AddStatsEvent> listener = e => counted += e.StatsToAdd.StatusEffects;
			EventManager.AddListener(listener);
			loaded.Statistics.Load(saved);
			EventManager.RemoveListener(listener);
			Assert.True(loaded.Statistics.HasStatusEffect(StatusEffect.BLEEDING));
			// The effect was counted when it was applied, not again when it is loaded.
			Assert.Equal(0, counted);

			// Reviving clears the negative effects one by one, telling their listeners.
			var removed = new List<string>();
			loaded.Statistics.PlayerEffectRemoved += effect => removed.Add(effect.Name);
			// 700 damage leaves the loaded player in need of revival, and Revive then removes
			// bleeding as its only negative effect.
			loaded.Statistics.ApplyDamage(700f);
			loaded.Statistics.Revive(player.transform);
			Assert.Equal(new[] { StatusEffectName.BLEEDING }, removed);
			Assert.False(loaded.Statistics.HasStatusEffect(StatusEffect.BLEEDING));
		}
	}
}
