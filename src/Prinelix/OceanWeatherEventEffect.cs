/*
 * Blends the Ceto ocean's wave spectrum toward this event's wave age, wind speed and foam amount.
 * InitializeEffect snapshots the spectrum's current values, UpdateEffect lerps from that snapshot
 * to the target by the fade value, and Cease writes the snapshot back. Each step returns early
 * when no ocean instance exists.
 */
using UnityEngine;
using Ceto;

namespace Prinelix {
	public class OceanWeatherEventEffect : WeatherEventEffectBase {

		[System.Serializable]
		public struct OceanProperties {
			public float WaveAge;
			public float WindSpeed;
			public float FoamAmount;
		}

		[SerializeField] private OceanProperties _oceanProperties;

		private OceanWeatherEventEffect.OceanProperties _previousOceanProperties;
		private WaveSpectrum _spectrum;

		public override void InitializeEffect (global::WeatherEvent weather) {
			base.InitializeEffect (weather);
			if (Ceto.Ocean.Instance == null) {
				return;
			}

			if (_spectrum == null) {
				_spectrum = Ceto.Ocean.Instance.Spectrum;
			}

			_previousOceanProperties = new OceanProperties();
			_previousOceanProperties.WaveAge = _spectrum.waveAge;
			_previousOceanProperties.WindSpeed = _spectrum.windSpeed;
			_previousOceanProperties.FoamAmount = _spectrum.foamAmount;
		}

		public override void UpdateEffect (float normalizedFade) {
			if (Ceto.Ocean.Instance == null) {
				return;
			}
			
			if (_spectrum.IsCreatingNewCondition == false) {
				// wind speed
				float newWindSpeed = Mathf.Lerp(_previousOceanProperties.WindSpeed, _oceanProperties.WindSpeed, normalizedFade);
				// Snaps wind speed to steps of 0.05 so the spectrum is written only when the value
				// crosses a step; for example, 7.37 becomes 7.35.
				newWindSpeed = Mathf.Round(newWindSpeed / 0.05f) * 0.05f;
				if (!Mathf.Approximately(_spectrum.windSpeed, newWindSpeed)) {
					_spectrum.windSpeed = newWindSpeed;
				}

				// wave age
				float newWaveAge = Mathf.Lerp(_previousOceanProperties.WaveAge, _oceanProperties.WaveAge, normalizedFade);
				// Wave age uses steps of 0.02; for example, 0.851 becomes 0.86.
				newWaveAge = Mathf.Round(newWaveAge / 0.02f) * 0.02f;
				if (!Mathf.Approximately(_spectrum.waveAge, newWaveAge)) {
					_spectrum.waveAge = newWaveAge;
				}

				// foam
				_spectrum.foamAmount = Mathf.Lerp(_previousOceanProperties.FoamAmount, _oceanProperties.FoamAmount, normalizedFade);
			}			
		}

		public override void Cease () {
			if (Ceto.Ocean.Instance == null) {
				return;
			}

			_spectrum.waveAge = _previousOceanProperties.WaveAge;
			_spectrum.windSpeed = _previousOceanProperties.WindSpeed;
			_spectrum.foamAmount = _previousOceanProperties.FoamAmount;
		}
	}
}
