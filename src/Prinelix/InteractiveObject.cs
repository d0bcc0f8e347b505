using System;
using Prinelix.Language;
using Prinelix.Rendering;
using Prinelix.Serialization.Json;
using Prinelix.Utilities;
using UnityEngine;

namespace Prinelix
{
    /// <summary>
    /// Base for world objects a player can pick up, hold, use, drag, select and interact with. The
    /// owner is the player that last took it, physics is off while held or attached, and
    /// durability and rigidbody state are saved with the base object data.
    /// </summary>
    public class InteractiveObject : BaseObject, IPickupable, IDraggable, IInteractable, IUseable, ISelectable
    {
        #region OWNER

        /// <summary>
        /// The player that holds or stores the object; null once it is dropped.
        /// </summary>
        protected IPlayer Owner { get; private set; }

        public int OwnerId { get; private set; } = -1;

        /// <summary>
        /// Only a real owner is recorded here, so after a drop this still names the player who
        /// last had the object, e.g. for experience from a thrown or dropped item.
        /// </summary>
        public int PreviousOwnerId { get; private set; } = -1;

        public void SetOwner(IPlayer player)
        {
            Owner = player;
            OwnerId = player == null ? -1 : player.Id;

            if (player != null)
            {
                PreviousOwnerId = OwnerId;
            }

            IsPickedUp = player != null;
        }

        #endregion

        #region PICKING UP

        [Header("PICKING UP")]
        [SerializeField]
        private InteractiveObjectClassification _classification = InteractiveObjectClassification.NONE;
        [SerializeField]
        private bool _canPickUp = true;
        [SerializeField]
        private Vector3 _localHoldingPosition = Vector3.zero;
        [SerializeField]
        private Vector3 _localHoldingRotation = Vector3.zero;
        [SerializeField, LocalizationTermDropdown, LocalizationTermPreview]
        private string _description = string.Empty;

        public bool CanPickUp { get { return _canPickUp; } set { _canPickUp = value; } }
        public Vector3 LocalHoldingPosition { get { return _localHoldingPosition; } }
        public Vector3 LocalHoldingRotation { get { return _localHoldingRotation; } }

        private bool _isPickedUp;

        /// <summary>
        /// PickedUp is raised only when the flag turns from false to true.
        /// </summary>
        public bool IsPickedUp
        {
            get { return _isPickedUp; }
            set
            {
                bool pickedUp = value && !_isPickedUp;
                _isPickedUp = value;

                if (pickedUp)
                {
                    OnPickedUp();
                }
            }
        }

        public event Action<IPickupable> PickedUp;

        protected virtual void OnPickedUp()
        {
            PickedUp?.Invoke(this);
        }

        /// <summary>
        /// Physics is off in the hand and back on when the object is let go.
        /// </summary>
        public virtual void Hold(bool holding)
        {
            if (holding)
            {
                DisablePhysics();
            }
            else
            {
                EnablePhysics();
            }
        }

        /// <summary>
        /// A stored object is hidden until Release; the storage has already parented it.
        /// </summary>
        public virtual bool Store()
        {
            gameObject.SetActive(false);

            return true;
        }

        public virtual void Release()
        {
            gameObject.SetActive(true);
        }

        #endregion

        #region DISPLAY

        public virtual string GetDisplayName()
        {
            return DisplayName;
        }

        public virtual string GetDescription()
        {
            return _description;
        }

        public InteractiveObjectClassification GetClassification()
        {
            return _classification;
        }

        /// <summary>
        /// Objects with durability show it; other objects with health show that; objects with
        /// neither count as invincible.
        /// </summary>
        public virtual string GetHealthTerm()
        {
            if (_originalDurabilityPoints > 0f)
            {
                return "ITEM_DISPLAY_DURABILITY_LABEL";
            }

            return OriginalHealthPoints > 0f ? "ITEM_DISPLAY_HEALTH_LABEL" : "ITEM_DISPLAY_HEALTH_INVINCIBLE_LABEL";
        }

        /// <summary>
        /// The fraction left from 0 to 1, of durability or else of health; 1 when the object has
        /// neither. GetHealthRange gives the full amount, so units times range is the amount left.
        /// </summary>
        public virtual float GetHealthUnits()
        {
            if (_originalDurabilityPoints > 0f)
            {
                return Mathf.Clamp01(_durabilityPoints / _originalDurabilityPoints);
            }

            return OriginalHealthPoints > 0f ? Mathf.Clamp01(HealthPoints / OriginalHealthPoints) : 1f;
        }

        public virtual float GetHealthRange()
        {
            if (_originalDurabilityPoints > 0f)
            {
                return _originalDurabilityPoints;
            }

            return OriginalHealthPoints > 0f ? OriginalHealthPoints : 1f;
        }

        #endregion

        #region USING

        [Header("USING")]
        [SerializeField]
        private bool _canUse = false;
        [SerializeField]
        private bool _canUseOnObjects = false;
        [SerializeField]
        private bool _singleUse = false;
        [SerializeField]
        private UsingConstraint _usingConstraints = UsingConstraint.None;
        [SerializeField]
        private AnimationType _idle = AnimationType.NONE;
        [SerializeField]
        private AnimationType _primary = AnimationType.NONE;
        [SerializeField]
        private AnimationType _primaryOnObject = AnimationType.NONE;
        /// <summary>
        /// Damage dealt to a damageable object this one is used on.
        /// </summary>
        [SerializeField]
        private float _damage = 0f;
        [SerializeField]
        private float _durabilityPoints = 0f;
        [SerializeField]
        private bool _destroyOnEmpty = true;
        [SerializeField, HideInInspector]
        private BaseActionUnityEvent _used = null;

        private float _originalDurabilityPoints;

        public bool CanUse { get { return _canUse; } set { _canUse = value; } }
        public bool CanUseOnObjects { get { return _canUseOnObjects; } set { _canUseOnObjects = value; } }
        public bool SingleUse { get { return _singleUse; } }
        public UsingConstraint UsingConstraints { get { return _usingConstraints; } }
        public AnimationType Idle { get { return _idle; } }
        public AnimationType Primary { get { return _primary; } }
        public AnimationType PrimaryOnObject { get { return _primaryOnObject; } }
        public float DurabilityPoints { get { return _durabilityPoints; } set { _durabilityPoints = value; } }
        /// <summary>
        /// Whether a consumable is destroyed when its durability runs out, or kept as empty.
        /// </summary>
        protected bool DestroyOnEmpty { get { return _destroyOnEmpty; } }
        public BaseActionUnityEvent Used { get { return _used; } }

        public virtual bool ValidatePrimary(IBase obj)
        {
            return true;
        }

        public virtual void Use()
        {
            BaseActionUtilities.Populate(ActionEventData, this);
            Used?.Invoke(this, ActionEventData);
        }

        public virtual void UseOnObject(IBase obj)
        {
            DamageObject(obj);

            BaseActionUtilities.Populate(ActionEventData, this, obj);
            Used?.Invoke(this, ActionEventData);
        }

        /// <summary>
        /// Objects that are not damageable take no hit.
        /// </summary>
        public virtual void DamageObject(IBase obj)
        {
            if (obj.IsDamageable)
            {
                obj.Damage(_damage, this);
            }
        }

        public virtual string GetUsingDescription(IBase obj)
        {
            return string.Empty;
        }

        #endregion

        #region INTERACTING

        [Header("INTERACTING")]
        [SerializeField]
        private bool _canInteract = true;

        public bool CanInteract { get { return _canInteract; } set { _canInteract = value; } }

        /// <summary>
        /// The base object has no interaction of its own.
        /// </summary>
        public virtual bool Interact(IPlayer player)
        {
            return false;
        }

        public virtual bool InteractWithObject(IPlayer player, IBase obj)
        {
            return Interact(player);
        }

        /// <summary>
        /// Empty, so the interacter offers no default action for the base object.
        /// </summary>
        public virtual string GetInteractionDescription(int playerId, IBase obj)
        {
            return string.Empty;
        }

        #endregion

        #region SELECTING

        [PREFAB_PROCESSOR_GetComponent, SerializeField]
        private Selecting _selecting = null;

        public Selecting Selecting { get { return _selecting; } }

        #endregion

        #region PHYSICS

        [Header("PHYSICS")]
        [SerializeField]
        private bool _isKinematic = false;
        [SerializeField]
        private bool _canDrag = true;

        [PREFAB_PROCESSOR_GetComponent, SerializeField, HideInInspector]
        private Rigidbody _rigidbody = null;

        /// <summary>
        /// Looked up again when missing, so a rigidbody added back by EnablePhysics is found.
        /// </summary>
        public Rigidbody rigidbody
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
        /// Reads the rigidbody's state; without a rigidbody the configured value is returned.
        /// Setting it also switches gravity, see IPhysicalMixins.SetKinematic.
        /// </summary>
        public bool IsKinematic
        {
            get { return rigidbody == null ? _isKinematic : rigidbody.isKinematic; }
            set
            {
                _isKinematic = value;
                this.SetKinematic(value);
            }
        }

        public bool CanDrag { get { return _canDrag; } set { _canDrag = value; } }
        public bool IsDragging { get; set; }
        /// <summary>
        /// The drag values the rigidbody had on Awake; the dragger puts them back after a drag.
        /// </summary>
        public float CurrentDrag { get; set; }
        public float CurrentAngularDrag { get; set; }

        public event Action<IDraggable> BeginDragged;
        public event Action<IDraggable> EndDragged;

        public virtual void BeginDrag()
        {
            BeginDragged?.Invoke(this);
        }

        public virtual void EndDrag()
        {
            EndDragged?.Invoke(this);
        }

        /// <summary>
        /// Adds a rigidbody again if one was removed, e.g. by a spear, then lets it simulate.
        /// </summary>
        public virtual void EnablePhysics()
        {
            this.CheckRigidbody();
            IsKinematic = false;
        }

        public virtual void DisablePhysics()
        {
            IsKinematic = true;
        }

        [PREFAB_PROCESSOR_GetComponentsInChildren, SerializeField, HideInInspector]
        private Collider[] _colliders = null;

        /// <summary>
        /// All colliders of the object and its children, inactive ones included, taken on Awake
        /// before anything else is attached to it.
        /// </summary>
        protected Collider[] colliders
        {
            get
            {
                if (_colliders == null)
                {
                    _colliders = GetComponentsInChildren<Collider>(true);
                }

                return _colliders;
            }
        }

        public Collider[] AllColliders { get { return colliders; } }

        public virtual void DisableCollisionsWithCollider(Collider collider)
        {
            for (int i = 0; i < AllColliders.Length; i++)
            {
                Physics.IgnoreCollision(AllColliders[i], collider, true);
            }
        }

        public virtual void EnableCollisionsWithCollider(Collider collider)
        {
            for (int i = 0; i < AllColliders.Length; i++)
            {
                Physics.IgnoreCollision(AllColliders[i], collider, false);
            }
        }

        #endregion

        #region RENDERING

        [PREFAB_PROCESSOR_GetComponentsInChildren, SerializeField, HideInInspector]
        private Renderer[] _renderers = null;

        /// <summary>
        /// All renderers of the object and its children, inactive ones included.
        /// </summary>
        public Renderer[] renderers
        {
            get
            {
                if (_renderers == null)
                {
                    _renderers = GetComponentsInChildren<Renderer>(true);
                }

                return _renderers;
            }
        }

        private MaterialPropertyBlock _propertyBlock;
        /// <summary>
        /// One block per object for per-renderer shader values such as cooked or smoked.
        /// </summary>
        public MaterialPropertyBlock PropertyBlock { get { return _propertyBlock ?? (_propertyBlock = new MaterialPropertyBlock()); } }

        [PREFAB_PROCESSOR_GetComponent, SerializeField, HideInInspector]
        private LodController _lodController = null;

        protected LodGroup LodGroup
        {
            get
            {
                if (_lodController == null)
                {
                    _lodController = GetComponent<LodController>();
                }

                return _lodController == null ? null : _lodController.LodGroup;
            }
        }

        /// <summary>
        /// Shows only the lod at the given index; the lod manager takes over again on its next
        /// distance update. Objects without lods are left as they are.
        /// </summary>
        public void SetLOD(int level)
        {
            LodGroup lodGroup = LodGroup;
            if (lodGroup == null)
            {
                return;
            }

            for (int i = 0; i < lodGroup.Lods.Count; i++)
            {
                lodGroup.Lods[i].SetActive(i == level);
            }
        }

        #endregion

        /// <summary>
        /// Set by a Burning component on the same object when it wakes.
        /// </summary>
        public Burning Burning { get; set; }

        #region LIFECYCLE

        /// <summary>
        /// The original durability and drag are taken before anything changes them; kinematic is
        /// forced on while the level loads, see IPhysicalMixins.InitializeKinematic.
        /// </summary>
        protected override void Awake()
        {
            base.Awake();

            _originalDurabilityPoints = _durabilityPoints;

            // Fills the lazy lists now, before projectiles or other objects become children.
            _ = colliders;
            _ = renderers;

            if (rigidbody != null)
            {
                CurrentDrag = rigidbody.drag;
                CurrentAngularDrag = rigidbody.angularDrag;
            }

            this.InitializeKinematic(_isKinematic);
        }

        public override void OnCustomMapLoaded()
        {
            base.OnCustomMapLoaded();

            this.SetKinematic(_isKinematic);
        }

        public virtual void OnDestroy()
        {
            PickedUp = null;
            BeginDragged = null;
            EndDragged = null;
        }

        #endregion

        #region SAVE & LOAD

        /// <summary>
        /// Durability is written only when it changed since spawn; the rigidbody and the fuel of
        /// a Burning component are written when present.
        /// </summary>
        public override JObject Save()
        {
            JObject obj = base.Save();

            if (!Mathf.Approximately(_durabilityPoints, _originalDurabilityPoints))
            {
                obj.AddField("durabilityPoints", JSerializer.Serialize(_durabilityPoints));
            }

            if (rigidbody != null)
            {
                obj.AddField("Rigidbody", JSerializer.Serialize(rigidbody));
            }

            if (Burning != null)
            {
                obj.AddField("Burning", Burning.Save());
            }

            return obj;
        }

        /// <summary>
        /// The rigidbody state waits for the physical loading pass, after every object is placed.
        /// </summary>
        public override void Load(JObject data)
        {
            base.Load(data);

            JObject jDurabilityPoints = data.GetField("durabilityPoints");
            if (jDurabilityPoints != null)
            {
                _durabilityPoints = jDurabilityPoints.GetValue<float>();
            }

            LevelLoader.CurrentLoader.PhysicalLoading.Add(() =>
            {
                this.LoadRigidbody(data);
            });

            JObject jBurning = data.GetField("Burning");
            if (jBurning != null && Burning != null)
            {
                Burning.Load(jBurning);
            }
        }

        #endregion
    }
}
