using UnityEngine;

namespace Prinelix
{
    /// <summary>
    /// Spawns particle prefabs, either attached to a transform or once at a point, and holds the
    /// shared container that idle projectile trails are parented to.
    /// </summary>
    public class ParticleManager : Singleton<ParticleManager>
    {
        #region Fields
        public GameObject PARTICLE_FOOD_SPOIL = null;

        [SerializeField]
        private GameObject _damageParticle = null;

        private Transform _trailContainer;
        #endregion

        #region Properties
        /// <summary>
        /// A child of the scene's ParticleManager; null (the scene root) when there is none.
        /// </summary>
        public static Transform TRAIL_CONTAINER
        {
            get
            {
                ParticleManager instance = Instance;
                return instance == null ? null : instance._trailContainer;
            }
        }
        #endregion

        #region Methods
        private void Awake()
        {
            _trailContainer = new GameObject("TrailContainer").transform;
            _trailContainer.SetParent(transform, false);
        }

        /// <summary>
        /// The particle is a child of the parent, so it moves with it.
        /// </summary>
        public static void CreateParticle(GameObject particle, Transform parent)
        {
            Instantiate(particle, parent);
        }

        /// <summary>
        /// The particle stays at the position, turned by the Euler angles.
        /// </summary>
        public static void CreateParticle(GameObject particle, Vector3 position, Vector3 eulerAngles)
        {
            Instantiate(particle, position, Quaternion.Euler(eulerAngles));
        }

        /// <summary>
        /// Shows the damage particle on the player.
        /// </summary>
        public static void CreateDamageParticle(IPlayer player)
        {
            CreateParticle(Instance._damageParticle, player.transform);
        }
        #endregion
    }
}
