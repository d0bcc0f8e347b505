/*
 * Flies a projectile. Each physics step it turns the rigidbody to face its velocity and probes a
 * short distance ahead for a hit. A hit is handled according to the collider's physics material:
 * the projectile sticks, breaks, or breaks and deals damage. Initialize must be given the owning
 * IProjectile before any sticking hit, because that path calls its Pierce. Fire prepares a flight
 * and Reset undoes the stuck state. The trail lives under ParticleManager.TRAIL_CONTAINER except
 * during flight. Stuck and Broken tell listeners how a flight ended.
 */
using System;
using Prinelix.Utilities;
using UnityEngine;

namespace Prinelix
{
    public class ProjectileMovement : MonoBehaviour
    {
        [SerializeField]
        private ProjectileCollisionDetectionBase _collisionDetection;
        /// <summary>
        /// Number of random side rays FixedUpdate tries when the straight probe finds nothing.
        /// </summary>
        [SerializeField]
        private int _projectileAutoAimSamples = 8;
        [SerializeField]
        private LayerMask _collisionLayermask = 0;
        [SerializeField]
        private LayerMask _autoAimLayermask = 0;
        [SerializeField]
        private GameObject _impactParticle = default;
        [SerializeField]
        private GameObject _gib = default;
        [SerializeField]
        private float _projectileHead = default;
        [SerializeField]
        private float _projectileAutoAimRadius = 0f;
        [SerializeField]
        private float _projectileDamage = 0f;
        [SerializeField]
        private TrailRenderer _trailRenderer = default;
        [PREFAB_PROCESSOR_GetComponent]
        [SerializeField]
        private Rigidbody _rigidbody = default;
        [PREFAB_PROCESSOR_GetComponent]
        [SerializeField]
        private Collider _collider = default;

        private Crafting.IProjectile _projectile = default;
        private bool _isStuck = false;

        /// <summary>
        /// The component is fetched again whenever the cached reference compares equal to null,
        /// which in Unity includes a destroyed component.
        /// </summary>
        public Rigidbody Rigidbody
        {
            get
            {
                if (_rigidbody == null)
                {
                    _rigidbody = GetComponent<Rigidbody>();
                }

                return _rigidbody;
            }
        }

        /// <summary>
        /// Set by a sticking hit in OnCollision, cleared by Reset, and also assigned from outside,
        /// as ProjectileObject.Load does when it restores a saved link.
        /// </summary>
        public IBase Attached { get; set; } = default;

        public event Action<ProjectileMovement, IProjectileEventData> Stuck;

        public event Action<ProjectileMovement, IProjectileEventData> Broken;

        private void Awake()
        {
            // With worldPositionStays false and a zero local position, the idle trail sits at the
            // container's origin instead of riding on the projectile.
            _trailRenderer.transform.SetParent(ParticleManager.TRAIL_CONTAINER, worldPositionStays: false);
            _trailRenderer.transform.localPosition = Vector3.zero;
        }

        public void Initialize(Crafting.IProjectile projectile)
        {
            _projectile = projectile;
        }

        private void OnDestroy()
        {
            Stuck = null;
            Broken = null;

            // The trail is usually parented elsewhere, so destroying this object would not remove
            // it. It is destroyed here directly.
            if (_trailRenderer != null)
            {
                _trailRenderer.gameObject.Destroy();
            }
        }

        public void Fire()
        {
            // The projectile's own collider stays off in flight, and hits are found by the casts
            // in FixedUpdate. It is switched back on by a sticking hit or by Reset.
            _collider.enabled = false;
            _trailRenderer.Clear();
            // Clear drops points left over from an earlier flight before the trail is reattached
            // at the projectile's origin.
            _trailRenderer.transform.SetParent(transform, worldPositionStays: false);
            _trailRenderer.transform.localPosition = Vector3.zero;
        }

        public void Reset()
        {
            _collider.enabled = true;
            _isStuck = false;
            Attached = null;
        }

        private void Update()
        {
            if (_isStuck || Rigidbody == null)
            {
                return;
            }
        }

        private void FixedUpdate()
        {
            if (_isStuck || Rigidbody == null)
            {
                return;
            }

            // At zero velocity there is no direction to face, so the rotation is left as it is.
            if (Rigidbody.velocity != Vector3.zero)
            {
                Rigidbody.MoveRotation(Quaternion.LookRotation(Rigidbody.velocity));
            }

            // The probe starts at the rigidbody position and runs _projectileHead along forward,
            // so each step only finds hits within the head length ahead.
            if (_collisionDetection.CheckCollisions(new Ray(Rigidbody.position, transform.forward), out RaycastHit hit, _projectileHead, _collisionLayermask.value))
            {
                OnCollision(hit.rigidbody, hit.collider, hit.point);
            }
            else
            {
                // Each sample shifts the ray origin sideways in the projectile's local XY plane by
                // up to ±_projectileAutoAimRadius on each axis, a square area, and the first ray
                // that hits ends the search. With radius 0.2, an offset of (0.1, -0.05, 0) is
                // turned by the rigidbody rotation before it is added.
                for (int index = 0; index < _projectileAutoAimSamples; ++index)
                {
                    Vector3 offset = Vector3.zero;
                    offset.x = UnityEngine.Random.Range(-_projectileAutoAimRadius, _projectileAutoAimRadius);
                    offset.y = UnityEngine.Random.Range(-_projectileAutoAimRadius, _projectileAutoAimRadius);

                    Vector3 raycastPosition = Rigidbody.position + (Rigidbody.rotation * offset);
                    if (Physics.Raycast(new Ray(raycastPosition, transform.forward), out RaycastHit autoaimHit, _projectileHead, _autoAimLayermask.value))
                    {
                        PhysicMaterialPenetration penetration = CheckPenetration(autoaimHit.collider);
                        if (penetration == PhysicMaterialPenetration.STICK)
                        {
                            // For a sticking material, the projectile first jumps onto that sample
                            // ray's origin, so it embeds where the ray actually hit.
                            Rigidbody.position = raycastPosition;
                        }

                        OnCollision(autoaimHit.rigidbody, autoaimHit.collider, autoaimHit.point);
                        break;
                    }
                }
            }
        }

        private void OnCollision(Rigidbody rigidbody, Collider collider, Vector3 point)
        {
            // A hit with no collider is logged and the projectile is destroyed.
            if (collider == null)
            {
                Debug.LogError("ProjectileMovement::OnCollision:: Collider is null. What did you hit then doofus?");
                gameObject.Destroy();
                return;
            }

            // When the collider has no shared material, a null name is passed, and
            // CheckPenetration below gets the same null name.
            PhysicMaterial material = (collider.sharedMaterial?.name).GetPhysicMaterialType();
            ProjectileEventDataVal eventDataValue = new ProjectileEventDataVal(point, material);

            // A penetration value other than the three handled here leaves the projectile
            // untouched and still flying.
            PhysicMaterialPenetration penetration = CheckPenetration(collider);
            if (penetration == PhysicMaterialPenetration.STICK)
            {
                // do not check anything further
                _isStuck = true;

                // Momentum is read before the velocity is zeroed, because it is applied later as
                // an impulse to whatever was hit.
                Vector3 momentum = Rigidbody.mass * Rigidbody.velocity;

                Rigidbody.isKinematic = true;
                Rigidbody.velocity = Vector3.zero;

                // The direction runs from the projectile centre to the hit point. If the point is
                // 2 units ahead along +z and _projectileHead is 0.5, the projectile ends up 0.5
                // short of the point, facing +z.
                Vector3 normal = (point - Rigidbody.position).normalized;
                transform.position = point - (normal * _projectileHead);
                transform.forward = normal;

                // The hit object is looked up in this order: an IBase on the collider, then one on
                // the rigidbody, then a RagdollChild's InteractiveObject.
                Attached = collider.GetInterface<IBase>();
                if (Attached.IsNullOrDestroyed() && rigidbody != null)
                {
                    Attached = rigidbody.GetInterface<IBase>();
                    if (Attached.IsNullOrDestroyed())
                    {
                        RagdollChild ragdollChild = rigidbody.GetComponent<RagdollChild>();
                        if (ragdollChild != null)
                        {
                            Attached = ragdollChild.InteractiveObject;
                        }
                    }
                }
                
                Crafting.ProjectileHit projectileHit = new Crafting.ProjectileHit(collider.transform, Attached);
                // Pierce runs after _isStuck is set, so FixedUpdate is already skipping this
                // object while the owner re-parents it.
                _projectile.Pierce(projectileHit);
                if (!Attached.IsNullOrDestroyed())
                {
                    // Impulse and damage apply only when an IBase was found. A hit on a static
                    // collider with no rigidbody gets no impulse.
                    rigidbody?.AddForce(momentum, ForceMode.Impulse);

                    // Here Shootable is looked up on the attached object's transform, while the
                    // BREAK_DAMAGE branch looks it up on the hit rigidbody.
                    Shootable shootable2 = Attached.transform.GetComponent<Shootable>();
                    if (shootable2)
                    {
                        shootable2.Shot?.Invoke(new DamageUnityEventArgs(_projectileDamage, _projectile as IBase));
                    }
                }

                // The trail is detached with its world position kept, so it stays where it is
                // instead of following the stuck projectile.
                _trailRenderer.transform.SetParent(ParticleManager.TRAIL_CONTAINER, worldPositionStays: true);

                // Turns back on the collider that Fire turned off.
                _collider.enabled = true;
                
                // Stuck is raised last, after the attach, the impulse and the damage are done.
                Stuck?.Invoke(this, eventDataValue);
            }
            else if (penetration == PhysicMaterialPenetration.BREAK)
            {
                // Plain breaking raises Broken but applies no force and no damage.
                Broken?.Invoke(this, eventDataValue);
                
                // Like the damaging branch, a gib is only spawned when one is assigned.
                if (_gib != null)
                {
                    Instantiate(_gib, transform.position, transform.rotation);
                }
                gameObject.Destroy();
            }
            else if (penetration == PhysicMaterialPenetration.BREAK_DAMAGE)
            {
                Broken?.Invoke(this, eventDataValue);
                
                // Momentum here is also taken from the projectile's own rigidbody before it is
                // destroyed.
                Vector3 momentum = Rigidbody.mass * Rigidbody.velocity;
                // A hit on a static collider has no rigidbody, so no impulse or damage is applied.
                rigidbody?.AddForce(momentum, ForceMode.Impulse);

                Shootable shootable = rigidbody?.GetComponent<Shootable>();
                if (shootable)
                {
                    shootable.Shot?.Invoke(new DamageUnityEventArgs(_projectileDamage, _projectile as IBase));
                }

                if (_gib != null)
                {
                    Instantiate(_gib, transform.position, transform.rotation);
                }

                gameObject.Destroy();
            }
        }

        /// <summary>
        /// The shared material's name decides penetration, and a collider with no material passes
        /// null.
        /// </summary>
        private PhysicMaterialPenetration CheckPenetration(Collider collider)
        {
            string name = collider.sharedMaterial?.name;
            return name.GetPenetration();
        }
    }
}
