using System;
using System.IO;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Prinelix.Tests
{
	/// <summary>
	/// Base of the tests that run the game's code on the engine stand-in: every test starts with a
	/// reset engine, reset input and an empty data folder of its own.
	/// </summary>
	public abstract class EngineTest : IDisposable
	{
		private static readonly string _dataRoot = Path.Combine(Path.GetTempPath(), "prinelix-tests-" + Environment.ProcessId);

		protected EngineTest()
		{
			if (Directory.Exists(_dataRoot))
			{
				Directory.Delete(_dataRoot, true);
			}
			Directory.CreateDirectory(_dataRoot);
			Environment.SetEnvironmentVariable("PRINELIX_PERSISTENT_DATA_PATH", _dataRoot);
			Engine.Reset();
			Rewired.ReInput.StandIn.Reset();
			PlayerPrefs.DeleteAll();
			// The game's own state lasts as long as the process; a test that quits must not leave
			// the next one quitting.
			typeof(Game).GetField("<IsQuitting>k__BackingField", BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, false);
			Game.PlayerCount = 1;
			PlayerRegistry.Reset();
			Game.State = GameState.None;
			Game.State = GameState.None;
		}

		protected string DataPath { get { return _dataRoot; } }

		public virtual void Dispose()
		{
			Engine.Reset();
		}
	}
}
