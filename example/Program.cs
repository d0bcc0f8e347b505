using System;
using System.Collections.Concurrent;
using System.Threading;
using Prinelix.UI;
using Rewired;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace Prinelix.Example
{
	/// <summary>
	/// Starts the game as the engine would: the boot scene, then the frame loop until the game quits
	/// or the frame limit (first argument, default 36000 frames = 10 minutes of game time) is
	/// reached. Each line read from standard input is one press of the confirm button (action
	/// UI_Confirm, which also submits the selected button), delivered at most every 3 seconds.
	/// </summary>
	public static class Program
	{
		private const int PressInterval = 180;

		public static int Main(string[] args)
		{
			int frameLimit = args.Length > 0 ? int.Parse(args[0]) : 36000;
			var presses = new ConcurrentQueue<string>();
			var reader = new Thread(() =>
			{
				string line;
				while ((line = Console.In.ReadLine()) != null) presses.Enqueue(line);
			});
			reader.IsBackground = true;
			reader.Start();

			Scenes.Start();
			int lastPress = -PressInterval;
			for (int frame = 0; frame < frameLimit && !Engine.QuitRequested; frame++)
			{
				if (frame == lastPress + 1)
				{
					ReInput.StandIn.SetButton(0, RewiredAction.UI_Confirm, false);
				}
				if (frame - lastPress >= PressInterval && presses.TryDequeue(out _))
				{
					Debug.Log("Host:: Confirm pressed.");
					ReInput.StandIn.SetButton(0, RewiredAction.UI_Confirm, true);
					Submit();
					lastPress = frame;
				}
				Engine.Frame();
			}

			Debug.Log(Engine.QuitRequested ? "Host:: The game quit." : "Host:: Frame limit reached.");
			return 0;
		}

		/// <summary>
		/// The input module's part: a confirm press clicks the selected button of every event system.
		/// </summary>
		public static void Submit()
		{
			foreach (var eventSystem in UnityEngine.Object.FindObjectsOfType<EventSystem>())
			{
				var selected = eventSystem.currentSelectedGameObject;
				var button = selected != null ? selected.GetComponent<Button>() : null;
				if (button != null && button.IsInteractable())
				{
					var dialogue = selected.GetComponentInParent<DialogueBoxViewAdapter>();
					if (dialogue != null)
					{
						Debug.Log("Host:: Dialogue \"" + dialogue.Title.GetComponent<TMPro.TMP_Text>().text + "\": " + dialogue.Message.GetComponent<TMPro.TMP_Text>().text);
					}
					Debug.Log("Host:: Confirm clicks \"" + selected.GetComponentInChildren<TMPro.TMP_Text>()?.text + "\".");
					button.onClick.Invoke();
				}
			}
		}
	}
}
