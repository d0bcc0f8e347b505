/*
 * An aircraft station that holds a fill level, _value out of _maxValue. It reports that level as
 * an attribute ratio and through the explicit IHaveFuel members. Using an item on the station
 * hands both the prompt and the effect to the assigned RefillerBase, passing the station as the
 * fuelable; plain Interact does nothing. Save stores only _value. Load restores it and, when it
 * exactly equals _maxValue, calls OnFilled, which turns off interaction and raises Filled. The
 * private proximity and objective handlers map to Activated true or false.
 */
using System;

using UnityEngine;

using Prinelix.Serialization.Json;
using Prinelix.Crafting;
using Prinelix.Language;
using UnityEngine.Events;

namespace Prinelix.Intro
{
    public class Interactive_AIRCRAFT_STATION :
        MonoBehaviour,
        IInteractable,
        ISelectable,
        IHaveAttribute,
        IHaveFuel,
        ISaveable,
        IBase
    {
        #region FIELDS
        [SerializeField]
        [LocalizationTermDropdown]
        [LocalizationTermPreview]
        private string _displayName;

        [PREFAB_PROCESSOR_GetComponent]
        [SerializeField]
        private Selecting _selecting = null;

        /// <summary>
        /// The icon kind the Type property reports for this attribute.
        /// </summary>
        [UnityEngine.Header("ATTRIBUTE")]
        [SerializeField]
        private IconType _type = IconType.Empty;

        /// <summary>
        /// The strategy asset that decides which items the station accepts and what happens when
        /// one is used. It must be assigned, because GetInteractionDescription and
        /// InteractWithObject call it without a null check.
        /// </summary>
        [SerializeField]
        private RefillerBase _refiller = null;

        private AircraftManager _aircraftManager = null;

        [UnityEngine.Header("EVENTS")]
        public BoolUnityEvent Activated;

        /// <summary>
        /// Raised by OnFilled once the station counts as full.
        /// </summary>
        public UnityEvent Filled;
        #endregion //FIELDS


        #region PROPERTIES
        public bool CanInteract { get; set; } = true;


        /// <summary>
        /// The capacity, used as the divisor in GetValue and returned as IHaveFuel.FuelCapacity.
        /// </summary>
        [UnityEngine.Header("REFILLING VALUES")]
        [UnityEngine.SerializeField]
        private float _maxValue = 1.0f;

        /// <summary>
        /// The current level. With the default 1.0 capacity, GetValue starts at 0.7 / 1.0 = 0.7.
        /// </summary>
        [UnityEngine.SerializeField]
        private float _value = 0.7f;


        [UnityEngine.Header("STATION OBJECTIVE")]
        [SerializeField]
        private int _endGameObjectiveId = -1;
        #endregion //PROPERTIES


        #region CONSTRUCTORS
        public Interactive_AIRCRAFT_STATION() { }
        #endregion //CONSTRUCTORS

        #region ISELECTABLE INTERFACE
        public string DisplayName
        {
            get
            {
                return _displayName;
            }
        }

        public Selecting Selecting
        {
            get
            {
                return _selecting;
            }
        }
        #endregion //ISELECTABLE INTERFACE


        #region IHAVEATTRIBUTE INTERFACE
        public IconType Type
        {
            get
            {
                return _type;
            }
        }

        /// <summary>
        /// A float ratio of level to capacity; for example a _value of 0.35 with a _maxValue of 0.5
        /// gives 0.7. Because this is float division, a _maxValue of 0 gives infinity, or NaN when
        /// _value is also 0, instead of throwing.
        /// </summary>
        public float GetValue()
        {
            return _value / _maxValue;
        }
        #endregion //IHAVEATTRIBUTE INTERFACE

        #region IBASE INTERFACE
        public UnityEngine.Transform TransformParent { get; set; }
        /// <summary>
        /// Fixed IBase answers: no crafting type, raycasts hit the collider, and the station cannot
        /// be damaged.
        /// </summary>
        public CraftingType CraftingType { get { return CraftingType.Empty; } }
        public RaycastMode RaycastMode { get { return RaycastMode.Collider; } }
        public bool CanParent { get; set; }
        public bool IsDamageable { get { return false; } }

        /// <summary>
        /// The prompt key comes from the refiller, which judges the held item against this station.
        /// </summary>
        public string GetInteractionDescription(int playerId, IBase obj)
        {
            return _refiller.GetInteractionDescription(this, obj);
        }

        UnityEngine.GameObject IBase.gameObject
        {
            get { return base.gameObject; }
        }

        UnityEngine.Transform IBase.transform
        {
            get { return base.transform; }
        }
        #endregion //IBASE INTERFACE

        #region IHAVEFUEL INTERFACE
        /// <summary>
        /// Explicit IHaveFuel members that expose the same pair GetValue divides.
        /// </summary>
        float IHaveFuel.FuelCapacity
        {
            get { return _maxValue; }
        }

        float IHaveFuel.Fuel
        {
            get { return _value; }
        }
        #endregion //IHAVEFUEL INTERFACE

        #region EVENT FUNCTIONS
        /// <summary>
        /// CanInteract is cleared before Filled fires, so listeners already see the station locked.
        /// </summary>
        protected virtual void OnFilled()
        {
            this.CanInteract = false;
            if (Filled != null)
            {
                Filled.Invoke();
            }
        }
        #endregion //EVENT FUNCTIONS


        #region PUBLIC TOOL FUNCTIONS
        public void Damage(float damage, IBase damager)
        {
        }

        public void Destroy()
        {
        }

        public void Parent()
        {
        }

        /// <summary>
        /// Completed objectives turn the station's activation off, the same way leaving proximity
        /// does.
        /// </summary>
        private void EndGameObjectives_ObjectivesCompleted()
        {
            if (Activated != null)
            {
                Activated.Invoke(false);
            }
        }

        /// <summary>
        /// Entering proximity raises Activated with true.
        /// </summary>
        private void EndGameProximity_EnteredProximity()
        {
            if (Activated != null)
            {
                Activated.Invoke(true);
            }
        }

        private void EndGameProximity_LeftProximity()
        {
            if (Activated != null)
            {
                Activated.Invoke(false);
            }
        }

        /// <summary>
        /// Direct use does nothing; only using a held item reaches the refiller.
        /// </summary>
        public bool Interact(IPlayer player)
        {
            return false;
        }

        public bool InteractWithObject(IPlayer player, IBase obj)
        {
            // Returns the refiller's result: true only when it accepted and consumed or drained
            // the item.
            return _refiller.DoRefill(this, obj);
        }
        /// <summary>
        /// Returns 0 and leaves _value unchanged whatever amount is offered.
        /// </summary>
        float IHaveFuel.Refill(float availableFuel)
        {
            return 0.0f;
        }
        #endregion //PUBLIC TOOL FUNCTIONS

        #region ISAVEABLE INTERFACE
        /// <summary>
        /// Only the level is saved. CanInteract is not stored; Load works it out again from whether
        /// the level is full.
        /// </summary>
        public JObject Save()
        {
            JObject data = new JObject();
            data.AddField("Value", _value);
            return data;
        }

        public void Load(JObject data)
        {
            // The saved field is read as a float and replaces the current level.
            _value = data.GetField("Value").GetValue<float>();
            // An exact float comparison. A saved 1.0 with a max of 1.0 calls OnFilled, but 0.9999
            // does not, so the station then stays usable.
            if(_value == _maxValue)
            {
                OnFilled();
            }
        }
        #endregion //ISAVEABLE INTERFACE
    }
}
