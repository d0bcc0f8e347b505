using System.IO;
using Prinelix.Events;
using Prinelix.Serialization.Json;
using UnityEngine;
using Xunit;

namespace Prinelix.Tests
{
	public class OptionsTests : EngineTest
	{
		[Fact]
		public void ChangedOptionsAreSavedLoadedAndApplied()
		{
			var cameras = new GameObject("Cameras").AddComponent<Cameras>();
			Engine.Frame();

			Options.GraphicsSettings.FieldOfView = 0.4f;
			Options.GraphicsSettings.FixedFrameRate = Quality_FixedFrameRate.THIRTY;
			Options.AudioSettings.MasterVolume = 0.25f;
			Options.Save();
			Assert.Equal("0.90.00", new JObject(File.ReadAllText(FilePath.OPTIONS_FILE)).GetField("Version").GetValue<string>());

			Options.GraphicsSettings = GraphicsPreset.LOW;
			Options.AudioSettings.MasterVolume = 1f;
			Options.Load();

			Assert.Equal(0.4f, Options.GraphicsSettings.FieldOfView);
			Assert.Equal(0.25f, Options.AudioSettings.MasterVolume);

			// The options menu raises this once its changes are saved.
			EventManager.RaiseEvent(new OptionsAppliedEvent());
			Assert.Equal(66f, Cameras.DefaultFOV, 3);

			GraphicsUtilities.SetFixedFrameRate(Options.GraphicsSettings.FixedFrameRate);
			Assert.Equal(30, Application.targetFrameRate);
		}

		[Fact]
		public void DamagedOptionsFileKeepsTheCurrentSettings()
		{
			Options.AudioSettings.MasterVolume = 0.5f;
			Directory.CreateDirectory(Path.GetDirectoryName(FilePath.OPTIONS_FILE));
			File.WriteAllText(FilePath.OPTIONS_FILE, "{\"Version\":");

			Options.Load();

			Assert.Equal(0.5f, Options.AudioSettings.MasterVolume);
		}
	}
}
