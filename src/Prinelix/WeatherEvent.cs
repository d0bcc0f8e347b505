/*
 * Defines weather event effects: a base class holds the owning WeatherEvent and sets out
 * initialize, update and cease steps, and fog and audio effects build on it. UpdateEffect receives
 * a fade value. The fog effect blends fog height, start distance and a global storm fade toward
 * its targets, and the audio effect ramps its sources from silence toward their original volume.
 * Cease puts the fog back to its original values and switches the audio sources off.
 */
using System;
using UnityEngine;
using UnityEngine.Rendering.PostProcessing;
using Prinelix.PostEffects;

namespace Prinelix
{
    [System.Serializable]
    public abstract class WeatherEventEffectBase : MonoBehaviour
    {
        private global::WeatherEvent _weatherEvent;

        protected global::WeatherEvent WeatherEvent { get { return _weatherEvent; } }

        /// <summary>
        /// Stores the event; overrides call base first so that WeatherEvent is set.
        /// </summary>
        public virtual void InitializeEffect(global::WeatherEvent weather)
        {
            _weatherEvent = weather;
        }

        public abstract void UpdateEffect(float normalizedFade);

        /// <summary>
        /// Empty by default, so effects with nothing to clean up need not override it.
        /// </summary>
        public virtual void Cease() { }
    }

    public class FogWeatherEventEffect : WeatherEventEffectBase
    {
        [SerializeField]
        private AtmosphericFogController _fogController;
        [Range(0, 1)]
        [SerializeField]
        private float _affectFogPercent;
        [SerializeField]
        private float _fogVisibility;
        [SerializeField]
        private float _fogHeight = 80;

        public override void UpdateEffect(float normalizedFade)
        {
            // Example: a fade of 0.5 with _affectFogPercent at 0.6 sets _StormFade to 0.3.
            Shader.SetGlobalFloat("_StormFade", normalizedFade * _affectFogPercent);
            if (_fogController != null)
            {
                // At fade 0 the controller keeps its original height and start distance; at fade 1
                // it reaches _fogHeight and _fogVisibility.
                _fogController.Height = Mathf.Lerp(_fogController.OriginalHeight, _fogHeight, normalizedFade);
                _fogController.StartDistance = Mathf.Lerp(_fogController.OriginalStartDistance, _fogVisibility, normalizedFade);
            }
        }

        public override void Cease()
        {
            base.Cease();
            // Restores every value to its original state, whatever the last fade was.
            Shader.SetGlobalFloat("_StormFade", 0);
            if (_fogController != null)
            {
                _fogController.Height = _fogController.OriginalHeight;
                _fogController.StartDistance = _fogController.OriginalStartDistance;
            }
        }
    }

    public class AudioWeatherEventEffect : WeatherEventEffectBase
    {
        [Serializable]
        public class Audio {
            [SerializeField]
            private AudioSource _audioSource;
            private float _originalVolume;

            private bool _initialized;

            public AudioSource AudioSource { get { return _audioSource; } }
            public float OriginalVolume { get { return _originalVolume; } set { _originalVolume = value; } }
            public bool Initialized { get { return _initialized; } set { _initialized = value; } }
        }

        [SerializeField]
        private Audio[] _audio;

        public override void InitializeEffect(global::WeatherEvent weather)
        {
            base.InitializeEffect(weather);

            // An empty array skips the work; otherwise each source is activated, started and
            // silenced so that UpdateEffect can fade it in.
            if (_audio.Length == 0)
            {

                return;
            }

            for (int i = 0; i < _audio.Length; i++)
            {
                _audio[i].AudioSource.gameObject.SetActive(true);
                _audio[i].AudioSource.Play();

                // The original volume is captured only on the first initialization, so later runs
                // don't record the silenced value 0 as the original.
                if (!_audio[i].Initialized)
                {
                    _audio[i].OriginalVolume = _audio[i].AudioSource.volume;
                }
                _audio[i].AudioSource.volume = 0;
                _audio[i].Initialized = true;
            }
        }

        public override void UpdateEffect(float normalizedFade)
        {
            if (_audio.Length == 0)
            {

                return;
            }
            for (int i = 0; i < _audio.Length; i++)
            {
                var v = Easing.EaseIn(normalizedFade, EasingType.Cubic);
                // The fade is eased before scaling by the original volume, so a source with volume
                // 0.5 at full fade gets 0.5, not the eased value of 0.5.
                _audio[i].AudioSource.volume = v * _audio[i].OriginalVolume;
            }
        }

        public override void Cease()
        {
            base.Cease();
            if (_audio.Length == 0)
            {
                return;
            }
            for (int i = 0; i < _audio.Length; i++)
            {
                // Sources are deactivated rather than faded out; their stored original volume is
                // kept for the next initialization.
                _audio[i].AudioSource.gameObject.SetActive(false);
            }
        }
    }
}
