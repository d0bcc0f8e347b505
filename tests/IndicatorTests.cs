using Prinelix.UI;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static Prinelix.Example.SceneBuilder;

namespace Prinelix.Tests
{
	/// <summary>
	/// The damage arrows and the full-screen effects of the player's UI canvas, fed by the player's
	/// vitals.
	/// </summary>
	public class IndicatorTests : EngineTest
	{
		private static UTextureViewAdapter Overlay(GameObject canvas, string name)
		{
			var overlay = Child(canvas, name);
			overlay.AddComponent<RawImage>();
			return overlay.AddComponent<UTextureViewAdapter>();
		}

		private static IndicatorPresenter Indicators(GameObject canvas)
		{
			var arrow = Child(canvas, "ArrowPrefab", false);
			var arrowView = arrow.AddComponent<UIndicatorElementView>();
			Set(arrowView, "_indicatorImage", Child<UImageViewAdapter>(arrow, "Image"));
			Set(arrow.AddComponent<DamageIndicatorElement>(), "_view", arrowView);
			arrow.SetActive(true);

			var indicators = Child(canvas, "Indicators");
			var view = indicators.AddComponent<UIndicatorView>();
			Set(view, "_indicatorPrefab", arrow.GetComponent<DamageIndicatorElement>());
			Set(view, "_indicatorContainer", new TransformViewAdapter(Child(indicators, "Container").transform));
			var presenter = indicators.AddComponent<IndicatorPresenter>();
			presenter.SetView(view);
			return presenter;
		}

		[Fact]
		public void DamageAndDrowningReachTheArrowsAndScreenEffects()
		{
			Example.Scenes.ConfigureInput();
			Example.Scenes.BuildCommon();
			SurvivalRig.Scene();
			Player player = SurvivalRig.Compose();
			new GameObject("Ocean").AddComponent<Ceto.Ocean>();
			var canvas = new GameObject("PlayerCanvas");
			IndicatorPresenter indicators = Indicators(canvas);
			var damage = canvas.AddComponent<DamageScreenEffect>();
			damage.SetView(Overlay(canvas, "Damage"));
			var drowning = canvas.AddComponent<DrowningScreenEffect>();
			drowning.SetView(Overlay(canvas, "Drowning"));
			// The player UI hands its player to the components on its canvas.
			indicators.SetPlayer(player);
			damage.SetPlayer(player);
			drowning.SetPlayer(player);
			Engine.Frame();

			// A hit from the player's right turns an arrow to the right and flashes the damage
			// overlay; both fade away.
			Engine.DeltaTime = 0.1f;
			player.Statistics.ApplyDamage(5f, player.transform.position + player.transform.right * 10f);
			Engine.Run(20);
			Transform container = canvas.transform.Find("Indicators/Container");
			Assert.Equal(1, container.childCount);
			Assert.Equal(270f, container.GetChild(0).localEulerAngles.z, 0);
			RawImage flash = canvas.transform.Find("Damage").GetComponent<RawImage>();
			Assert.InRange(flash.color.a, 0.1f, 0.9f);
			Engine.Run(40);
			Assert.Equal(0, container.childCount);
			Assert.Equal(0f, flash.color.a);

			// Under water with no oxygen left the drowning overlay darkens with the drown timer.
			player.PlayerCamera.transform.position = new Vector3(0f, -5f, 0f);
			Engine.DeltaTime = 1f;
			WorldScene.RunUntil(() => player.Statistics.Oxygen <= 0f);
			Engine.Run(3);
			RawImage dark = canvas.transform.Find("Drowning").GetComponent<RawImage>();
			Assert.InRange(dark.color.a, 0.01f, 0.99f);
			Assert.Equal(player.Statistics.DrowningTimer / 10f, dark.color.a, 3);
		}
	}
}
