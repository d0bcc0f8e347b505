/*
 * Fades a set of particle systems in and out with a weather event by scaling each one's emission
 * rate. InitializeEffect records each system's starting maximum rate over time once, zeroes the
 * rate, and activates and plays the system. UpdateEffect sets the rate to the fade times that
 * recorded rate and keeps the effect's object 1.4 units above the local player. Cease deactivates
 * the systems.
 */
using UnityEngine;

namespace Prinelix {
	public class ParticlesWeatherEventEffect : WeatherEventEffectBase {

		[System.Serializable]
		public class Particles {
			[SerializeField] private ParticleSystem _particleSystem;
			private float _originalEmission;
			/// <summary>
			/// Guards the first read of the rate, so later events reuse the recorded value instead
			/// of the zero that InitializeEffect leaves behind.
			/// </summary>
			private bool _initialized;

			public ParticleSystem ParticleSystem { get { return _particleSystem; } }

			public float OriginalEmission { get { return _originalEmission; } set { _originalEmission = value; } }

			public bool Initialized { get { return _initialized; } set { _initialized = value; } }
		}

		[SerializeField] private Particles[] _particles;

		public override void InitializeEffect (global::WeatherEvent weather) {
			base.InitializeEffect(weather);
			if (_particles.Length == 0) {
				return;
			}

			for (int i = 0; i < _particles.Length; ++i) {
				Particles particles = _particles[i];
				if (particles.Initialized == false) {
					particles.OriginalEmission = particles.ParticleSystem.emission.rateOverTime.constantMax;
					particles.Initialized = true;
				}
				
				ParticleSystem.EmissionModule emission = particles.ParticleSystem.emission;
				emission.rateOverTime = 0.0f;

				particles.ParticleSystem.gameObject.SetActive(true);
				particles.ParticleSystem.Play();
			}
		}

		public override void UpdateEffect (float normalizedFade) {
			if (_particles.Length == 0) {
				return;
			}

			for (int i = 0; i < _particles.Length; ++i) {
				Particles particles = _particles[i];
				float newEmissionRate = normalizedFade * particles.OriginalEmission;

				ParticleSystem.EmissionModule emission = particles.ParticleSystem.emission;
				emission.rateOverTime = newEmissionRate;

				// Moves this component's own transform, not the particle systems, to the player's
				// height plus 1.4 while keeping x and z; this runs once per entry.
				transform.position = new Vector3(transform.position.x, PlayerRegistry.LocalPlayer.transform.position.y + 1.4f, transform.position.z);

				ParticleSystemRenderer particleRenderer = particles.ParticleSystem.gameObject.GetComponent<ParticleSystemRenderer>();
				if (PlayerRegistry.LocalPlayer.Movement.inWater && !PlayerRegistry.LocalPlayer.Movement.isFloating) {
					particleRenderer.enabled = false;
				}
				else {
					particleRenderer.enabled = true;
				}
			}
		}

		public override void Cease () {
			base.Cease();
			if (_particles.Length == 0) {
				return;
			}

			for (int i = 0; i < _particles.Length; ++i) {
				_particles[i].ParticleSystem.gameObject.SetActive(false);
			}
		}

	}
}
