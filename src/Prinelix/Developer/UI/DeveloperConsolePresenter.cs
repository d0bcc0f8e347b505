/*
 * Connects a developer console view to the shared DeveloperConsole. Typed lines are sent to
 * Execute on Submit, and every message raised by the console's Log event is appended to the output
 * label. Initialize must be called once with a view: it keeps only the first presenter, registers
 * a 'clear' command, subscribes to Log and starts hidden. It disables itself instead when no
 * console exists. The backslash key toggles the view, and showing it moves input from the default
 * maps to the menu map for player 0.
 */
using System.Linq;
using UnityEngine;
using Prinelix.UI;
using Prinelix.Utilities;
using Prinelix.Utilities.UGUI;
using System.Text;

namespace Prinelix.Developer.UI
{
    public class DeveloperConsolePresenter : MonoBehaviour
    {
        static DeveloperConsolePresenter _Instance = null;
        public static DeveloperConsolePresenter Instance { get { return _Instance; } }
        /// <summary>
        /// Mirrors view visibility, so it is valid only after Initialize has stored a view.
        /// </summary>
        public bool IsOpen { get { return _view.Visible; } }

        /// <summary>
        /// Placeholder written back into the input field after each Show and after each submitted
        /// command.
        /// </summary>
        const string TEXT_DEFAULT = "Enter command...";

        IDeveloperConsoleViewAdapter _view = null;
        DeveloperConsole _console = null;

        public void Initialize(IDeveloperConsoleViewAdapter view)
	    {
            // Destroy if an instance of this presenter is found.
            if(_Instance)
            {
                BravaNia.Destroy(gameObject);
                return;
            }

            _Instance = this;
            _view = view;

            #region Set up Console Commands
            _console = DeveloperConsole.Instance;

            if (_console)
            {
                // Registration goes through AddConsoleCommand, so if 'clear' already exists the
                // earlier callback stays in place.
                _console.AddConsoleCommand("clear", "clears the console", DeveloperConsolePresenter.Clear);
                _console.Log += DeveloperConsole_Log;
            }
            else
            {
                Debug.LogError("DeveloperConsoleUI::Start:: Error finding DeveloperConsole instance.");
                enabled = false;
                return;
            }
            #endregion

            ClearControlEvents();
            SetControlEvents();

            // Hide does nothing when the view is not visible, so this call only takes effect if
            // the view starts out shown.
            Hide();
	    }
        /// <summary>
        /// Unsubscribes so that the console, which survives scene loads, keeps no handler pointing
        /// at a destroyed presenter.
        /// </summary>
        private void OnDestroy()
        {
            if (_console)
            {
                _console.Log -= DeveloperConsole_Log;
            }
        }
        public void Show()
        {
            _view.Show();
			RewiredUtilities.SetAndCacheMapsEnabled(RewiredUtilities.Players, false, RewiredMapCategory.Default);
			RewiredUtilities.SetAndCacheMapsEnabled(Rewired.ReInput.players.GetPlayer(0), true, RewiredMapCategory.Menu);
            _view.InputField.Text = TEXT_DEFAULT;
            _view.InputField.Select();
        }

        public void Hide()
        {
            if (_view.Visible)
            {
                _view.Hide();
				RewiredUtilities.SetAndCacheMapsEnabled(Rewired.ReInput.players.GetPlayer(0), false, RewiredMapCategory.Menu);
                RewiredUtilities.SetAndCacheMapsEnabled(RewiredUtilities.Players, true, RewiredMapCategory.Default);
            }
        }

        void ClearControlEvents()
        {

        }

        void SetControlEvents()
        {
            _view.InputField.KeyDown  += InputField_KeyDown;
        }

        /// <summary>
        /// Checked every frame; the same key both opens and closes the view.
        /// </summary>
        void Update()
        {
            if (Input.GetKeyDown(KeyCode.Backslash))
            {
                if (_view.Visible)
                {
					Hide();
                }
                else
                {
                    Show();
                }
            }
        }

        public void Clear()
        {
            _view.OutputLabel.Text = "\n";
        }

        /// <summary>
        /// Appends each console message and its trace, each followed by a newline. Command output
        /// has a null Trace, which string.Format renders as an empty line.
        /// </summary>
        void DeveloperConsole_Log(DeveloperConsole.ConsoleLog log)
        {
            // Append Debugger Output
            _view.OutputLabel.Text += string.Format("{0}\n{1}\n", log.Message, log.Trace);
        }

        /// <summary>
        /// Appends the whole cached Unity log to the current output without clearing it first; with
        /// stacktrace false, only the messages are written.
        /// </summary>
        public void LoadLogs(bool stacktrace = true)
        {
            StringBuilder text = new StringBuilder();

            for (int i = 0; i < DeveloperConsole.Instance.CachedLogs.Count; i++)
            {
                DeveloperConsole.ConsoleLog log = DeveloperConsole.Instance.CachedLogs[i];

                if (stacktrace)
                {
                    text.Append(string.Format("{0}\n{1}\n", log.Message, log.Trace));
                }
                else
                {
                    text.Append(string.Format("{0}\n", log.Message));
                }
            }
            _view.OutputLabel.Text += text.ToString();
        }

        /// <summary>
        /// Runs on every key event from the field but acts only in the frame the Submit button goes
        /// down. An empty field is ignored and its text is kept.
        /// </summary>
        public void InputField_KeyDown(string arg)     
        {
            if (Input.GetButtonDown("Submit"))
            {
                // Nothing was written
                if (string.IsNullOrEmpty(_view.InputField.Text))
                {
                    return;
                }

                _console.Execute(_view.InputField.Text);
				_view.InputField.Text = TEXT_DEFAULT;
				_view.InputField.Select();
            }
        }

        /// <summary>
        /// Callback for the 'clear' command. It returns null when no DeveloperConsole exists and a
        /// failure message when no presenter exists. Otherwise it clears the label and returns an
        /// empty string, so Execute prints just the echoed command.
        /// </summary>
        public static string Clear(string param)
        {
            if (!DeveloperConsole.Instance)
            {
                return null;
            }

            if (!Instance)
            {
                return "Failed. No DeveloperConsoleUI component found.";
            }

            Instance.Clear();

            return string.Empty;
        }
    }
}
