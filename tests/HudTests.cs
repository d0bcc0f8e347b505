/*
 * Builds HUD parts on a bare canvas object and checks them against a survival player composed by
 * SurvivalRig. The parts are an oxygen meter view with its slider, driven by OxygenHudPresenter,
 * and a general notifications presenter that uses a notification prefab. Each part is created
 * inactive, its serialized fields are filled through SceneBuilder.Set, and then it is activated.
 * The player's camera is placed at y = -5 beside an Ocean. The test then checks that the slider
 * shows oxygen over max oxygen and that raised notifications finish in the asserted order.
 */
using System.Collections.Generic;
using Prinelix.UI;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static Prinelix.Example.SceneBuilder;

namespace Prinelix.Tests
{
	/// <summary>
	/// The HUD of the player's UI canvas: the oxygen meter fed by the player's vitals, and the
	/// general notifications shown one at a time by priority.
	/// </summary>
	public class HudTests : EngineTest
	{
		private static GameObjectViewAdapter Panel(GameObject gameObject)
		{
			// Wraps the given game object through the adapter's private _gameObject field.
			var panel = new GameObjectViewAdapter();
			Set(panel, "_gameObject", gameObject);
			return panel;
		}

		private static TMPPlayerOxygenHudViewAdapter OxygenMeter(GameObject canvas)
		{
			var meter = Child(canvas, "OxygenMeter", false);
			var view = meter.AddComponent<TMPPlayerOxygenHudViewAdapter>();
			Set(view, "_panel", Panel(Child(meter, "Panel", false)));
			var slider = Child(meter, "Slider", false);
			slider.AddComponent<Slider>();
			var sliderView = slider.AddComponent<TMPSliderViewAdapter>();
			Set(sliderView, "_label", Label(slider, "Label"));
			Set(sliderView, "_valueLabel", Label(slider, "Value"));
			Set(view, "_oxygenSlider", sliderView);
			// The slider is activated before its parent, so both become active together when the
			// meter is switched on.
			slider.SetActive(true);
			meter.SetActive(true);
			return view;
		}

		private static void GeneralNotifications(GameObject canvas)
		{
			// The prefab stays inactive; it reaches the notifications presenter only as its
			// _notificationPrefab.
			var prefab = Child(canvas, "NotificationPrefab", false);
			var view = prefab.AddComponent<UGeneralNotificationViewAdapter>();
			Set(view, "_titleLabel", Label(prefab, "Title"));
			Set(view, "_messageLabel", Label(prefab, "Message"));
			Set(view, "_animator", prefab.AddComponent<Animator>());
			Set(view, "_notificationGameObject", Child(prefab, "Box"));
			Set(prefab.AddComponent<GeneralNotificationPresenter>(), "_view", view);

			var notifications = Child(canvas, "Notifications", false);
			var listView = notifications.AddComponent<UGeneralNotificationsViewAdapter>();
			Set(listView, "_notificationsContainer", new TransformViewAdapter(Child(notifications, "Container").transform));
			Set(notifications.AddComponent<GeneralNotificationsPresenter>(), "_view", listView);
			Set(notifications.GetComponent<GeneralNotificationsPresenter>(), "_notificationPrefab", prefab.GetComponent<GeneralNotificationPresenter>());
			notifications.SetActive(true);
		}

		private static LocalizedNotification Raise(string message, NotificationPriority priority, List<string> finished)
		{
			var notification = new LocalizedNotification(new Notification());
			notification.Priority = priority;
			notification.Duration = 1f;
			notification.MessageText.SetTerm(message);
			// Records each message as its notification finishes, so the test can compare the
			// finishing order.
			notification.Finished += n => finished.Add(message);
			notification.Raise();
			return notification;
		}

		[Fact]
		public void PlayerValuesReachTheMetersAndNotificationsQueueByPriority()
		{
			Example.Scenes.ConfigureInput();
			Example.Scenes.BuildCommon();
			SurvivalRig.Scene();
			Player player = SurvivalRig.Compose();
			new GameObject("Ocean").AddComponent<Ceto.Ocean>();
			player.PlayerCamera.transform.position = new Vector3(0f, -5f, 0f);
			var canvas = new GameObject("PlayerCanvas");
			var oxygen = canvas.AddComponent<OxygenHudPresenter>();
			oxygen.SetView(OxygenMeter(canvas));
			GeneralNotifications(canvas);
			// The player UI hands its player to the presenters on its canvas.
			oxygen.SetPlayer(player);
			Engine.Frame();

			Engine.DeltaTime = 0.1f;
			// Ten frames of 0.1 s give one second of oxygen use.
			Engine.Run(10);
			float shown = canvas.GetComponentInChildren<Slider>().normalizedValue;
			Assert.InRange(shown, 0.01f, 0.99f);
			// The slider must agree with the statistics to three decimal places, not just lie
			// strictly between empty and full.
			Assert.Equal(player.Statistics.Oxygen / player.Statistics.MaxOxygen, shown, 3);

			// While one is up, a notification of no priority is dropped and an immediate one ends
			// the current one; the rest wait their turn.
			var finished = new List<string>();
			Raise("FIRST", NotificationPriority.Normal, finished);
			Engine.Frame();
			Raise("NONE", NotificationPriority.None, finished);
			Raise("SECOND", NotificationPriority.Low, finished);
			Raise("URGENT", NotificationPriority.Immediate, finished);
			// After 12 frames (1.2 s) only FIRST, lasting 1 s, has finished.
			Engine.Run(12);
			Assert.Equal(new[] { "FIRST" }, finished);
			Engine.Run(60);
			// NONE never finishes; SECOND finishes before URGENT.
			Assert.Equal(new[] { "FIRST", "SECOND", "URGENT" }, finished);
		}
	}
}
