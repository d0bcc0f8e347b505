using System.Collections.Generic;
using Prinelix.Obfuscated.Users;
using Steamworks;
using UnityEngine;
using Xunit;

namespace Prinelix.Tests
{
	/// <summary>
	/// Achievements, stats and leaderboards on the Steam objects of the main-menu scene (the Steam
	/// manager, achievements, leaderboards) and the persistent stats listener.
	/// </summary>
	public class AchievementsTests : EngineTest
	{
		private readonly List<string> _log = new List<string>();

		public AchievementsTests()
		{
			Application.logMessageReceived += Log;
			var steam = new GameObject("Steam");
			steam.SetActive(false);
			steam.AddComponent(typeof(SaveManager).Assembly.GetType("SteamManager"));
			steam.AddComponent<SteamAchievements>();
			steam.AddComponent<SteamLeaderboards>();
			steam.AddComponent<RemoteStatsEventsListener>();
			steam.SetActive(true);
			Engine.Run(3);

			// The account user lives as long as the process: start from empty stats, as a first
			// run with no prefs does.
			AccountUserStats stats = AccountUsers.Get().GetUserStats();
			stats.SessionStats = new Stats();
			stats.TotalStats = new Stats();
			stats.Load();
		}

		public override void Dispose()
		{
			Application.logMessageReceived -= Log;
			base.Dispose();
		}

		private void Log(string condition, string stackTrace, LogType type)
		{
			_log.Add(condition);
		}

		[Fact]
		public void EventsUnlockAchievementsAndStatsAreKeptAndSubmitted()
		{
			var trophy = new GameObject("Trophy").AddComponent<AchievementAwarder>();
			SurvivalRig.Set(trophy, "_achievement", EAchievement.CALL_ME_AHAB);
			trophy.AwardTrophy();
			Engine.Frame();
			Assert.True(SteamUserStats.GetAchievement("CALL_ME_AHAB", out bool achieved) && achieved);
			Assert.True(SteamUserStats.GetAchievement("MAGNETS", out achieved) && !achieved);

			// Stats are kept in prefs and pushed to Steam and the leaderboards (which are never found
			// without a server, so no score is uploaded).
			AccountUsers.Get().GetUserStats().SessionStats.FishFished += 3;
			RemoteStatsEventsListener.SaveSessionStats();
			RemoteStatsEventsListener.SaveGlobalStats();
			RemoteStatsEventsListener.PushGlobalStatsToRemotes(true);
			Engine.Frame();
			var stored = new AccountUserStats();
			stored.Load();
			Assert.Equal(3, stored.SessionStats.FishFished);
			Assert.Equal(3, stored.TotalStats.FishFished);
			Assert.Contains(_log, line => line.Contains("Stats stored."));
			Assert.Contains(_log, line => line.Contains("Leaderboard [MOST_FISH_FISHED] not valid"));
		}
	}
}
