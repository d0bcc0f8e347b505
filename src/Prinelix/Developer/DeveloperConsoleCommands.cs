/*
 * Implements the developer console commands as static handlers. Each handler takes the raw
 * parameter string and returns the text to print in the console. Every handler except SetWeather
 * first checks that a DeveloperConsole instance exists and returns null when none does. Otherwise
 * it parses the parameter, applies the change to a scene component or a global setting, and
 * answers with a message that starts with Success, Failed or Invalid parameter. Accepted values in
 * those messages are highlighted with the FormatColor extension.
 */
using System;
using System.Collections.Generic;
using System.Text;

using UnityEngine;

using Prinelix.UI;
using Prinelix.Utilities.UGUI;


namespace Prinelix.Developer
{
	public static class DeveloperConsoleCommands
	{
		public static string GlobalReflections(string param)
		{
			if (DeveloperConsole.Instance == null)
				return null;

			bool value;
			// bool.TryParse accepts "true" or "false" in any letter case, with surrounding
			// whitespace allowed; null, empty or any other text goes to the invalid-parameter
			// message.
			if (bool.TryParse(param, out value))
			{
				// Finds the first active PrinelixGlobalReflections in the loaded scenes; if there are
				// several, only that one is toggled.
				PrinelixGlobalReflections prinelixGlobalReflections = GameObject.FindObjectOfType<PrinelixGlobalReflections>();
				if (prinelixGlobalReflections != null)
				{
					// The component is disabled rather than destroyed, so a later "true" can turn
					// the same component back on.
					prinelixGlobalReflections.enabled = value;
					return "Success.";
				}
				return "Failed. No PrinelixGlobalReflections component found.";
			}
			return "Invalid parameter. Use " + "true".FormatColor("33EE33") + " or " + "false.".FormatColor("33EE33");
		}

		public static string Help(String param)
		{
			if (!DeveloperConsole.Instance)
				return null;

			if (String.IsNullOrEmpty(param))
				return String.Format("Invalid parameter. Use {0} for a list of possible commands, or {1} for a description of a certain command.", "list".FormatColor("33EE33"), "<command>".FormatColor("33EE33"));

			var console = DeveloperConsole.Instance;
			// These are exact string comparisons: "list true" passes true to GetHelpList, "list"
			// and "list false" pass false, and any other spelling or spacing is treated as a
			// command name below.
			if (param == "list true")
			{
				return console.GetHelpList(true);
			}
			else if (param == "list" || param == "list false")
			{
				return console.GetHelpList(false);
			}

			// The whole parameter is looked up as a key in the console's Commands dictionary, so
			// "help fps" describes the command registered as "fps".
			if (console.Commands.ContainsKey(param))
			{
				DeveloperConsole.ConsoleCommand command = console.Commands[param];
                // Builds "name parameters description help", with a null Parameters or Help
                // appended as an empty string. For example, a command "fps" with Parameters
                // "<bool>" gives the coloured "fps", a space, the coloured "<bool>", a space, then
                // Description with Help directly after it and no separator.
                StringBuilder builder = new StringBuilder();
                builder.Append(param.FormatColor("2B99E7"));
                builder.Append(" ");
                builder.Append(command.Parameters == null ? String.Empty : command.Parameters.FormatColor("33EE33"));
                builder.Append(" ");
                builder.Append(command.Description);
                builder.Append(command.Help == null ? String.Empty : command.Help.FormatColor("DCDCDC"));
                return builder.ToString();
			}
			return "Failed. Help not found for " + param.FormatColor("33EE33");
		}

		public static string TimeScale(String param)
		{
			if (!DeveloperConsole.Instance)
				return null;

			if (String.IsNullOrEmpty(param))
				return "Invalid parameter. Enter a number greater than 0.";

			// The time scale is only changed while Game.State is GameState.None, which the message
			// calls the main menu.
			if (Game.State != GameState.None)
				return "Failed. Time scale can only be set at main menu.";

			int value;
			// Only whole numbers are accepted: "2" sets TIME_SCALE to 2, while "1.5", "0", "-3"
			// and values too large for Int32 fail and get the invalid-parameter message.
			if (Int32.TryParse(param, out value) && value > 0)
			{
				GameTime.TIME_SCALE = value;
				return "Success.";
			}
			return "Invalid parameter. Enter a number greater than 0.";
		}

		public static string System(String param)
		{
			if (!DeveloperConsole.Instance)
				return null;

			// The graphics and system memory values are reported in megabytes, as SystemInfo
			// provides them.
			var builder = new System.Text.StringBuilder();
			builder.Append("Operating System:\n");
			builder.AppendFormat("Version:         {0}\n", SystemInfo.operatingSystem);
			builder.AppendFormat("Processor Count: {0}\n", SystemInfo.processorCount);
			builder.AppendFormat("Processor Type:  {0}\n", SystemInfo.processorType);
			builder.AppendFormat("Memory:          {0} MB\n", SystemInfo.systemMemorySize);
			builder.Append("\n");

			builder.Append("Graphics Device:\n");
			builder.AppendFormat("Device:       {0}\n", SystemInfo.graphicsDeviceName);
			builder.AppendFormat("Vendor:       {0}\n", SystemInfo.graphicsDeviceVendor);
			builder.AppendFormat("Vendor Id:    {0}\n", SystemInfo.graphicsDeviceVendorID);
			builder.AppendFormat("Memory:       {0} MB\n", SystemInfo.graphicsMemorySize);
			builder.AppendFormat("Shader API:   {0}\n", SystemInfo.graphicsDeviceVersion);
			builder.AppendFormat("Shader Level: {0}\n", SystemInfo.graphicsShaderLevel);
			return builder.ToString();
		}

		public static string DebugOptions(string param)
		{
			if (!DeveloperConsole.Instance)
				return null;

			// Any non-empty parameter, not just "list", produces the full settings listing.
			if (String.IsNullOrEmpty(param))
				return String.Format("Invalid parameter. Use {0}.", "list".FormatColor("33EE33"));

			StringBuilder builder = new StringBuilder();

			builder.Append("\n");

			builder.Append("General Settings:\n");

			builder.Append("\n");

			builder.Append("Graphics Settings:\n");
			// Each setting value is printed in square brackets using its default ToString form.
			builder.AppendFormat("Preset:                 [{0}]\n", Options.GraphicsSettings.Preset);
			builder.AppendFormat("Resolution:             [{0}]\n", Options.GraphicsSettings.Resolution);
			builder.AppendFormat("Fixed Frame Rate:       [{0}]\n", Options.GraphicsSettings.FixedFrameRate);
			builder.AppendFormat("Vertical Sync:          [{0}]\n", Options.GraphicsSettings.VerticalSync);
			builder.AppendFormat("Full Screen:            [{0}]\n", Options.GraphicsSettings.FullScreen);
			builder.AppendFormat("Field Of View:          [{0}]\n", Options.GraphicsSettings.FieldOfView);
			builder.AppendFormat("Draw Distance:          [{0}]\n", Options.GraphicsSettings.DrawDistance);
			builder.AppendFormat("Texture Quality:        [{0}]\n", Options.GraphicsSettings.TextureQuality);
			builder.AppendFormat("Shadow Quality:         [{0}]\n", Options.GraphicsSettings.ShadowQuality);
			builder.AppendFormat("Shader Quality:         [{0}]\n", Options.GraphicsSettings.ShaderQuality);
			builder.AppendFormat("Antialiasing:           [{0}]\n", Options.GraphicsSettings.Antialiasing);
			builder.AppendFormat("Ambient Occlusion:      [{0}]\n", Options.GraphicsSettings.AmbientOcclusion);
			builder.AppendFormat("Motion Blur:            [{0}]\n", Options.GraphicsSettings.MotionBlur);
			builder.AppendFormat("Bloom:                  [{0}]\n", Options.GraphicsSettings.Bloom);
			builder.AppendFormat("Lens Effects:           [{0}]\n", Options.GraphicsSettings.LensEffects);
			builder.Append("\n");

			builder.Append("Audio Settings:\n");
			builder.Append("\n");

			return builder.ToString();
		}

		public static string ToggleGodMode(String param)
		{
			if (!DeveloperConsole.Instance)
				return null;

			// The mode is switched first and InFlyMode is read afterwards, so the message reports
			// the state after the toggle.
			PlayerRegistry.LocalPlayer.DeveloperMode.SwitchModes();
			return "Success. God mode toggled [" + PlayerRegistry.LocalPlayer.DeveloperMode.InFlyMode + "]";

		}

		public static string DumpLog(string param)
		{
			if (!DeveloperConsole.Instance)
				return null;

			try
			{
				// LogToFile writes the log and returns the path, which is echoed back to the user.
				string fileName = DeveloperConsole.Instance.LogToFile();
				return "Success. Log file saved to: " + fileName;
			}
			catch (Exception e)
			{
				// Any exception is caught and its full text is added after a newline, so a failed
				// write is reported in the console and does not escape the command.
				return "Failed. Error writing log file to desktop. " + "\n" + e;
			}
		}

		public static string ViewLog(string param)
		{
			// Viewing logs also needs the console presenter, because the logs are loaded through
			// it.
			if (!DeveloperConsole.Instance || !Prinelix.Developer.UI.DeveloperConsolePresenter.Instance)
				return null;

			if (String.IsNullOrEmpty(param))
			{
				// An empty parameter behaves like "true".
				Prinelix.Developer.UI.DeveloperConsolePresenter.Instance.LoadLogs(true);
				return "Success.";
			}

			bool value;
			if (Boolean.TryParse(param, out value))
			{
				Prinelix.Developer.UI.DeveloperConsolePresenter.Instance.LoadLogs(value);
				return "Success.";
			}
			return "Invalid parameter. Use " + "true".FormatColor("33EE33") + " or " + "false.".FormatColor("33EE33");
		}

		public static string ClearLog(string param)
		{
			// The presenter is required here too, even though the clearing itself goes through
			// DeveloperConsole.
			if (!DeveloperConsole.Instance || !Prinelix.Developer.UI.DeveloperConsolePresenter.Instance)
				return null;

			DeveloperConsole.Instance.ClearLogs();
			return "Success.";
		}

		public static string Save(string param)
		{
			if (!DeveloperConsole.Instance)
				return null;

			// Saves under the current Game.Mode.
			SaveManager.Save(Game.Mode);
			return "Success.";
		}

		public static string FPS(string param)
		{
			if (!DeveloperConsole.Instance)
				return null;

			if (String.IsNullOrEmpty(param))
				return "Invalid parameter. Use " + "true".FormatColor("33EE33") + " or " + "false.".FormatColor("33EE33");

			bool value;
			if (Boolean.TryParse(param, out value))
			{
				// FPSCounter.Enable returns quietly when no instance exists, so the instance is
				// checked here to be able to report that failure.
				if (FPSCounter.Instance)
				{
					FPSCounter.Enable(value);
					return "Success.";
				}
				return "Failed. No FPS counter component found.";
			}
			return "Invalid parameter. Use " + "true".FormatColor("33EE33") + " or " + "false.".FormatColor("33EE33");
		}

		public static string TestConsole(string param)
		{
			if (!DeveloperConsole.Instance)
				return null;

			if (String.IsNullOrEmpty(param))
				return "Invalid parameter. Use " + "true".FormatColor("33EE33") + " or " + "false.".FormatColor("33EE33");

			bool value;
			if (Boolean.TryParse(param, out value))
			{
				if (TestingConsole.Instance)
				{
					// Enabling or disabling the TestingConsole component switches it on or off
					// without removing it.
					TestingConsole.Instance.enabled = value;
					return "Success.";
				}
				return "Failed. No TestingConsole component found.";
			}
			return "Invalid parameter. Use " + "true".FormatColor("33EE33") + " or " + "false.".FormatColor("33EE33");
		}

		public static string ChangeTime(String param)
		{
			if (!DeveloperConsole.Instance)
				return null;

			// Atmosphere is checked before the parameter, so a missing Atmosphere is reported even
			// when the input is invalid.
			if (!Atmosphere.Instance)
				return "Failed. No Atmosphere component found.";

			if (String.IsNullOrEmpty(param))
				return "Invalid parameter. Enter a number between " + "0".FormatColor("33EE33") + " and " + "24".FormatColor("33EE33");

			float value;
			// The value is parsed as a float in the current culture and must lie in the inclusive
			// range 0 to 24. For example, "13.5" sets MilitaryTime to 13.5, while "25" or "-1" is
			// rejected.
			if (float.TryParse(param, out value) && value >= 0.0f && value <= 24.0f)
			{
				GameTime.Instance.MilitaryTime = value;
				return "Success.";
			}
			return "Invalid parameter. Enter a number between " + "0".FormatColor("33EE33") + " and " + "24".FormatColor("33EE33");
		}

		public static string SetWeather(String param)
		{
			return "Failed.";
		}

		public static string DebugAudio(string param)
		{
			if (!DeveloperConsole.Instance)
				return null;

			if (AudioManager.Instance == null)
			{
				return "Failed. No AudioManager component found.";
			}

			string message = string.Empty;

			// The private fields _actorPool and _activeActors are read through reflection. Each
			// "as" cast yields null when the field holds a different type, and that count line is
			// then left out.
			var actorPoolField = typeof(AudioManager).GetField("_actorPool", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance);
			var actorPool = actorPoolField.GetValue(AudioManager.Instance) as Stack<AudioActor>;
			if(actorPool != null)
				message = "Pooled Actors: " + actorPool.Count;

			var activeActorsField = typeof(AudioManager).GetField("_activeActors", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance);
			var activeActors = activeActorsField.GetValue(AudioManager.Instance) as IList<AudioActor>;
			if(activeActors != null)
				message += "\nActive Actors: " + activeActors.Count;

			// With both fields present the result reads like "Pooled Actors: 4\nActive Actors:
			// 2\nSuccess!". If the pool is missing, the text starts with the newline before
			// "Active Actors".
			message += "\nSuccess!";

			return message;
		}
	}
}
