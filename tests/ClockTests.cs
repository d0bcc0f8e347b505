/*
 * Checks that one game day takes 2400 seconds at one second per frame, and that the watch face
 * then shows the time, date, days survived and health. The test counts hour and day events while
 * the engine runs, then builds a player and a watch whose nonpublic view fields are filled by
 * reflection and later read back the same way.
 */
using System.Reflection;
using Prinelix.UI;
using UnityEngine;
using UnityEngine.Events;
using Xunit;

namespace Prinelix.Tests
{
	public class ClockTests : EngineTest
	{
		[Fact]
		public void ADayPassesIn2400SecondsAndTheWatchShowsIt()
		{
			SurvivalRig.Scene();
			GameTime time = Singleton<GameTime>.Instance;
			GameCalendar calendar = Singleton<GameCalendar>.Instance;
			calendar.Month = 2;
			calendar.Day = 3;
			// Handlers are attached after this frame, so only ticks from the run below are
			// counted.
			Engine.Frame();
			int hourTicks = 0, dayTicks = 0;
			time.HourTick += () => hourTicks++;
			time.DayTick += () => dayTicks++;

			Engine.DeltaTime = 1f;
			// 2401 frames go just past 2400 s, one day at 100 s a game hour, so 24 hour ticks and
			// one day tick are expected.
			Engine.Run(2401);

			Assert.Equal(1, dayTicks);
			Assert.Equal(24, hourTicks);
			Assert.Equal("12:00", GameTime.GetFormattedTime());
			Assert.Equal("05 MAR", calendar.GetDate());

			SurvivalRig.Input();
			Player player = SurvivalRig.Compose();
			TMPBeepiWatchViewAdapter view = Watch(player);
			// 350 damage is expected to leave the health bar at half.
			player.Statistics.ApplyDamage(350f);
			player.Watch.Show();

			Assert.True(view.Visible);
			Assert.Equal("12:00", Label(view, "_clockLabel"));
			Assert.Equal("05 MAR", Label(view, "_dateLabel"));
			Assert.Equal("1 DAYS SURVIVED", Label(view, "_daysLabel"));
			Assert.Equal(0.5f, Bar(view, "_healthBar"), 3);
		}

		/// <summary>
		/// The watch of the player prefab: its controller with the 2D face (labels and bars) and the
		/// 3D screen, and the player UI it suspends while shown.
		/// </summary>
		private static TMPBeepiWatchViewAdapter Watch(Player player)
		{
			var face = new GameObject("Watch2D");
			face.SetActive(false);
			var view = face.AddComponent<TMPBeepiWatchViewAdapter>();
			// Each nonpublic field of a component type gets a child object holding a component of
			// exactly that type, so the face has its labels and bars without a prefab.
			foreach (FieldInfo field in typeof(TMPBeepiWatchViewAdapter).GetFields(BindingFlags.Instance | BindingFlags.NonPublic))
			{
				if (typeof(Component).IsAssignableFrom(field.FieldType))
				{
					var part = new GameObject(field.Name);
					part.transform.SetParent(face.transform);
					field.SetValue(view, part.AddComponent(field.FieldType));
				}
			}
			SurvivalRig.Set(view, "_watchModes", new GameObjectViewAdapter[0]);
			face.SetActive(true);

			var controller = player.gameObject.AddComponent<WatchController>();
			SurvivalRig.Set(controller, "_2dView", view);
			SurvivalRig.Set(controller, "_3dView", new GameObject("Watch3D").AddComponent<WatchScreenViewAdapter>());
			SurvivalRig.Set(controller, "_onShowView", new UnityEvent());
			SurvivalRig.Set(player, "_watch", controller);
			controller.SetPlayer(player);

			var ui = new GameObject("PlayerUI");
			ui.SetActive(false);
			SurvivalRig.Set(ui.AddComponent<PlayerUI>(), "_controllerViews", new System.Collections.Generic.List<UiThing>());
			player.SetUI(ui.GetComponent<PlayerUI>());
			player.Statistics.GetPlayerEffect<Sunburn>().Protected = true;
			return view;
		}

		private static string Label(TMPBeepiWatchViewAdapter view, string field)
		{
			// Reads a nonpublic label field by name; with a wrong name GetField returns null and
			// the call throws.
			return ((TMPLabelViewAdapter)typeof(TMPBeepiWatchViewAdapter).GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(view)).Text;
		}

		private static float Bar(TMPBeepiWatchViewAdapter view, string field)
		{
			return ((USliderViewAdapter)typeof(TMPBeepiWatchViewAdapter).GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(view)).NormalizedValue;
		}
	}
}
