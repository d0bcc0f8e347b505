/*
 * Distance-based LOD switching for one object, driven from outside through UpdateLodGroups with a
 * camera: it enables the LOD whose distance band holds the camera distance, disables the rest and
 * can dither the last band out. On Start the object registers with LodManager and, depending on
 * scope, finds an impostor in the zone at its position or has the zone create one. An adopted
 * impostor's Lod is appended as the final band. Odin inspector callbacks keep the id and the
 * material dither keywords in step with the serialized settings.
 */
using System.Collections.Generic;
using Prinelix.Utilities;
using Sirenix.OdinInspector;
using UnityEngine;

namespace Prinelix.Rendering
{
	public class LodController : MonoBehaviour, IImpostorParent
    {
        #region Fields

        /// <summary>
        /// May also be filled at runtime by AdoptImpostor.
        /// </summary>
        [BoxGroup("Impostor"), PREFAB_PROCESSOR_GetComponent, SerializeField]
        private ImpostorBase _impostor;

        [BoxGroup("Impostor"), SerializeField, OnValueChanged("UpdateMode")]
        private ImpostorMode _mode;

        [BoxGroup("Impostor"), SerializeField]
        private ImposterScope _scope;

        /// <summary>
        /// Passed to the zone when creating an impostor and exposed as IImpostorParent.Id;
        /// UpdateMode sets it to -2 when the mode becomes Dynamic.
        /// </summary>
        [BoxGroup("Impostor"), SerializeField, ReadOnly]
        private int _id;

        /// <summary>
        /// Used as the impostor band's far distance unless the scope has the Terrain flag.
        /// </summary>
        [BoxGroup("Impostor"), ShowIf("_scope", ImposterScope.Local), SerializeField]
        private int _localImpostorCullingDistance = 200;



        /// <summary>
        /// Hidden in the inspector when the scope has the Terrain flag.
        /// </summary>
        [BoxGroup("Dithering"), HideIf("CheckTerrain"), OnValueChanged("UpdateDitherMode"), LabelText("Local Dithering"), Tooltip("Will only apply to objects without a terrain impostor lod.")]
        [SerializeField, PropertyOrder(0)]
        private bool _dither;

        [BoxGroup("Dithering"), Tooltip("Length of dither fade. Used by last lod renderer /or impostor.")]
        [SerializeField, PropertyOrder(1)]
        private float _ditherFadeWidth = 7;



        [BoxGroup("Lods"), SerializeField]
        private LodGroup _lodGroup = new LodGroup();

        #endregion

        #region Properties

        public LodGroup LodGroup { get { return _lodGroup; } }

        public ImpostorBase Impostor { get { return _impostor; } }

        public ImpostorMode Mode { get { return _mode; } }

        public ImposterScope Scope { get { return _scope; } }

        int IImpostorParent.Id { get { return _id; } }

        Vector3 IImpostorParent.Position { get { return transform.position; } }

        Quaternion IImpostorParent.Rotation { get { return transform.rotation; } }

        /// <summary>
        /// Renderers of the last LOD, or null when there are no LODs; after an impostor is adopted,
        /// the last LOD is the impostor's own.
        /// </summary>
        IList<Renderer> IImpostorParent.Renderables { get { return _lodGroup.Lods.LastOrDefault_NonAlloc()?.Renderers; } }

        GameObject IImpostorParent.gameObject { get { return gameObject; } }

        #endregion

        #region Unity Methods

        private void Start()
        {
            Singleton<LodManager>.Instance?.Add(this);

            // A None scope, or any scope carrying the Manual flag, skips impostor lookup;
            // registration with the manager has already happened above.
            if (_scope == ImposterScope.None || _scope.HasFlag(ImposterScope.Manual))
                return;

            // While the level is loading, lookup waits for PostLoading, and that path only finds
            // an impostor, never creates one.
            if (LevelLoader.IsLoading(gameObject))
            {
                LevelLoader.CurrentLoader.PostLoading.Add(FindImpostor);
            }
            else
            {
                FindImpostor();

                if (_impostor == null)
                    CreateImpostor();
            }
        }

        private void OnDestroy()
        {
            Singleton<LodManager>.Instance?.Remove(this);
        }

        #endregion

        #region Methods
        
        /// <summary>
        /// Bands are contiguous: each LOD is active for near &lt; distance &lt; far, where near is
        /// the previous LOD's CullingDistance and far is its own, both scaled by
        /// LodManager.LOD_BIAS. This assumes Lods are ordered by rising CullingDistance. A distance
        /// exactly on a boundary, or beyond the last far, leaves every LOD disabled.
        /// </summary>
        public void UpdateLodGroups(Camera camera)
        {
            float distance = (camera.transform.position - transform.position).magnitude;

            Lod prevLod = null;

            for (int i = 0; i < _lodGroup.Lods.Count; i++)
            {
                Lod lod = _lodGroup.Lods[i];

                float near = (prevLod?.CullingDistance ?? 0) * LodManager.LOD_BIAS;
                float far = lod.CullingDistance * LodManager.LOD_BIAS;

                bool aboveNear = distance > near;
                bool belowFar = distance < far;
                bool inRange = aboveNear && belowFar;

                // enable if within range
                lod.SetActive(inRange);

                // crossfade when last lod
                bool dither = _dither && lod.Active && _lodGroup.Lods.IsLast(i);
                if (dither)
                {
                    // The fade width is capped at far so fadeStart is never negative. Example: far
                    // 100 and width 7 give fadeStart 93, so a distance of 96.5 yields 0.5 and
                    // anything below 93 yields 0.
                    float crossfade = Mathf.Min(_ditherFadeWidth, far);
                    float fadeStart = far - crossfade;
                    float fadeValue = Mathf.Clamp01((distance - fadeStart) / crossfade);
                    lod.Crossfade(fadeValue);
                }

                prevLod = lod;
            }
        }
        
        /// <summary>
        /// Logs and returns if an impostor is already set, so a deferred PostLoading call cannot
        /// replace one. Otherwise it asks the zone covering this position for an existing impostor
        /// of this object.
        /// </summary>
        private void FindImpostor()
        {
            if (_impostor != null)
            {
                Debug.LogError("We have impostor.", gameObject);
                return;
            }

            Zone zone = StrandedWorld.GetZone(transform.position);
            ImpostorBase impostor = zone.FindImpostor(gameObject);
            if (impostor != null)
            {
                AdoptImpostor(impostor);
            }
        }

        /// <summary>
        /// The zone builds the impostor from _id and this transform. It receives the last LOD's
        /// renderers before adoption, while its own Lod is not yet in the list.
        /// </summary>
        private void CreateImpostor()
        {
            if (_impostor != null)
            {
                Debug.LogError("We have impostor.", gameObject);
                return;
            }

            Zone zone = StrandedWorld.GetZone(transform.position);
            ImpostorBase impostor = zone.CreateImpostor(_id, transform.position, transform.rotation);
            if (impostor != null)
            {
                impostor.SetRenderables(((IImpostorParent)this).Renderables);
                AdoptImpostor(impostor);
            }
        }

        /// <summary>
        /// Marks the impostor's Lod, sets its far distance (1260 for Terrain scope, else the local
        /// value) and appends it, so it becomes the last band, the one Renderables and dithering
        /// use. Both callers check _impostor first, so the Lod is not appended twice.
        /// </summary>
        private void AdoptImpostor(ImpostorBase impostor)
        {
            _impostor = impostor;
            _impostor.Lod.IsImpostor = true;
            _impostor.Lod.CullingDistance = _scope.HasFlag(ImposterScope.Terrain) ? 1260 : _localImpostorCullingDistance;

            // add impostor to lods
            _lodGroup.Lods.Add(_impostor.Lod);
        }
        
        #endregion

        #region CheckRenderables

        private bool CheckTerrain() { return _scope.HasFlag(ImposterScope.Terrain); }

        #endregion

        #region Inspector

        /// <summary>
        /// Odin callback on _mode changes; switching to any other mode leaves _id as it was.
        /// </summary>
        private void UpdateMode()
        {
            if (_mode == ImpostorMode.Dynamic)
            {
                _id = -2;
            }
        }

        /// <summary>
        /// Odin callback on _dither changes. It edits sharedMaterial, so the keyword and
        /// _DitherMode changes reach every renderer using those materials, not just this object.
        /// _ENABLE_DISTANCE_CROSSFADE is turned off in both branches.
        /// </summary>
        private void UpdateDitherMode()
        {
            // get last lod
            Lod lod = _lodGroup.Lods.LastOrDefault_NonAlloc();
            if (lod == null)
                return;

            // iterate lod renderers
            for (int i = 0; i < lod.Renderers.Length; i++)
            {
                Renderer renderer = lod.Renderers[i];

                // get material
                Material material = renderer.sharedMaterial;

                if (_dither)
                {
                    material.EnableKeyword("LOD_FADE_CROSSFADE");
                    material.DisableKeyword("_ENABLE_DISTANCE_CROSSFADE");
                    if (material.HasProperty("_DitherMode"))
                    {
                        material.SetInt("_DitherMode", 1);
                    }
                }
                else
                {
                    material.DisableKeyword("LOD_FADE_CROSSFADE");
                    material.DisableKeyword("_ENABLE_DISTANCE_CROSSFADE");
                    if (material.HasProperty("_DitherMode"))
                    {
                        material.SetInt("_DitherMode", 0);
                    }
                }
            }
        }

        #endregion
    }
}
