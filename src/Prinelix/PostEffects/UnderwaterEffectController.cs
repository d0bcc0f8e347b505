/*
 * Before this camera renders each frame, decides whether any player camera could see underwater. A
 * camera counts if it is not over a clipped ocean area and either sits below the highest possible
 * wave height or has a near-plane corner below it. The result can switch Ceto's underwater mode
 * between above-only and above-and-below. Together with checks that the ocean, its underwater
 * component and its grid exist and are active, it also turns the UnderwaterSettings effect on or
 * off.
 */
using Ceto;
using UnityEngine;
using UnityEngine.Rendering.PostProcessing;
using Bounds = UnityEngine.Bounds;

namespace Prinelix.PostEffects
{
    /// <summary>
    /// Handles disabling and enabling the underwater post effect and above/below water ceto stuff.
    /// </summary>
    [RequireComponent(typeof(Camera))]
    public class UnderwaterEffectController : MonoBehaviour
    {
        /// <summary>
        /// When true, a camera over an area the ocean reports as clipped never counts as seeing
        /// underwater.
        /// </summary>
        public bool disableOnClip = true;

        [SerializeField]
        private Camera _camera;

        /// <summary>
        /// When false, Ceto's underwater mode is left as set elsewhere.
        /// </summary>
        public bool controlUnderwaterMode;

        /// <summary>
        /// Recomputed at the start of every OnPreRender, so it holds only for the current frame.
        /// </summary>
        private bool m_underWaterIsVisible;
        private UnderwaterSettings _settings;

        #region ––– MonoBehaviour:: –––

        #region Awake/OnDestroy

        /// <summary>
        /// One query object is reused for every clip test.
        /// </summary>
        WaveQuery _query = new WaveQuery();

        private void OnEnable()
        {
            var layer = _camera.GetComponent<PrinelixPfxLayer>();

            var profile = layer.Profile;

            if (profile == null || !profile.TryGetSettings(out _settings))
            {
                enabled = false;
                return;
            }
        }

        #endregion

        private void OnPreRender()
        {
            m_underWaterIsVisible = false;

            // Stops at the first camera that can see underwater, since one is enough to enable the
            // effect.
            for (int i = 0; i < Cameras.AllCameras.Count; i++)
            {
                PlayerCamera cam = Cameras.AllCameras[i];

                if (UnderWaterIsVisible(cam.Camera))
                {
                    m_underWaterIsVisible = true;
                    break;
                }
            }

            if (controlUnderwaterMode && Ceto.Ocean.Instance != null && Ceto.Ocean.Instance.UnderWater)
            {
                var underwater = Ceto.Ocean.Instance.UnderWater;

                if (!m_underWaterIsVisible)
                {
                    underwater.underwaterMode = UNDERWATER_MODE.ABOVE_ONLY;
                }
                else
                {
                    underwater.underwaterMode = UNDERWATER_MODE.ABOVE_AND_BELOW;
                }
            }

            bool shouldRenderEffect = ShouldRenderEffect();

            _settings.enabled.Override(shouldRenderEffect);
        }

        #endregion

        private bool ShouldRenderEffect()
        {
            // Hardware below shader model 3.0 never gets the effect.
            if (SystemInfo.graphicsShaderLevel < 30)
            {
                return false;
            }

            if (Ceto.Ocean.Instance == null) return false;
            if (Ceto.Ocean.Instance.UnderWater == null) return false;
            if (Ceto.Ocean.Instance.Grid == null) return false;

            if (!Ceto.Ocean.Instance.gameObject.activeInHierarchy) return false;
            if (!Ceto.Ocean.Instance.UnderWater.enabled) return false;
            if (!Ceto.Ocean.Instance.Grid.enabled) return false;

            if (UNDERWATER_MODE.ALL_DISABLED == Ceto.Ocean.Instance.UnderWater.underwaterMode) return false;
            if (!m_underWaterIsVisible) return false;

            return true;
        }

        #region ––– Implementation –––

        /// <summary>
        /// Near-plane corners in clip space (z = -1, w = 1); multiplying them by the inverse
        /// view-projection matrix gives world positions.
        /// </summary>
        static readonly Vector4[] m_corners = new Vector4[]
        {
            new Vector4(-1f, -1f, -1, 1),
            new Vector4(1f, -1f, -1, 1),
            new Vector4(1f, 1f, -1, 1),
            new Vector4(-1f, 1f, -1, 1),
        };

        private bool UnderWaterIsVisible(Camera cam)
        {
            if (Ceto.Ocean.Instance == null)
            {
                return false;
            }

            // See if the centre of projection is under the water. If it is, 
            // the underwater effect can be displayed.
            Vector3 camPos = cam.transform.position;

            if (disableOnClip)
            {
                _query.posX = camPos.x;
                _query.posZ = camPos.z;
                _query.mode = QUERY_MODE.CLIP_TEST;
                Ceto.Ocean.Instance.QueryWaves(_query);

                if (_query.result.isClipped)
                {
                    return false;
                }
            }

            // Highest point the surface can reach: ocean level plus maximum wave displacement,
            // e.g. level 0 and displacement 2.5 give 2.5.
            float wlIfExpanded = Ceto.Ocean.Instance.FindMaxDisplacement(true) + Ceto.Ocean.Instance.level;

            // Below that height the camera may be underwater, so the frustum test is skipped.
            if (camPos.y < wlIfExpanded)
            {
                return true;
            }

            // If the camera's projection volume intersects the water horizontal plane, the 
            // effect needs to be applied in the compositor to make things beneath the water
            // plane have underwater effects too.
            var matInv = (cam.projectionMatrix * cam.worldToCameraMatrix).inverse;
            for (int i = 0; i < 4; i++)
            {
                Vector4 v = matInv * m_corners[i];
                // Dividing by w turns the homogeneous result into a world height that can be
                // compared with the water level.
                v.y /= v.w;
                if (v.y < wlIfExpanded)
                {
                    return true;
                }
            }

            return false;
        }

        #endregion
    }
}
