/*
 * Checks that cooking experience raised through events moves the player's displayed cooking
 * progress and multiplier, and that saved skills are read again under the difficulty in force at
 * load time. Dispose sets difficulty back to normal, because the test switches it to hard.
 */
using Prinelix.Events;
using Prinelix.Serialization.Json;
using UnityEngine;
using Xunit;

namespace Prinelix.Tests
{
	public class SkillsTests : EngineTest
	{
		public override void Dispose()
		{
			base.Dispose();
			Options.CustomSettings.Difficulty = GameDifficulty.NORMAL;
		}

		[Fact]
		public void ExperienceRaisesTheLevelByThresholdsAndComesBackFromASave()
		{
			SurvivalRig.Scene();
			Player player = SurvivalRig.Compose();
			Engine.Frame();

			// A large cooked meal gives 8 experience; cooking levels start at 10 and 25.
			for (int i = 0; i < 4; i++)
			{
				EventManager.RaiseEvent(new ExperienceEvent(0, PlayerSkills.Skills.COOKING, PlayerSkills.ExpSource.FOOD_COOKED_LARGE));
			}
			EventManager.RaiseEvent(new ExperienceEvent(1, PlayerSkills.Skills.COOKING, PlayerSkills.ExpSource.MONSTER_KILL));

			// Four large cooked meals give 32 experience. That yields the displayed fraction 2/7
			// and a cooking multiplier of 1.1, while hunting stays at 1.
			Assert.Equal(2f / 7f, player.PlayerSkills.CookingDisplayedPercent);
			Assert.Equal(1.1f, player.PlayerSkills.CookingMultiplier);
			Assert.Equal(1f, player.PlayerSkills.HuntingMultiplier);

			// The skills are reparsed from text, and the difficulty changes before a second player
			// is composed to load them.
			JObject saved = new JObject(player.PlayerSkills.Save().ToString());
			Options.CustomSettings.Difficulty = GameDifficulty.HARD;
			Player loaded = SurvivalRig.Compose(1);
			loaded.PlayerSkills.Load(saved);

			// 32 experience is level 2 on normal, level 1 on hard (20, 50).
			Assert.Equal(1f / 7f, loaded.PlayerSkills.CookingDisplayedPercent);
		}
	}
}
