using UnityEngine;
using Xunit;

namespace Prinelix.Tests
{
	public class SunTests : EngineTest
	{
		[Fact]
		public void TheClockMovesTheSunAcrossTheSkyAndHandsTheLightToTheMoon()
		{
			SurvivalRig.Scene();
			Engine.DeltaTime = 1f;

			// The sky of the game scene: a dome of radius 1000, a sun and a moon light on it.
			var sky = new GameObject("Atmosphere");
			sky.SetActive(false);
			var atmosphere = sky.AddComponent<Atmosphere>();
			var dome = new GameObject("Sky Dome").AddComponent<MeshRenderer>();
			dome.transform.localScale = Vector3.one * 1000f;
			SurvivalRig.Set(atmosphere, "_skyDome", dome);
			SurvivalRig.Set(atmosphere, "_skyColorPolariser", new Gradient());
			Atmosphere.Illuminary sun = Illuminary("Sun"), moon = Illuminary("Moon");
			SurvivalRig.Set(atmosphere, "_sunIlluminary", sun);
			SurvivalRig.Set(atmosphere, "_moonIlluminary", moon);
			sky.SetActive(true);

			// The clock starts at noon: the sun stands high (about 67 degrees on day 180 at the
			// equator) and lights the world alone.
			Engine.Frame();
			Assert.True(atmosphere.DayTime);
			Assert.InRange(sun.Transform.position.y / 990f, 0.9f, 0.93f);
			Assert.True(sun.Light.enabled);
			Assert.False(moon.Light.enabled);
			Assert.Equal(1f, sun.Light.intensity);
			int turns = 0;
			atmosphere.SunsetEvent += () => turns++;

			// Past 18:00 (600 s of the clock later) the sun is down and the moon has taken over;
			// by midnight it stands opposite the sun.
			Engine.Run(640);
			Assert.False(atmosphere.DayTime);
			Assert.Equal(1, turns);
			Assert.True(moon.Light.enabled);
			Assert.False(sun.Light.enabled);
			Engine.Run(560);
			Assert.InRange(sun.Transform.position.y / 990f, -0.93f, -0.9f);
			Assert.Equal(-sun.Transform.position.y, moon.Transform.position.y, 1);

			// And it rises again in the morning (by 07:00).
			Engine.Run(700);
			Assert.True(atmosphere.DayTime);
			Assert.Equal(2, turns);
		}

		private static Atmosphere.Illuminary Illuminary(string name)
		{
			var illuminary = new Atmosphere.Illuminary();
			var body = new GameObject(name);
			illuminary.Light = body.AddComponent<Light>();
			SurvivalRig.Set(illuminary, "_gameObject", body);
			SurvivalRig.Set(illuminary, "_intensity", 1f);
			SurvivalRig.Set(illuminary, "_gradient", new Gradient());
			return illuminary;
		}
	}
}
