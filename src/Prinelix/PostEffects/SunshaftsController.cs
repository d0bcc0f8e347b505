/*
 * Keeps one of two sunshaft effects in the camera's profile enabled: the SunshaftsSettings one
 * while Atmosphere reports daytime, and the Sunshafts2Settings one otherwise. OnEnable subscribes
 * to the atmosphere's sunset event and applies the current state at once, and OnDisable
 * unsubscribes.
 */
using Prinelix.PostEffects;
using UnityEngine;
using UnityEngine.Rendering.PostProcessing;

namespace Prinelix.PostEffects
{
    /// <summary>
    /// Toggles between sun and moon sunshafts automatically based on <see cref="Atmosphere.DayTime"/>
    /// </summary>
    [ExecuteInEditMode]
    public class SunshaftsController : MonoBehaviour
    {
        [SerializeField]
        private Camera _camera;

        private SunshaftsSettings _sunEffect;
        private Sunshafts2Settings _moonEffect;
        
        private void OnEnable()
        {
            var layer = _camera.GetComponent<PrinelixPfxLayer>();

            var profile = layer.Profile;

            // Both settings must exist in the profile; if either is missing, nothing subscribes
            // and neither effect is touched.
            if (profile == null || !profile.TryGetSettings(out _sunEffect) || !profile.TryGetSettings(out _moonEffect))
            {
                return;
            }

            if (Atmosphere.Instance != null)
            {
                Atmosphere.Instance.SunsetEvent += Atmosphere_SunsetEvent;

                // Called once directly so the effects match the current time of day without
                // waiting for the next event.
                Atmosphere_SunsetEvent();
            }
        }

        private void OnDisable()
        {
            if (Atmosphere.Instance != null)
            {
                Atmosphere.Instance.SunsetEvent -= Atmosphere_SunsetEvent;
            }
        }

        private void Atmosphere_SunsetEvent()
        {
            bool sun = Atmosphere.Instance.DayTime;

            _sunEffect.enabled.Override(sun);
            _moonEffect.enabled.Override(!sun);
        }
    }
}
