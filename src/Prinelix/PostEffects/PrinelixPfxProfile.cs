using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Rendering.PostProcessing;

namespace Prinelix.PostEffects
{
    /// <summary>
    /// The effects of a post-processing layer, each held once by its settings type.
    /// </summary>
    public class PrinelixPfxProfile : ScriptableObject
    {
        [SerializeField]
        private List<PostProcessEffectSettings> _settings = new List<PostProcessEffectSettings>();

        /// <summary>
        /// The profile's settings of exactly type T (a derived settings type is a different
        /// effect); false (and null) when the profile has none.
        /// </summary>
        public bool TryGetSettings<T>(out T settings) where T : PostProcessEffectSettings
        {
            for (int i = 0; i < _settings.Count; i++)
            {
                if (_settings[i] != null && _settings[i].GetType() == typeof(T))
                {
                    settings = (T)_settings[i];
                    return true;
                }
            }

            settings = null;
            return false;
        }
    }
}
