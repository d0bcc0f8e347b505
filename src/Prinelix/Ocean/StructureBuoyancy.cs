/*
 * Floats a rigidbody structure by splitting the box around its raft pieces into a grid of sample
 * points, each with its own wave query. Resize rebuilds the box, points, queries and per-point
 * buoyant force. BuoyancyManager refreshes the query results each physics step. FixedUpdate turns
 * each point's depth under the wave into an upward force plus damping at that point. While any
 * point is in water and wind is enabled, the current's velocity is added each step. When the
 * manager reports the structure out of range, it raises a notification and destroys itself.
 */
using System.Collections.Generic;
using Prinelix;
using Prinelix.UI;
using UnityEngine;
using UnityEngine.Serialization;

namespace Prinelix.Ocean
{
    public class StructureBuoyancy : MonoBehaviour, IQueryWaves
    {
        public List<RaftBuoyancy> RaftBuoyancys { get; set; } = new List<RaftBuoyancy>();

        [FormerlySerializedAs("density")] [SerializeField]
        private float _density = 500;

        [FormerlySerializedAs("slicesPerAxis")] [SerializeField]
        private int _slicesPerAxis = 3;

        [FormerlySerializedAs("voxelsLimit")] [SerializeField]
        private int _voxelsLimit = 16;

        [FormerlySerializedAs("damper")] [SerializeField]
        private float _damper = .1f;

        private bool _wind = true;

        private const float WATER_DENSITY = 1000.0f;

        [PREFAB_PROCESSOR_GetComponent] [SerializeField]
        private Rigidbody _rigidbody = null;

        [SerializeField] private BoxCollider _bouyancyCollider;

        private float _originalDamper;
        private List<Vector3> _voxels = new List<Vector3>();
        private float _voxelHalfHeight = 0.0f;
        private Vector3 _localArchimedesForce;
        private bool _initialized = false;

        private List<Ceto.WaveQuery> _waveQueries = new List<Ceto.WaveQuery>();
        private bool _floating;


        /// <summary>
        /// Active only while the GameObject is active in the hierarchy, so disabled structures are
        /// neither queried nor polled.
        /// </summary>
        bool IQueryWaves.Active => gameObject != null && gameObject.activeInHierarchy;

        IEnumerable<Ceto.WaveQuery> IQueryWaves.WaveQueries => _waveQueries;

        void IQueryWaves.OutOfRange()
        {
            LocalizedNotification notification = new LocalizedNotification(new Notification());
            notification.Priority = NotificationPriority.Immediate;
            notification.Duration = 8f;
            notification.MessageText.SetTerm("RAFT_NTF_LOST_AT_SEA_DESC");
            notification.Raise();
            Destroy(gameObject);
        }

        public Rigidbody Rigidbody => this._rigidbody;

        public BoxCollider BuoyancyCollider => this._bouyancyCollider;

        private void Awake()
        {
            _originalDamper = _damper;

            Resize();
        }


        /// <summary>
        /// Reads RaftBuoyancys at call time, so the box covers only the pieces listed then.
        /// Measuring at the origin with identity rotation makes the world bounds equal the local
        /// box. The pose is restored afterward.
        /// </summary>
        public void Resize()
        {
            Vector3 pos = transform.position;
            Quaternion rot = transform.rotation;

            transform.position = Vector3.zero;
            transform.rotation = Quaternion.identity;

            // Velocity is cleared and the body is made kinematic without gravity while it is
            // measured. Both are restored at the end.
            _rigidbody.velocity = Vector3.zero;
            _rigidbody.angularVelocity = Vector3.zero;
            _rigidbody.useGravity = false;
            _rigidbody.isKinematic = true;

            _bouyancyCollider.center = Vector3.zero;
            // Collapsing the box first lets the loop grow the bounds to cover each raft piece.
            _bouyancyCollider.size = Vector3.zero;

            Bounds bounds = _bouyancyCollider.bounds;
            for (int i = 0; i < RaftBuoyancys.Count; i++)
            {
                RaftBuoyancy collider = RaftBuoyancys[i];
                bounds.Encapsulate(collider.Collider.bounds);
            }

            _bouyancyCollider.center = bounds.center;
            _bouyancyCollider.size = bounds.size;
            bounds = (_bouyancyCollider.bounds);

            _voxelHalfHeight = bounds.size.y / 2.0f;

            _voxels = SliceIntoVoxels();

            CreateWaveQueries();

            // Volume is mass divided by _density, and the full buoyant force is split evenly
            // across points. For example, mass 1000 and density 500 give volume 2, so the force is
            // 1000 × 9.81 × 2 = 19620 N, or 2180 N per point on a 3 × 3 grid.
            float volume = _rigidbody.mass / _density;
            float archimedesForceMagnitude = WATER_DENSITY * Mathf.Abs(Physics.gravity.y) * volume;
            _localArchimedesForce = new Vector3(0, archimedesForceMagnitude, 0) / _voxels.Count;

            transform.rotation = rot;
            transform.position = pos;

            gameObject.SetActive(false);
            gameObject.SetActive(true);

            _rigidbody.useGravity = true;
            _rigidbody.isKinematic = false;
        }

        /// <summary>
        /// Queries are added in voxel order, and FixedUpdate relies on index i in both lists naming
        /// the same point. Registration with the manager happens only on the first call.
        /// </summary>
        private void CreateWaveQueries()
        {
            this._waveQueries.Clear();
            for (int i = 0; i < _voxels.Count; i++)
            {
                Vector3 worldPos = transform.TransformPoint(_voxels[i]);
                _waveQueries.Add(new Ceto.WaveQuery(worldPos.x, worldPos.z));
            }

            if (!_initialized)
            {
                BuoyancyManager.Instance.Add(this);
                _initialized = true;
            }
        }

        private void OnDestroy()
        {
            BuoyancyManager.Instance?.Remove(this);
        }

        public void EnableWind(bool enable)
        {
            this._wind = enable;
        }

        public void SetDampening(float dampening)
        {
            _damper = dampening;
        }

        public void ResetDampening()
        {
            _damper = _originalDamper;
        }

        /// <summary>
        /// Produces _slicesPerAxis squared points at the box's vertical middle, each at the centre
        /// of its X-Z cell. With 3 slices on a 6-unit-wide box, the X positions are 1, 3 and 5
        /// units in from the minimum. Points are stored in local space so they move with the
        /// structure.
        /// </summary>
        private List<Vector3> SliceIntoVoxels()
        {
            List<Vector3> voxels = new List<Vector3>(_slicesPerAxis * _slicesPerAxis);

            Bounds bounds = (_bouyancyCollider.bounds);

            for (int x = 0; x < _slicesPerAxis; x++)
            {
                for (int z = 0; z < _slicesPerAxis; z++)
                {
                    float px = bounds.min.x + (bounds.size.x / _slicesPerAxis) * (0.5f + x);
                    float pz = bounds.min.z + (bounds.size.z / _slicesPerAxis) * (0.5f + z);
                    float py = bounds.min.y + (bounds.size.y * 0.5f);

                    Vector3 localPosition = transform.InverseTransformPoint(new Vector3(px, py, pz));

                    voxels.Add(localPosition);
                }
            }

            return voxels;
        }

        private void FixedUpdate()
        {
            int voxelsFlooded = 0;

            for (int i = 0; i < _voxels.Count; i++)
            {
                Vector3 localVoxel = _voxels[i];
                Vector3 worldVoxel = transform.TransformPoint(localVoxel);
                Ceto.WaveQuery waveQuery = _waveQueries[i];
                waveQuery.posX = worldVoxel.x;
                waveQuery.posZ = worldVoxel.z;

                float waveHeight = waveQuery.result.height;
                // A point counts as in water once the bottom of its slice, half the box height
                // below it, is under the wave height.
                if (worldVoxel.y - _voxelHalfHeight < waveHeight)
                {
                    // k is the submerged fraction of the slice. With half-height 1, a wave level
                    // with the point gives 0.5, and a wave at the slice top gives 1.
                    float k = (waveHeight - worldVoxel.y) / (2 * _voxelHalfHeight) + 0.5f;

                    // A k above 7 is replaced with 7 divided by mass over 40; for example, mass
                    // 400 gives 0.7.
                    if (k > 7f)
                    {
                        k = 7f / (_rigidbody.mass / 40f);
                    }
                    else if (k < 0.0f)
                    {
                        k = 0.0f;
                    }

                    Vector3 velocity = _rigidbody.GetPointVelocity(worldVoxel);
                    // Damping opposes the point's velocity, scaled by mass. Only the horizontal
                    // parts are divided among the points, so each point applies the full vertical
                    // damping.
                    Vector3 localDampingForce = -velocity * _damper * _rigidbody.mass;
                    localDampingForce.x /= _voxels.Count;
                    localDampingForce.z /= _voxels.Count;

                    // Buoyancy grows with the square root of the submerged fraction.
                    Vector3 totalLocal = localDampingForce + Mathf.Sqrt(k) * _localArchimedesForce;
                    _rigidbody.AddForceAtPosition(totalLocal, worldVoxel);

                    voxelsFlooded++;
                }
            }

            // During loading the forces above still apply, but _floating and the current push are
            // left unchanged.
            if (LevelLoader.IsLoadingScene() || LevelLoader.IsLoading(gameObject))
            {
                return;
            }

            _floating = voxelsFlooded > 0;

            if (_floating && _wind)
            {
                // VelocityChange ignores mass and is applied every physics step, so floating
                // structures of any size get the same velocity increment.
                _rigidbody.AddForce(Current.GetVelocity(), ForceMode.VelocityChange);
            }
        }
    }
}
