// Stand-in for UnityEngine.QualitySettings (Unity engine): quality level and options, kept as set.
using System;

namespace UnityEngine
{
    /// <summary>Quality levels and render options; nothing is rendered, so values are kept.</summary>
    public static class QualitySettings
    {
        private static readonly string[] _names = { "Very Low", "Low", "Medium", "High", "Very High", "Ultra" };
        private static int _level = _names.Length - 1;

        /// <summary>The names of the quality levels.</summary>
        public static string[] names
        {
            get { return (string[])_names.Clone(); }
        }

        /// <summary>Selects a level; an index outside the list is clamped to it.</summary>
        public static void SetQualityLevel(int index)
        {
            SetQualityLevel(index, true);
        }

        /// <summary>Selects a level; an index outside the list is clamped to it.</summary>
        public static void SetQualityLevel(int index, bool applyExpensiveChanges)
        {
            _level = Math.Max(0, Math.Min(_names.Length - 1, index));
        }

        /// <summary>Vertical syncs between frames (0 = off).</summary>
        public static int vSyncCount { get; set; } = 1;

        /// <summary>Maximum per-pixel lights.</summary>
        public static int pixelLightCount { get; set; } = 4;

        /// <summary>Shadow draw distance.</summary>
        public static float shadowDistance { get; set; } = 150f;

        /// <summary>Number of shadow cascades.</summary>
        public static int shadowCascades { get; set; } = 4;

        /// <summary>Split of two cascades.</summary>
        public static float shadowCascade2Split { get; set; } = 1f / 3f;

        /// <summary>Splits of four cascades.</summary>
        public static Vector3 shadowCascade4Split { get; set; } = new Vector3(0.067f, 0.2f, 0.467f);

        /// <summary>Shadow map projection.</summary>
        public static ShadowProjection shadowProjection { get; set; } = ShadowProjection.StableFit;

        /// <summary>Shadow map resolution.</summary>
        public static ShadowResolution shadowResolution { get; set; } = ShadowResolution.High;

        /// <summary>Texture mip level dropped (0 = full).</summary>
        public static int masterTextureLimit { get; set; }

        /// <summary>Anisotropic filtering mode.</summary>
        public static AnisotropicFiltering anisotropicFiltering { get; set; } = AnisotropicFiltering.Enable;

        /// <summary>MSAA samples (0 = off).</summary>
        public static int antiAliasing { get; set; }

        /// <summary>Whether reflection probes update at run time.</summary>
        public static bool realtimeReflectionProbes { get; set; } = true;

        /// <summary>Whether billboards face the camera position.</summary>
        public static bool billboardsFaceCameraPosition { get; set; } = true;

        /// <summary>Bones per vertex for skinning.</summary>
        public static BlendWeights blendWeights { get; set; } = BlendWeights.FourBones;

        /// <summary>LOD distance bias.</summary>
        public static float lodBias { get; set; } = 2f;

        /// <summary>Highest LOD level used.</summary>
        public static int maximumLODLevel { get; set; }

        /// <summary>Particle raycast budget.</summary>
        public static int particleRaycastBudget { get; set; } = 4096;

        /// <summary>Stand-in only: restores the defaults (used by the engine reset).</summary>
        internal static void Reset()
        {
            _level = _names.Length - 1;
            vSyncCount = 1;
            pixelLightCount = 4;
            shadowDistance = 150f;
            shadowCascades = 4;
            shadowCascade2Split = 1f / 3f;
            shadowCascade4Split = new Vector3(0.067f, 0.2f, 0.467f);
            shadowProjection = ShadowProjection.StableFit;
            shadowResolution = ShadowResolution.High;
            masterTextureLimit = 0;
            anisotropicFiltering = AnisotropicFiltering.Enable;
            antiAliasing = 0;
            realtimeReflectionProbes = true;
            billboardsFaceCameraPosition = true;
            blendWeights = BlendWeights.FourBones;
            lodBias = 2f;
            maximumLODLevel = 0;
            particleRaycastBudget = 4096;
        }
    }
}
