using System;
using Prinelix.Events;
using Prinelix.Serialization.Json;
using Prinelix.UI;
using Prinelix.Utilities;
using UnityEngine;
using UnityEngine.Events;
using Object = UnityEngine.Object;

namespace Prinelix.Crafting
{
    public struct ProjectileHit
    {
        public Transform Transform;
        public IBase Object;

        public ProjectileHit(Transform transform, IBase obj = null)
        {
            Object = obj;
            Transform = transform;
        }
    }
    
    public class ProjectileObject : ConstructionObject, IPickupable, IDraggable, ISelectable, IProjectile
#if UNITY_EDITOR
        , ISaveablePrefab
#endif
    {
        [PREFAB_PROCESSOR_GetComponent] [SerializeField] private ProjectileMovement _projectileMovement = default;
        [SerializeField] private BaseObjectProxy _proxy = default;
        
        private float _mass;
        private float _drag;
        private float _angularDrag;
        private RigidbodyInterpolation _interpolation;
        private CollisionDetectionMode _collision;

        public ProjectileMovement ProjectileMovement => _projectileMovement;

        public BaseObjectProxy Proxy => _proxy;

        protected override void Awake()
        {
            base.Awake();

            _projectileMovement.Initialize(this);
            _projectileMovement.enabled = false;
            _mass = rigidbody.mass;
            _drag = rigidbody.drag;
            _angularDrag = rigidbody.angularDrag;
            _interpolation = rigidbody.interpolation;
            _collision = rigidbody.collisionDetectionMode;

            if (LevelLoader.IsLoading())
            {
                return;
            }
            
            rigidbody.useGravity = true;
            rigidbody.isKinematic = false;
        }

        public override bool Store()
        {
            Reset();

            return base.Store();
        }

        public virtual void Reset()
        {
            colliders.EnableColliders(true, false);
            this.CheckRigidbody();

            rigidbody.mass = _mass;
            rigidbody.drag = _drag;
            rigidbody.angularDrag = _angularDrag;
            rigidbody.interpolation = _interpolation;
            rigidbody.collisionDetectionMode = _collision;

            _projectileMovement.Reset();
            _projectileMovement.enabled = false;

            CanParent = true;
            CanDrag = true;
        }

        public virtual void Pierce(ProjectileHit hit)
        {
            Transform targetTransform = hit.Transform.transform;
            if (BravaNia.IsValid(hit.Object) && hit.Transform.gameObject.layer != Layers.PROJECTILE_HITBOXES)
            {
                targetTransform = hit.Object.transform;
            }
            
            bool isTerrain = targetTransform.CompareTag("Terrain");
            if (isTerrain)
            {
                CanDrag = false;
                return;
            }
            
            bool isShark = BravaNia.IsValid(hit.Object) && hit.Object.transform.CompareTag("Shark");

            colliders.EnableColliders(true, isShark);
            this.RemoveRigidbody();
            this.ParentTo(targetTransform);

            CanParent = false;
            CanDrag = false;
        }

        public override JObject Save()
        {
            JObject jsonObject = base.Save();

            if (!_projectileMovement.Attached.IsNullOrDestroyed())
            {
                ISaveablePrefab saveablePrefab = _projectileMovement.Attached as ISaveablePrefab;

                if (!saveablePrefab.IsNullOrDestroyed())
                {
                    JObject linkObject = new JObject();
                    linkObject.AddField("AttachedId", saveablePrefab.ReferenceId);
                    linkObject.AddField("Parent", transform.parent.name);

                    jsonObject.AddField("ProjectileAttached", linkObject);
                }
            }
        
            return jsonObject;
        }

        public override void Load(JObject data)
        {
            base.Load(data);

            JObject attachedData = data.GetField("ProjectileAttached");
            if (attachedData)
            {
                LevelLoader.CurrentLoader.DeferredLoading.Add(() =>
                {
                    JObject referenceID = attachedData.GetField("AttachedId"); 
                    InteractiveObject obj = ZoneUtilities.FindObject<InteractiveObject>(LevelLoader.Instance.LoadingZones, referenceID.GetValue<string>());
                    if (obj != null)
                    {
                        _projectileMovement.Attached = obj;

                        JObject parentObject = attachedData.GetField("Parent");
                        string parentName = parentObject.GetValue<string>();
                        Transform parent = obj.transform.FindInChildren(parentName);
                        
                        ProjectileHit hit = new ProjectileHit(parent, obj);
                        Pierce(hit);
                        
                        JObject transformData = data.GetField("Transform");
                        JSerializer.DeserializeInto(transformData, transform);
                    }
                    else
                    {
                        Debug.LogError($"Projectile:: Couldn't find attached [{referenceID}]");
                        gameObject.Destroy();
                    }
                });
            }
        }
    }
}
