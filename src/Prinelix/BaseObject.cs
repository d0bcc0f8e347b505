/*
 * Base class for saveable world objects. It lazily caches its transform and builds a display name
 * from the crafting type's localization term plus a sorted prefix list. It also tracks health and
 * parents itself under the world's save container in Start. Awake seeds the display name, which
 * also records the original name, and snapshots the starting health. Save then writes "dName" and
 * "healthPoints" only when they differ from those baselines. Damage raises the Damaged event,
 * records the last damaging owner, and at zero health refunds materials before destroying the
 * object.
 */
using Prinelix.Events;
using Prinelix.Language;
using Prinelix.Serialization.Json;
using Prinelix.Utilities;
using Sirenix.OdinInspector;
using UnityEngine;
using UnityEngine.Serialization;

namespace Prinelix
{
    public class BaseObject : SaveablePrefab, IBase
    {
        private Transform _transform;
        /// <summary>
        /// Hides Component.transform and resolves base.transform once, so later reads reuse the
        /// stored reference.
        /// </summary>
        public Transform transform => _transform ?? (_transform = base.transform);

        public Transform TransformParent { get; set; }

        public Crafting.CraftingType CraftingType { get { return _craftingType; } }

        [TitleGroup("CRAFTING TYPE"), SerializeField, FormerlySerializedAs("_cType"), PropertyOrder(-2)]
        [HideLabel]
        private Crafting.CraftingType _craftingType = new Crafting.CraftingType(AttributeType.INVALID, InteractiveType.INVALID);


        private string _originalDisplayName;
        private string _cachedDisplayName;

        public ObservableSortedList<string, int> DisplayNamePrefixes { get { return _displayNamePrefixes; } }
        /// <summary>
        /// Keys are kept in sorted order, not insertion order; Awake subscribes to its change
        /// notification so the cached name is rebuilt.
        /// </summary>
        private ObservableSortedList<string, int> _displayNamePrefixes = new ObservableSortedList<string, int>(new System.Collections.Generic.SortedList<string, int>());
        private void DisplayNamePrefixes_CollectionChanged()
        {
            CacheDisplayName();
        }

        [TitleGroup("DISPLAYABLE")]
        [ShowInInspector]
        [ReadOnly]
        [LocalizationTermPreview]
        [PropertyOrder(-1)]
        protected string DisplayNameTerms { get { return _craftingType.ToString(); } }

        private string _displayName = string.Empty;
        public string DisplayName
        {
            get
            {
                // This lazy seeding makes the getter usable even before Awake has run.
                InitDisplayName();

                return _cachedDisplayName;
            }
            set
            {
                // The setter leaves _originalDisplayName untouched, so any name assigned here
                // later differs from the baseline and gets saved.
                _displayName = value;
                OnDisplayNameChanged();
            }
        }

        private void InitDisplayName()
        {
            // Null or empty both reseed, so assigning an empty name makes the next read restore
            // the crafting-type term and reset the baseline too.
            if (string.IsNullOrEmpty(_displayName))
            {
                SetNewDisplayName(DisplayNameTerms);
            }
        }

        private void CacheDisplayName()
        {
            if (DisplayNamePrefixes.Count > 0)
            {
                // Passes the prefix collection and the base name as the two values to join with a
                // single space.
                _cachedDisplayName = string.Join(" ", DisplayNamePrefixes, _displayName);
            }
            else
            {
                _cachedDisplayName = _displayName;
            }
        }

        protected virtual void OnDisplayNameChanged()
        {
            CacheDisplayName();
        }

        protected void SetNewDisplayName(string displayName)
        {
            _displayName = displayName; // It is used for getting the DisplayName Key, so we need to set it BEFORE setting the DisplayName property 
            _originalDisplayName = _displayName; // Cannot be set in constructor. InitDisplayName might get called before the constructor is called.
            CacheDisplayName();
        }

        [Header("INTERACTING")]
        [SerializeField]
        private RaycastMode _raycastMode = RaycastMode.Rigidbody;
        public RaycastMode RaycastMode { get { return _raycastMode; } }
        [SerializeField] private bool _canParent = true;
        public bool CanParent { get { return _canParent; } set { _canParent = value; } }
        [SerializeField] private bool _isDamageable = false;
        public bool IsDamageable { get { return _isDamageable; } set { _isDamageable = value; } }
        [SerializeField] private float _healthPoints = default;
        public float HealthPoints { get { return _healthPoints; } set { _healthPoints = value; } }
        /// <summary>
        /// Baseline captured in Awake from the serialized health; Save compares the current health
        /// against it.
        /// </summary>
        protected float OriginalHealthPoints { get; set; }

        [FormerlySerializedAs("_onDamaged"), SerializeField, HideInInspector]
        private BaseActionUnityEvent _damaged = null;
        public BaseActionUnityEvent Damaged { get { return _damaged; } }


        protected BaseActionEventData ActionEventData { get { return _actionEventData; } }
        private BaseActionEventData _actionEventData = new BaseActionEventData();
        /// <summary>
        /// One event data instance is reused for every hit, so listeners that keep it will see it
        /// overwritten by the next damage.
        /// </summary>
        protected virtual void OnDamaged(float value, IBase damager)
        {
            BaseActionUtilities.Populate(_actionEventData, this, damager);
            _actionEventData.Value = value;

            Damaged?.Invoke(this, _actionEventData);
        }

        protected virtual void Awake()
        {
            _transform = this.transform;

            // This snapshot must come from the serialized value so that Save can detect later
            // changes.
            OriginalHealthPoints = HealthPoints;

            // Used by SaveManager for checking if the displayName has changed. Only save it if it has changed.
            InitDisplayName();

            DisplayNamePrefixes.CollectionChanged += DisplayNamePrefixes_CollectionChanged;
        }

        protected virtual void Start()
        {
            Parent();
        }

        /// <summary>
        /// Only objects without a parent are reparented. An explicit TransformParent wins,
        /// otherwise the world's SaveDynamicContainer is used, and with no world instance the
        /// parent becomes null.
        /// </summary>
        public virtual void Parent()
        {
            // Parent to the SaveDynamicContainer unless it is a connector child
            if (transform.parent == null)
            {
                if (TransformParent == null)
                {
                    TransformParent = StrandedWorld.Instance?.SaveDynamicContainer;
                }

                transform.parent = TransformParent;
            }
        }

        /// <summary>
        /// -1 means no pickupable damager has been recorded yet.
        /// </summary>
        protected int LastPlayerIdToDamageThis = -1;

        public virtual void Damage(float damage, IBase damager)
        {
            // The event fires before health is reduced and carries the raw damage amount.
            OnDamaged(damage, damager);
            // Only damagers that are pickupables update the recorded player; other damagers leave
            // the previous id in place.
            if (!BravaNia.IsNullOrDestroyed(damager as IPickupable))
            {
                LastPlayerIdToDamageThis = ((IPickupable)damager).PreviousOwnerId;
            }

            // Example: 10 health hit three times for 4 goes 6, 2, -2, and the third hit refunds
            // materials and destroys the object.
            HealthPoints -= damage;
            if (HealthPoints <= 0)
            {
                if (_materialRefunder != null)
                {
                    // The refund runs before destruction and receives -1 if no pickupable ever hit
                    // this object.
                    _materialRefunder.RefundMaterials(LastPlayerIdToDamageThis);
                }
                Destroy();
            }
        }

        public void Damage(DamageUnityEventArgs args)
        {
            Damage(args.Damage, args.Damager);
        }

        public virtual void Destroy()
        {
            BravaNia.Destroy(this.gameObject);
        }

        [PREFAB_PROCESSOR_GetComponentAttribute, HideInInspector, SerializeField]
        private MaterialRefunder _materialRefunder;
        /// <summary>
        /// Explicit interface implementation that exposes the component's own GameObject through
        /// IBase.
        /// </summary>
        GameObject IBase.gameObject
        {
            get
            {
                return base.gameObject;
            }
        }

        public override JObject Save()
        {
            var obj = base.Save();

            // The transform is always written, while the name and health below are written only
            // when they have changed.
            JObject jTransform = JSerializer.Serialize(transform);
            obj.AddField("Transform", jTransform);

            // The comparison ignores case, so a rename that differs only in letter case is not
            // saved.
            if (!_displayName.Equals(_originalDisplayName, System.StringComparison.InvariantCultureIgnoreCase))
            {
                obj.AddField("dName", JSerializer.Serialize(_displayName));
            }

            // Approximate comparison keeps tiny float drift from producing a "healthPoints" entry.
            if (!Mathf.Approximately(_healthPoints, OriginalHealthPoints))
            {
                obj.AddField("healthPoints", JSerializer.Serialize(_healthPoints));
            }

            return obj;
        }

        public override void Load(JObject data)
        {
            base.Load(data);

            var jTransform = data.GetField("Transform");

            // The "Transform" field is read without a null check because Save always writes it.
            JSerializer.DeserializeInto(jTransform, transform);

            var jDisplayName = data.GetField("dName");
            if (jDisplayName != null)
            {
                string displayName = jDisplayName.GetValue<string>();
                // Going through the setter rebuilds the cached name with the current prefixes.
                DisplayName = displayName;
            }

            JObject jHealthPoints = data.GetField("healthPoints");
            if (jHealthPoints != null)
            {
                // Health is written straight into the field, leaving OriginalHealthPoints as the
                // Awake baseline.
                _healthPoints = jHealthPoints.GetValue<float>();
            }
        }
    }
}
