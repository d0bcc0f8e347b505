/*
 * Checks that options changed in the menu are applied to the camera, frame rate and mouse look,
 * written to the options file and read back by Options.Load, and that a broken file leaves the
 * current values in place.
 */
using System.IO;
using System.Linq;
using Prinelix.Serialization.Json;
using Prinelix.UI;
using Rewired;
using UnityEngine;
using Xunit;

namespace Prinelix.Tests
{
	public class OptionsTests : EngineTest
	{
		public override void Dispose()
		{
			// The options last as long as the process: the next test looks around at the default sensitivity.
			Options.InputSettings = new InputSettings();
			base.Dispose();
		}

		[Fact]
		public void ChangedOptionsAreSavedLoadedAndApplied()
		{
			// Zero starting values make each applied change visible.
			Options.GraphicsSettings.FieldOfView = 0f;
			Options.InputSettings.MouseSensitivity = 0f;
			new GameObject("Cameras").AddComponent<Cameras>();
			var look = new GameObject("CameraRig").AddComponent<MouseLook>();
			var menu = InputMenuTests.Compose(out UOptionsMenuViewAdapter view);
			menu.Show(ReInput.players.GetPlayer(0));

			// The user changes the field of view and the frame rate, then presses Apply.
			view.GraphicsButton.PerformClick();
			var graphics = Object.FindObjectOfType<UGraphicsMenuViewAdapter>();
			graphics.FieldOfViewSlider.Value = 0.4f;
			graphics.FixedFrameRateButton.SelectedIndex = (int)Quality_FixedFrameRate.THIRTY;
			view.ApplyButton.PerformClick();
			// A field of view slider value of 0.4 is applied as a default FOV of 66, and the frame
			// rate choice as a target of 30.
			Assert.Equal(66f, Cameras.DefaultFOV, 3);
			Assert.Equal(30, Application.targetFrameRate);

			// Then the mouse sensitivity.
			view.InputButton.PerformClick();
			Object.FindObjectsOfType<TMPOptionSliderViewAdapter>().Single(s => s.Text == "OPTIONS_INPUT_MENU_BUTTON_SENSITIVITY").Value = 1f;
			view.ApplyButton.PerformClick();
			// A sensitivity of 1 reaches the mouse look as an x sensitivity of 6.
			Assert.Equal(6f, HandsRig.Get<float>(look, "_sensitivityX"));

			Assert.Equal("0.90.00", new JObject(File.ReadAllText(FilePath.OPTIONS_FILE)).GetField("Version").GetValue<string>());
			// The values in memory are overwritten before Load, so the asserted values can only
			// come from the file.
			Options.GraphicsSettings = GraphicsPreset.LOW;
			Options.InputSettings.MouseSensitivity = 0f;
			Options.Load();
			Assert.Equal(0.4f, Options.GraphicsSettings.FieldOfView);
			Assert.Equal(1f, Options.InputSettings.MouseSensitivity);
		}

		[Fact]
		public void DamagedOptionsFileKeepsTheCurrentSettings()
		{
			Options.AudioSettings.MasterVolume = 0.5f;
			Directory.CreateDirectory(Path.GetDirectoryName(FilePath.OPTIONS_FILE));
			// The file stops in the middle of its JSON, and Load must leave the 0.5 volume as it
			// was.
			File.WriteAllText(FilePath.OPTIONS_FILE, "{\"Version\":");

			Options.Load();

			Assert.Equal(0.5f, Options.AudioSettings.MasterVolume);
		}
	}
}
