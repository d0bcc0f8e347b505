/*
 * Keeps a registry of named text commands and a cache of every Unity log message, and runs typed
 * command lines against that registry. Awake makes the first instance the shared Instance,
 * subscribes to Application.logMessageReceived and registers the built-in commands from
 * DeveloperConsoleCommands, while later instances are destroyed. Execute splits off the first word
 * and calls the matching callback with the rest of the line. It then passes the echoed command
 * plus the callback's result through Print to the Log event, which UI subscribers render. Cached
 * Unity logs are not sent through Log; they are read back through CachedLogs or written out by
 * LogToFile.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.IO;
using System.ComponentModel;
using System.Globalization;
using UnityEngine;
using Prinelix.Utilities;
using Prinelix.Utilities.UGUI;
using Prinelix.Serialization;
using Smooth.Slinq;

namespace Prinelix.Developer
{
	public class DeveloperConsole : MonoBehaviour
	{
		#region Internal Types
		/// <summary>
		/// One registry entry. Callback receives the argument text after the command name, and its
		/// returned string is appended to the console output. Hidden entries are left out of
		/// GetSuggestions and GetHelpList but still run when typed in full.
		/// </summary>
		public class ConsoleCommand
		{
			public string Parameters;
			public string Description;
			public string Help;
			public bool Hidden;
			public Func<string, string> Callback;

			public ConsoleCommand(string description, Func<string, string> callback, string parameters = null, string help = null, bool hidden = false)
			{
				Description = description;
				Parameters = parameters;
				Help = help;
				Hidden = hidden;
				Callback = callback;
			}
		}

		/// <summary>
		/// Log
		/// </summary>
		public class ConsoleLog
		{
			/// <summary>
			/// Message already carries its color markup. Trace stays null for command output built
			/// in Execute and is empty when stack traces are turned off.
			/// </summary>
			public string Message;
			public string Trace;
		}
		#endregion
		#region Events
		public delegate void LoggingEventHandler(ConsoleLog log);
		public event LoggingEventHandler Log;

		/// <summary>
		/// Raises Log only when there is at least one subscriber, since invoking a null event would
		/// throw.
		/// </summary>
		protected virtual void OnLog(ConsoleLog log)
		{
			if (Log == null)
			{
				return;
			}

			Log(log);
		}
		#endregion
		#region Static
		/// <summary>
		/// Set by the first DeveloperConsole to wake and cleared only when that same object is
		/// destroyed.
		/// </summary>
		public static DeveloperConsole Instance { get; private set; }
		#endregion
		#region String Constants
		static readonly string INVALID_COMMAND_STRING = "Invalid Command! ".FormatColor("FF0000");
		static readonly string COMMAND_NOT_FOUND_STRING = "Unrecognized command: ".FormatColor("FF0000");
		static readonly string LOG_STRING = "Log: ".FormatColor("DCDCDC");
		static readonly string WARNING_STRING = "Warning: ".FormatColor("CCAA00");
		static readonly string ERROR_STRING = "Error: ".FormatColor("FF6000");
		static readonly string EXCEPTION_STRING = "Exception: ".FormatColor("FF0000");
		static readonly string ASSERT_STRING = "Assert: ".FormatColor("0000FF");
		#endregion
		#region Editor Fields
		/// <summary>
		/// When false, cached logs get an empty Trace instead of the grey-colored stack trace.
		/// </summary>
		[SerializeField]
		bool _outputStackTrace = true;
		#endregion

		#region Fields
		/// <summary>
		/// Keyed by exact command name. Execute looks names up with the default case-sensitive
		/// comparison, while GetSuggestions matches prefixes ignoring case, so typing 'FPS'
		/// suggests 'fps' but executing 'FPS' reports an unrecognized command.
		/// </summary>
		Dictionary<string, ConsoleCommand> _commands = new Dictionary<string, ConsoleCommand>();
		/// <summary>
		/// Grows with every Unity log message until ClearLogs is called; nothing else trims it.
		/// </summary>
		List<ConsoleLog> _cachedLogs = new List<ConsoleLog>();
		#endregion

		#region Properties
		public IDictionary<string, ConsoleCommand> Commands
		{
			get { return _commands; }
		}
		public List<ConsoleLog> CachedLogs
		{
			get { return _cachedLogs; }
		}
		#endregion

		#region Unity Callbacks

		/// <summary>
		/// Duplicates return before subscribing or registering anything, so only the singleton
		/// receives log callbacks and owns the command list.
		/// </summary>
		void Awake()
		{
			// instance control
			if (Instance != null)
			{
				BravaNia.Destroy(gameObject);
				return;
			}
			Instance = this;
			// Keeps the console and its cached logs across scene loads.
			DontDestroyOnLoad(gameObject);

			// log subscription
			Application.logMessageReceived += Application_LogMessageReceived;

			// add commands
			AddCommand("help", "show help on how to use the console", DeveloperConsoleCommands.Help, "[bool [i]description[/i]]");
			AddCommand("fps", "show frames per second counter", DeveloperConsoleCommands.FPS, "[bool [i]state[/i]]");
			// The last argument is the hidden flag: entries marked true run only when typed in
			// full and are neither listed in help nor suggested.
			AddCommand("devtools.system", string.Empty, DeveloperConsoleCommands.System, null, false);
			AddCommand("devtools.god", string.Empty, DeveloperConsoleCommands.ToggleGodMode, string.Empty, true);
			AddCommand("devtools.log.dump", string.Empty, DeveloperConsoleCommands.DumpLog, string.Empty, true);
			AddCommand("devtools.log.view", string.Empty, DeveloperConsoleCommands.ViewLog, "[bool [i]stack trace[/i]]", true);
			AddCommand("devtools.log.clear", string.Empty, DeveloperConsoleCommands.ClearLog, string.Empty, true);
			AddCommand("devtools.time", string.Empty, DeveloperConsoleCommands.ChangeTime, "[number [i]time[/i]]", true);
			AddCommand("devtools.save", string.Empty, DeveloperConsoleCommands.Save, string.Empty, true);
			AddCommand("devtools.options", string.Empty, DeveloperConsoleCommands.DebugOptions, "list", false);
			AddCommand("devtools.testing.timescale", string.Empty, DeveloperConsoleCommands.TimeScale, "[number [i]scale[/i]]", true);
			AddCommand("devtools.testing.console", string.Empty, DeveloperConsoleCommands.TestConsole, "[bool [i]enabled[/i]]", true);
			AddCommand("devtools.audio.debug", string.Empty, DeveloperConsoleCommands.DebugAudio, string.Empty, true);
			AddCommand("devtools.components.camera.reflections", string.Empty, DeveloperConsoleCommands.GlobalReflections, "[bool [i]enabled[/i]]");
		}

		/// <summary>
		/// Also runs on a destroyed duplicate. Removing a handler it never added has no effect, and
		/// the Instance check leaves the live singleton registered.
		/// </summary>
		void OnDestroy()
		{
			// log subscription
			Application.logMessageReceived -= Application_LogMessageReceived;
			
			//Singleton
			if (Instance == this)
			{
				Instance = null;
			}
		}

		/// <summary>
		/// Converts a Unity log callback into a cached ConsoleLog with a colored type prefix. For
		/// example, a warning 'low memory' becomes the colored 'Warning: ' followed by 'low
		/// memory'. It only caches and does not raise Log, so these messages reach the UI only when
		/// read back from CachedLogs.
		/// </summary>
		void Application_LogMessageReceived(string message, string trace, LogType type)
		{
			StringBuilder log = new StringBuilder();

			// insert pretty debugger strings
			switch (type)
			{
				case LogType.Assert:
					log.Append(ASSERT_STRING);
					break;
				case LogType.Error:
					log.Append(ERROR_STRING);
					break;
				case LogType.Exception:
					log.Append(EXCEPTION_STRING);
					break;
				case LogType.Log:
					log.Append(LOG_STRING);
					break;
				case LogType.Warning:
					log.Append(WARNING_STRING);
					break;
			}

			// append message
			log.Append(message);

			// create log
			ConsoleLog consoleLog= new ConsoleLog();
			consoleLog.Message = log.ToString();
			consoleLog.Trace = _outputStackTrace ? trace.FormatColor("606060") : string.Empty;

			_cachedLogs.Add(consoleLog);
		}
		#endregion

		/// <summary>
		/// Writes a header, the text returned by DeveloperConsoleCommands.System(null) and every
		/// cached log to a new text file on the desktop, then returns its path. If writing throws,
		/// it logs the error and returns null.
		/// </summary>
		public string LogToFile()
		{
			string rootFolder = Environment.GetFolderPath(Environment.SpecialFolder.Desktop);
			string filePath = rootFolder + "/Log.txt";
			
			int i = 0;
			// Picks the first unused name: if Log.txt exists it tries Log(0).txt, then Log(1).txt,
			// and so on.
			while (File.Exists(filePath))
			{
				filePath = rootFolder + "/Log(" + i + ").txt";
				i++;
			}
			try
			{
				using (StreamWriter writer = new StreamWriter(filePath, true))
				{
					writer.Write("Stranded Deep Log File: \n\n");

					// Write the system specifications
					writer.Write(DeveloperConsoleCommands.System(null));

					writer.Write("\n\n");
					foreach (ConsoleLog log in _cachedLogs)
					{
						writer.Write(string.Format("{0}\n{1}\n", log.Message, log.Trace));
					}
				}
			}
			catch (Exception e)
			{
				Debug.LogError("DeveloperConsole::LogToFile:: Error writing log to file. \n" + e.ToString());
				return null;
			}
			return filePath;
		}

		public void ClearLogs()
		{
			_cachedLogs.Clear();
		}

		/// <summary>
		/// Public entry point for other components. A null callback is silently ignored, and
		/// commands added here are never hidden.
		/// </summary>
		public void AddConsoleCommand(string command, string description, Func<string, string> callback, string parameters = null)
		{
			if (callback == null)
			{
				return;
			}

			AddCommand(command, description, callback, parameters);
		}
		#region Main Functions

		/// <summary>
		/// Rejects null or empty names with an error and ignores a name that is already present, so
		/// the first registration of a name wins.
		/// </summary>
		void AddCommand(string command, string description, Func<string, string> callback, string parameters = null, bool hidden = false)
		{
			if (string.IsNullOrEmpty(command))
			{
				Debug.LogError("DeveloperConsole::AddCommand(): Could not add command \"" + command + "\" because it is null or empty.");
				return;
			}

			if (_commands.ContainsKey(command))
			{
				return;
			}

			_commands.Add(command, new ConsoleCommand(description, callback, parameters, string.Empty, hidden));

			SortCommands();
		}

		/// <summary>
		/// Builds a new dictionary by adding entries in ascending key order and replaces _commands
		/// with it; the Commands property returns whichever dictionary is current.
		/// </summary>
		void SortCommands()
		{
			if (_commands != null)
			{
				_commands = _commands.OrderBy(command => command.Key)
					.ToDictionary(command => command.Key, command => command.Value);
			}
		}

		/// <summary>
		/// Execute
		/// </summary>
		public void Execute(string command)
		{
			// Every outcome prints the echoed command line first, so the printed message is never
			// empty and Print always raises Log.
			ConsoleLog log = new ConsoleLog();

			// format command
			StringBuilder output = new StringBuilder();
			output.AppendFormat("> {0}\n", command.FormatColor("2B99E7"));

			// check command is valid
			if (string.IsNullOrEmpty(command))
			{
				output.Append(INVALID_COMMAND_STRING);
				log.Message = output.ToString();
				Print(log);
				return;
			}

			// get command tokens
			string[] tokens = command.Split(' ');
			// The command name is the text before the first space, so 'devtools.time 12' gives
			// 'devtools.time'. A leading space makes the name empty, and it is then reported as
			// unrecognized because AddCommand never stores empty names.
			string cmd = tokens[0];

			// check command was found
			if (!_commands.ContainsKey(cmd))
			{
				output.Append(COMMAND_NOT_FOUND_STRING);
				output.Append(cmd);
				output.Append("\n");
				log.Message = output.ToString();
				Print(log);
				return;
			}

			// get argument string
			string arguments = string.Empty;
			// Everything after the name is passed, trimmed, as one string: 'devtools.time   12 '
			// yields '12', and a bare name yields an empty string.
			if (command.Length > cmd.Length)
			{
				arguments = command.Substring(cmd.Length).Trim();
			}

			// execute
			output.Append(_commands[cmd].Callback(arguments));
			log.Message = output.ToString();
			Print(log);
		}

		/// <summary>
		/// Print a log message to all outputs
		/// </summary>
		void Print(ConsoleLog log)
		{
			// Skips logs with no message so subscribers never receive blank entries.
			if (string.IsNullOrEmpty(log.Message))
			{
				return;
			}

			OnLog(log);
		}

		/// <summary>
		/// Find command suggestions
		/// </summary>
		public List<string> GetSuggestions(string input)
		{
			// Keeps visible commands whose names start with the input, ignoring case, and orders
			// shorter names first. Each name is followed by a tab and its grey description. The
			// first input.Length characters are then colored from the name itself: input 'DEV' on
			// 'devtools.system' colors 'dev' and leaves the rest plain.
			return Commands.Keys.Slinq()
				.Where(command => command.StartsWith(input, true, CultureInfo.InvariantCulture) && !Commands[command].Hidden)
				.OrderBy(command => command.Length)
				.Select(command => command + " \t" + Commands[command].Description.FormatColor("CCCCCC"))
				.Select(command => command.Substring(0, input.Length).FormatColor("660090") + command.Substring(input.Length))
				.ToList();
		}
		public string GetHelpList(bool includeDescription)
		{
			StringBuilder output = new StringBuilder();
			// Lists only non-hidden commands, one per line, as name, parameters and description,
			// each in its own color. A null parameter or description becomes an empty string, but
			// both separating spaces remain.
			foreach (string command in Commands.Keys.Where(command => !Commands[command].Hidden))
			{
				output.Append(command.FormatColor("2B99E7"));
				output.Append(" ");
				output.Append(Commands[command].Parameters == null ? string.Empty : Commands[command].Parameters.FormatColor("33EE33"));
				output.Append(" ");
				output.Append(Commands[command].Description == null ? string.Empty : Commands[command].Description.FormatColor("DCDCDC"));
				output.Append("\n");
			}
			return output.ToString();
		}
		#endregion
	}
}
