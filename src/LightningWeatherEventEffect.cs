/*
 * Flashes lightning while its weather event is active. Each update with no flash running picks a
 * random entry, and a MEC coroutine plays that entry's clip and drives the light intensity and the
 * global _SheetLightning shader float from its curve. It then waits out the interval and the clip
 * before clearing both. The _isDone flag is shared by the coroutine and Cease so that one flash
 * runs at a time.
 */
using UnityEngine;
using MEC;
using System.Collections.Generic;

public class LightningWeatherEventEffect : Prinelix.WeatherEventEffectBase {

	[System.Serializable]
	public class LightningEffect {
		public AnimationCurve LightCurve;
		public float LightIntensity;
		public AudioClip Clip;
		public float Duration;
		public float Interval;
	}

	[SerializeField] private Light _light;
	[SerializeField] private AudioSource _audio;

	[SerializeField] private LightningEffect[] _lightningEffects;

	private CoroutineHandle _lightningSequence;
	/// <summary>
	/// Starts true so the first active update launches a flash; the coroutine sets it false at once
	/// and back to true only after its wait ends.
	/// </summary>
	private bool _isDone = true;

	public override void UpdateEffect (float normalizedFade) {
		if (!WeatherEvent.IsActive) {
			return;
		}

		if (_isDone) {
			LightningEffect lightning = _lightningEffects[Random.Range(0, _lightningEffects.Length)];
			_lightningSequence = Timing.RunCoroutine(Lightning_Sequence(lightning));
		}
	}

	private IEnumerator<float> Lightning_Sequence (LightningEffect lightning) {
		_isDone = false;

		_light.enabled = true;
		_audio.clip = lightning.Clip;
		_audio.Play();
		
		float timer = 0.0f;
		while (timer < lightning.Duration) {
			timer += Time.deltaTime;

			float normalizedTimer = timer / lightning.Duration;
			float value = lightning.LightCurve.Evaluate(normalizedTimer);
			_light.intensity = value * lightning.LightIntensity;
			Shader.SetGlobalFloat("_SheetLightning", value);
			yield return 0f;
		}
		
		while (timer < lightning.Duration + lightning.Interval || _audio.isPlaying) {
			timer += Time.deltaTime;
			yield return 0f;
		}

		Shader.SetGlobalFloat("_SheetLightning", 0f);
		_light.enabled = false;
		_isDone = true;
	}

	public override void Cease () {
		base.Cease();
		// Killing the coroutine skips its cleanup, so the light and shader value are cleared and
		// _isDone is reset here to let a later event start flashing again.
		Timing.KillCoroutines(_lightningSequence);
		Shader.SetGlobalFloat("_SheetLightning", 0f);
		_light.enabled = false;
		_isDone = true;
	}

}
