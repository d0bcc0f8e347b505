using System.Collections.Generic;
using UnityEngine;

namespace Prinelix
{
    /// <summary>
    /// Floats a single rigidbody, such as the life raft: its collider is cut into a layer of
    /// voxels whose wave heights BuoyancyManager samples, and each voxel under water lifts and
    /// damps the body. While floating, the sea current drifts it unless wind is switched off.
    /// </summary>
    public class Buoyancy : MonoBehaviour, IQueryWaves
    {
        private const float WATER_DENSITY = 1000.0f;

        [SerializeField]
        private float _density = 500;

        [SerializeField]
        private int _slicesPerAxis = 2;

        [SerializeField]
        private float _damper = .1f;

        [PREFAB_PROCESSOR_GetComponent] [SerializeField]
        private Rigidbody _rigidbody = null;

        [PREFAB_PROCESSOR_GetComponent] [SerializeField]
        private Collider _collider = null;

        private float _originalDamper;
        private bool _wind = true;
        private List<Vector3> _voxels = new List<Vector3>();
        private float _voxelHalfHeight;
        private Vector3 _voxelArchimedesForce;
        private List<Ceto.WaveQuery> _waveQueries = new List<Ceto.WaveQuery>();

        bool IQueryWaves.Active => gameObject != null && gameObject.activeInHierarchy;

        IEnumerable<Ceto.WaveQuery> IQueryWaves.WaveQueries => _waveQueries;

        void IQueryWaves.OutOfRange()
        {
            Destroy(gameObject);
        }

        private void Awake()
        {
            _originalDamper = _damper;

            // Voxel centres sit on one horizontal layer at mid height, in the collider's cells.
            Bounds bounds = _collider.bounds;
            _voxelHalfHeight = bounds.size.y / 2.0f;
            for (int x = 0; x < _slicesPerAxis; x++)
            {
                for (int z = 0; z < _slicesPerAxis; z++)
                {
                    float px = bounds.min.x + (bounds.size.x / _slicesPerAxis) * (0.5f + x);
                    float pz = bounds.min.z + (bounds.size.z / _slicesPerAxis) * (0.5f + z);
                    Vector3 worldPos = new Vector3(px, bounds.center.y, pz);

                    _voxels.Add(transform.InverseTransformPoint(worldPos));
                    _waveQueries.Add(new Ceto.WaveQuery(worldPos.x, worldPos.z));
                }
            }

            // Lift of the displaced water when fully under, shared by the voxels: mass 100 at
            // density 500 is 0.2 m3, about 1962 N.
            float volume = _rigidbody.mass / _density;
            _voxelArchimedesForce = new Vector3(0, WATER_DENSITY * Mathf.Abs(Physics.gravity.y) * volume, 0) / _voxels.Count;
        }

        private void Start()
        {
            BuoyancyManager.Instance?.Add(this);
        }

        private void OnDestroy()
        {
            BuoyancyManager.Instance?.Remove(this);
        }

        public void EnableWind(bool enable)
        {
            _wind = enable;
        }

        public void SetDampening(float dampening)
        {
            _damper = dampening;
        }

        public void ResetDampening()
        {
            _damper = _originalDamper;
        }

        private void FixedUpdate()
        {
            int voxelsFlooded = 0;

            for (int i = 0; i < _voxels.Count; i++)
            {
                Vector3 worldVoxel = transform.TransformPoint(_voxels[i]);
                Ceto.WaveQuery waveQuery = _waveQueries[i];
                // The manager samples the new position on its next step.
                waveQuery.posX = worldVoxel.x;
                waveQuery.posZ = worldVoxel.z;

                float waveHeight = waveQuery.result.height;
                if (worldVoxel.y - _voxelHalfHeight < waveHeight)
                {
                    // Submerged fraction of the voxel: 0 with its bottom at the surface, 1 with
                    // its top there.
                    float k = Mathf.Clamp01((waveHeight - worldVoxel.y) / (2 * _voxelHalfHeight) + 0.5f);

                    Vector3 dampingForce = -_rigidbody.GetPointVelocity(worldVoxel) * _damper * _rigidbody.mass / _voxels.Count;
                    _rigidbody.AddForceAtPosition(dampingForce + Mathf.Sqrt(k) * _voxelArchimedesForce, worldVoxel);

                    voxelsFlooded++;
                }
            }

            // Drift waits until loading ends.
            if (LevelLoader.IsLoadingScene() || LevelLoader.IsLoading(gameObject))
            {
                return;
            }

            if (voxelsFlooded > 0 && _wind)
            {
                _rigidbody.AddForce(Current.GetVelocity(), ForceMode.VelocityChange);
            }
        }
    }
}
