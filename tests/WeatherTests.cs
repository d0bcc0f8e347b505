using System.Collections.Generic;
using UnityEngine;
using Xunit;

namespace Prinelix.Tests
{
	public class WeatherTests : EngineTest
	{
		[Fact]
		public void TheDailyRollBringsAStormThatBuildsHoldsDissipatesAndResumesPartWayAfterASkip()
		{
			Random.InitState(11);
			SurvivalRig.Scene();
			Engine.DeltaTime = 1f;

			// A storm of the weather prefab: an hour each to build, hold and dissipate.
			var rain = new GameObject("Storm");
			rain.SetActive(false);
			var storm = rain.AddComponent<WeatherEvent>();
			SurvivalRig.Set(storm, "_percentage", 100);
			SurvivalRig.Set(storm, "_buildTime", 60f);
			SurvivalRig.Set(storm, "_duration", 60f);
			SurvivalRig.Set(storm, "_dissipateTime", 60f);
			SurvivalRig.Set(storm, "_humidity", 100f);
			foreach (string gradient in new[] { "_sunColorGradient", "_moonColorGradient", "_ambientSkyColorGradient", "_ambientGroundColorGradient" })
			{
				SurvivalRig.Set(storm, gradient, new Gradient());
			}
			SurvivalRig.Set(storm, "_effects", new List<WeatherEventEffectBase>());
			var weather = new GameObject("Weather");
			weather.SetActive(false);
			var atmosphereStorm = weather.AddComponent<AtmosphereStorm>();
			SurvivalRig.Set(atmosphereStorm, "_percentage", 100);
			SurvivalRig.Set(atmosphereStorm, "_weatherEvents", new List<WeatherEvent> { storm });
			weather.SetActive(true);
			int started = 0, stopped = 0;
			atmosphereStorm.WeatherStarted += e => started++;
			atmosphereStorm.WeatherStopped += () => stopped++;

			// Midnight (1200 s from noon) rolls the day's weather; it starts between 7:00 and 16:00.
			Engine.Run(1201);
			Assert.Same(storm, atmosphereStorm.CurrentWeatherEvent);
			Assert.False(storm.HasStarted);
			Engine.Run(1700);
			Assert.True(storm.HasStarted);
			Assert.Equal(1, started);
			Assert.Equal(1, atmosphereStorm.Rain);

			Engine.Run(300);
			Assert.Equal(1, stopped);
			Assert.Null(atmosphereStorm.CurrentWeatherEvent);
			Assert.False(rain.activeSelf);

			// A skip into the middle of the next day's storm resumes it part-way, past build-up.
			Engine.Run(410);
			Singleton<GameTime>.Instance.MilitaryTime = storm.StartTime + 1.5f;
			Engine.Frame();
			Assert.Equal(1f, storm.NormalizedFadeValue);
		}
	}
}
