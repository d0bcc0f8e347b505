/*
 * Runs a placed campfire that burns fuel, cooks registered food and raises events when it lights,
 * goes out, refuels and attaches food. InteractWithObject tries attaching food, then adding fuel,
 * then passing on or taking a flame, and falls back to Interact, which only puts out a lit fire.
 * While lit, the Burn coroutine spends fuel every frame, cooks the registered Cooking entries and
 * grants cooking experience to nearby players. GameTime_HourChanged applies jumps in game time
 * through BurnManual. Save records fuel, burning state and the current game time so that Load can
 * replay the hours that passed since saving.
 */
using Prinelix.UI;
using Prinelix.Utilities;
using Prinelix.Events;
using Prinelix.Serialization.Json;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace Prinelix.Crafting
{
    public class Construction_CAMPFIRE : Constructing, IInteractable, IIgnitable, IHaveAttribute
    {
        #region Constants

        /// <summary>
        /// Upper bound for _fuelHours. Additions and manual burns clamp to it, and both the
        /// attribute value and the stick height are fractions of it.
        /// </summary>
        private const float MAXIMUM_FUEL_HOURS = 12.0f;

        #endregion

        #region Variables

        [Header("INTERACTING")]
        [SerializeField]
        bool _canInteract;

        [Header("ATTRIBUTE")]
        [SerializeField]
        IconType _type;

        [SerializeField]
        Transform _attachedPosition;

        [SerializeField]
        GameObject _attachmentModel;

        /// <summary>
        /// Experience source passed to AddCooking once for each uncooked item whenever a player is
        /// close by.
        /// </summary>
        PlayerSkills.ExpSource _skillExpSource = PlayerSkills.ExpSource.CAMPFIRE_COOKING;

        /// <summary>
        /// Starts full at 12 hours. RemoveFuel does not clamp it, so it can dip below zero before
        /// Extinguish runs.
        /// </summary>
        [SerializeField]
        float _fuelHours = MAXIMUM_FUEL_HOURS;

        /// <summary>
        /// Multiplier on per-frame fuel use in RemoveFuel; at 1, fuel drops by exactly
        /// GameTime.DeltaTimeHour each frame.
        /// </summary>
        float _efficiency = 1.0f;

        /// <summary>
        /// Amount passed to every Cooking.Burn call on each lit frame.
        /// </summary>
        float _burningPerHour = 1.0f;

        /// <summary>
        /// Real seconds until the next proximity check. Starting at zero makes the first check
        /// happen on the first cooking frame.
        /// </summary>
        float _proximityCheckTimeleft;

        /// <summary>
        /// Set at the start of Burn and cleared by Extinguish. It stops Ignite from starting a
        /// second coroutine and keeps the Burn loop running.
        /// </summary>
        bool _isBurning;

        /// <summary>
        /// Records whether StartedCooking was raised, so StartedCooking and StoppedCooking fire
        /// once per change rather than every frame.
        /// </summary>
        bool _isCooking;

        /// <summary>
        /// Local Y of a stick at zero fuel; sticks rise linearly to Y 0 at full fuel.
        /// </summary>
        float _emptyFuelStickPosition = -0.24f;

        [SerializeField]
        Transform[] _sticksTransforms;

        [SerializeField]
        ParticleSystem[] _particles;

        [SerializeField]
        GameObject _light;

        /// <summary>
        /// Cooking entries heated on every lit frame; AddCookable keeps duplicates out.
        /// </summary>
        List<Cooking> _cookables = new List<Cooking>();

        #endregion

        #region Public API

        /* Interactable */
        public bool CanInteract
        {
            get { return _canInteract; }
            set { _canInteract = value; }
        }

        /// <summary>
        /// Mirrors InteractWithObject to pick a localization key: refill, then ignite or light,
        /// then attach food, else extinguish or nothing. IsRefillable rejects food, so the refill
        /// and attach branches never match the same object.
        /// </summary>
        string IInteractable.GetInteractionDescription(int playerId, IBase obj)
        {
            if (obj.IsNullOrDestroyed())
            {
                return GetInteractionDescription();
            }

            /* OBJ is refillable */
            if (_fuelHours < MAXIMUM_FUEL_HOURS)
            {
                var io = obj as InteractiveObject;
                if (IsRefillable(io))
                {
                    return "ITEM_INTERACTION_DESCRIPTION_REFILL";
                }
            }

            /* OBJ is ignitable */
            if (_isBurning)
            {
                var ignitable = obj as IIgnitable;
                if (!ignitable.IsNullOrDestroyed())
                {
                    return "ITEM_INTERACTION_DESCRIPTION_IGNITE";
                }
            }
            else
            {
                var flammable = obj as IFlammable;
                if (!flammable.IsNullOrDestroyed() && flammable.IsBurning)
                {
                    return "ITEM_INTERACTION_DESCRIPTION_LIGHT";
                }
            }

            /* OBJ is food */
            var food = obj as InteractiveObject_FOOD;
            // Attach is offered only when nothing is attached yet and the food is fresh, cookable,
            // not cooked and not done smoking, the same checks InteractWithObject applies.
            if (!food.IsNullOrDestroyed() && !Food)
            {
                if (food.Spoiled || !food.Cooking || food.Cooking && food.Cooking.IsCooked || food.Smoking && food.Smoking.IsSmoked)
                {
                    return GetInteractionDescription();
                }
                return "ITEM_INTERACTION_DESCRIPTION_ATTACH";
            }

            /* Describe what this will interact to */
            return GetInteractionDescription();
        }

        string GetInteractionDescription()
        {
            // Returns an empty key when the fire is unlit, because Interact does nothing then.
            return _isBurning ? "ITEM_INTERACTION_DESCRIPTION_EXTINGUISH" : string.Empty;
        }

        IconType IHaveAttribute.Type
        {
            get { return _type; }
        }

        float IHaveAttribute.GetValue()
        {
            // Fraction of a full fire; for example, 3 fuel hours gives 0.25.
            return _fuelHours / MAXIMUM_FUEL_HOURS;
        }

        public InteractiveObject_FOOD Food
        {
            get;
            set;
        }

        /* Action Event Handling */
        public event FoodEventHandler Attached;
        protected virtual void OnAttached(InteractiveObject_FOOD food)
        {
            Attached?.Invoke(food);
        }

        public event EmptyEventHandler Detached;
        protected virtual void OnDetached()
        {
            Detached?.Invoke();
        }

        public bool IsBurning
        {
            get { return _isBurning; }
        }

        public float FuelHours
        {
            get { return _fuelHours; }
        }

        public event EmptyEventHandler FireStarted;
        protected virtual void OnFireStarted()
        {
            // Raises the plain C# event first, then fills the shared ActionEventData with this
            // campfire for the Ignited UnityEvent.
            FireStarted?.Invoke();
            ActionEventData.Populate(this);
            Ignited?.Invoke(this, ActionEventData);
        }

        public event EmptyEventHandler FireStopped;
        protected virtual void OnFireStopped()
        {
            // Same order as OnFireStarted, ending with the Extinguished UnityEvent.
            FireStopped?.Invoke();
            ActionEventData.Populate(this);
            Extinguished?.Invoke(this, ActionEventData);
        }

        public event FloatEventHandler FireBurned;
        protected virtual void OnFireBurned(float hours)
        {
            FireBurned?.Invoke(hours);
        }

        #endregion

        #region Action API

        [HideInInspector]
        public BaseActionUnityEvent Ignited;

        [HideInInspector]
        public BaseActionUnityEvent Extinguished;

        [HideInInspector]
        public BaseActionUnityEvent OnAttach;

        [HideInInspector]
        public BaseActionUnityEvent Refuelled;

        [HideInInspector]
        public BaseActionUnityEvent StartedCooking;

        [HideInInspector]
        public BaseActionUnityEvent StoppedCooking;

        #endregion

        #region MonoBehaviour Callbacks

        protected override void Start()
        {
            base.Start();
            // The cooking rig stays hidden until Attach shows it.
            _attachmentModel.SetActive(false);

            // While loading, Initialize is left to Load, which calls it. Subscribing in both
            // places would run BurnManual twice per hour change.
            if (LevelLoader.IsLoading())
            {
                return;
            }
            Initialize();
        }

        /* Events */
        private void Selecting_Selected()
        {
            // The EMPTY prefix is shown only when no fuel remains.
            if (_fuelHours > 0.0f)
            {
                DisplayNamePrefixes.Remove("ITEM_DISPLAY_NAME_PREFIX_EMPTY");
                return;
            }
            DisplayNamePrefixes.AddOrIgnore("ITEM_DISPLAY_NAME_PREFIX_EMPTY");
        }

        /* Methods */
        private void Initialize()
        {
            if (Singleton<GameTime>.Instance)
            {
                // Lets skipped game hours burn in one step through BurnManual; OnDestroy removes
                // the same handler.
                Singleton<GameTime>.Instance.HourChanged += GameTime_HourChanged;
            }
        }

        private void OnDestroy()
        {
            if (Singleton<GameTime>.Instance)
            {
                Singleton<GameTime>.Instance.HourChanged -= GameTime_HourChanged;
            }

            // Drops all subscribers to the three fire events when the object goes away.
            FireStarted = null;
            FireStopped = null;
            FireBurned = null;
        }

        public override void Place()
        {
            base.Place();

            // Announces the placement position after base placement has run.
            EventManager.RaiseEvent(new CampFirePlacedEvent(transform.position));
        }

        public bool Interact(IPlayer player)
        {
            // Only a lit fire responds, by going out. Otherwise the method returns false to signal
            // that nothing happened.
            if (_isBurning)
            {
                Extinguish();
                return true;
            }
            return false;
        }

        public bool InteractWithObject(IPlayer player, IBase obj)
        {
            /* Obj is null, just interact */
            if (obj.IsNullOrDestroyed())
            {
                // Order of tries: attach food when nothing is attached, add fuel when not full,
                // pass the flame to an ignitable object or take it from a burning flammable one,
                // then a plain Interact.
                return Interact(player);
            }

            /* Obj is food */
            if (!Food)
            {
                var food = obj as InteractiveObject_FOOD;
                // Food without a Cooking component skips this branch and can still match the later
                // checks.
                if (food && food.Cooking)
                {
                    /* Food is already cooked. No. */
                    if (food.Cooking.IsCooked)
                    {
                        return false;
                    }

                    /* Food is spoiled. No. */
                    if (food.Spoiled)
                    {
                        return false;
                    }

                    /* Food is smoking and smoker is done. No.*/
                    if (food.Smoking && food.Smoking.IsSmoked)
                    {
                        return false;
                    }

                    /* Attach the food. */
                    player.Holder.DropCurrent();
                    Attach(food);
                    return true;
                }
            }

            /* Obj can be used to add fuel */
            if (_fuelHours < MAXIMUM_FUEL_HOURS)
            {
                var io = obj as InteractiveObject;
                if (IsRefillable(io))
                {
                    // Adds all of the item's burning hours. For example, 11 current hours plus 4
                    // caps at 12, and the extra hour is lost; the item is destroyed either way.
                    AddFuel(io.Burning.FuelHours);
                    player.Holder.ReleaseAndDestroy(io);
                    return true;
                }
            }

            /* Obj is ignitable and this campfire is burning */
            if (_isBurning)
            {
                var ignitable = obj as IIgnitable;
                if (!ignitable.IsNullOrDestroyed())
                {
                    ignitable.Ignite();
                    return true;
                }
            }
            else if (!(obj as IFlammable).IsNullOrDestroyed() && (obj as IFlammable).IsBurning)
            {
                Ignite();
                return true;
            }

            /* Since everything has failed, just interact */
            return Interact(player);
        }

        private void Attach(InteractiveObject_FOOD food)
        {
            // Food with no Cooking is recorded in Food, but is not positioned, not listened to and
            // not registered.
            Food = food;

            /* This Food is not cookable, so return since the rest doesn't apply. */
            if (!Food.Cooking)
            {
                return;
            }

            /* Position BEFORE attaching since static attaching will only record positions at attach, not every frame */
            Food.transform.position = _attachedPosition.position - Food.AttachingAnchor.GetPosition();
            Food.transform.rotation = _attachedPosition.rotation * Food.AttachingAnchor.GetRotation();
            Food.Attach(new StaticAttachingAnchor(_attachedPosition));
            // When the food is detached elsewhere, this handler routes it to Detach.
            Food.Detached += Food_Detached;
            AddCookable(Food.Cooking);

            /* Raise Event */
            ActionEventData.Populate(this);
            OnAttach?.Invoke(this, ActionEventData);

            /* Toggle cook attachment model */
            _attachmentModel.SetActive(true);

            OnAttached(Food);
        }

        private void Detach()
        {
            // Undoes Attach. The null check makes repeated calls do nothing.
            if (Food != null)
            {
                if (Food.Cooking)
                {
                    RemoveCookable(Food.Cooking);
                }
                _attachmentModel.SetActive(false);
                Food.Detached -= Food_Detached;
                Food = null;
                OnDetached();
            }
        }

        void Food_Detached(IAttachable sender)
        {
            Detach();
        }

        public void Ignite()
        {
            // Burn sets _isBurning before its first yield, so StartCoroutine returns with it
            // already true, and a second Ignite while lit starts no new coroutine.
            if (!_isBurning && _fuelHours > 0.0f)
            {
                StartCoroutine(Burn());
            }
        }

        IEnumerator Burn()
        {
            // Each frame while lit, the loop raises the cooking events on change, drops picked-up
            // food, cooks the rest, checks nearby players once per real second and then spends
            // fuel. It ends after Extinguish clears _isBurning, either because RemoveFuel ran out
            // or through Interact.
            _isBurning = true;
            OnFireStarted();
            _light.SetActive(true);
            for (int i = 0; i < _particles.Length; i++)
            {
                _particles[i].Play();
            }
            while (_isBurning)
            {
                /* Burning stiff */
                if (_cookables.Count > 0)
                {
                    /* Started cooking */
                    if (!_isCooking)
                    {
                        ActionEventData.Populate(this);
                        StartedCooking?.Invoke(this, ActionEventData);
                        _isCooking = true;
                    }

                    /* Remove items if picked up */
                    for (int i = 0; i < _cookables.Count; i++)
                    {
                        if (_cookables[i].Food.IsPickedUp)
                        {
                            _cookables.RemoveAt(i);
                            // Stepping i back after RemoveAt keeps the next entry from being
                            // skipped.
                            i--;
                        }
                    }

                    for (int i = 0; i < _cookables.Count; i++)
                    {
                        _cookables[i].Burn(_burningPerHour);
                    }

                    /* Update player skills */
                    _proximityCheckTimeleft -= Time.deltaTime;
                    if (_proximityCheckTimeleft <= 0.0f)
                    {
                        _proximityCheckTimeleft = 1.0f;
                        CheckPlayersInProximity();
                    }
                }
                /* Cooking stopped */
                else if (_isCooking)
                {
                    ActionEventData.Populate(this);
                    StoppedCooking?.Invoke(this, ActionEventData);
                    _isCooking = false;
                }
                // Fuel is spent on every lit frame, whether or not anything is cooking.
                RemoveFuel();
                yield return null;
            }
        }

        void CheckPlayersInProximity()
        {
            // Each nearby player gets one AddCooking call per uncooked entry, so two uncooked
            // items give two calls per check.
            foreach (var player in PlayerRegistry.AllPlayers)
            {
                if (PlayerInProximity(player))
                {
                    for (int i = 0; i < _cookables.Count; i++)
                    {
                        if (!_cookables[i].IsCooked)
                        {
                            player.PlayerSkills.AddCooking(_skillExpSource);
                        }
                    }
                }
            }
        }

        bool PlayerInProximity(IPlayer player)
        {
            // Compares squared distances to avoid a square root; a radius of 8 units becomes 64.
            return Vector3.SqrMagnitude(player.transform.position - transform.position) <= PrinelixMath.Sqr(8.0f);
        }

        /** Burn manual mainly for loading purpose */
        void BurnManual(float hours)
        {
            // Cooks only for as long as the fuel lasted. With 3 fuel hours and a 5-hour jump,
            // elapsedHours is 3; with 8 fuel hours it is 5.
            float elapsedHours = Mathf.Clamp(_fuelHours, 0.0f, hours);

            for (int i = 0; i < _cookables.Count; i++)
            {
                _cookables[i].BurnManual(elapsedHours);
            }

            // Listeners receive the hours actually burned, not the requested span.
            OnFireBurned(elapsedHours);

            // The full span is subtracted and the result clamped, so 3 hours minus 5 ends at 0.
            // Putting the fire out is left to the caller or to the next RemoveFuel frame, which
            // sees zero fuel.
            _fuelHours -= hours;
            _fuelHours = Mathf.Clamp(_fuelHours, 0.0f, MAXIMUM_FUEL_HOURS);
        }

        void AddFuel(float hours)
        {
            _fuelHours += hours;
            _fuelHours = Mathf.Clamp(_fuelHours, 0.0f, MAXIMUM_FUEL_HOURS);

            /* Raise Event */
            ActionEventData.Populate(this);
            Refuelled?.Invoke(this, ActionEventData);

            // Sticks rise to show the new fuel level.
            RepositionSticks();
        }

        void RemoveFuel()
        {
            // Not clamped; the fuel can end slightly below zero, which triggers Extinguish and
            // which RepositionSticks clamps.
            _fuelHours -= _efficiency * GameTime.DeltaTimeHour;
            if (_fuelHours <= 0)
            {
                Extinguish();
            }
            RepositionSticks();
        }

        public bool AddCookable(Cooking cookable, int cookerID = -1)
        {
            // Registers a Cooking entry once and tags it, and its food's Smoking if there is one,
            // with the chef ID; -1 means no chef. A duplicate returns false and keeps its earlier
            // ID.
            if (_cookables.DoesntContain(cookable))
            {
                _cookables.Add(cookable);
                cookable.PlayerChefID = cookerID;
                if (cookable.Food.Smoking != null)
                    cookable.Food.Smoking.PlayerChefID = cookerID;
                return true;
            }
            return false;
        }

        public bool RemoveCookable(Cooking cookable)
        {
            // The chef ID is reset even when the entry was not in the list.
            cookable.PlayerChefID = -1;
            return _cookables.Remove(cookable);
        }

        /* Event Handling */
        void GameTime_HourChanged(float hours)
        {
            // An unlit fire ignores time jumps, so only burning fires use fuel for skipped hours.
            if (!_isBurning)
                return;

            BurnManual(hours);
        }

        /* Private CampFire Methods */
        void Extinguish()
        {
            // Once the fire is out, repeated calls do nothing, so FireStopped and Extinguished
            // fire once per burn.
            if (!_isBurning)
                return;

            _isBurning = false;
            OnFireStopped();
            _light.SetActive(false);
            for (int i = 0; i < _particles.Length; i++)
            {
                _particles[i].Stop();
            }
        }

        void RepositionSticks()
        {
            foreach (Transform t in _sticksTransforms)
            {
                Vector3 lp = t.localPosition;
                // Height is linear in fuel: Y = -0.24 + 0.24 * fuel / 12, so 6 hours gives -0.12
                // and 12 gives 0. At zero fuel, 12 / 0 is infinity and the offset becomes 0, which
                // leaves -0.24.
                lp.y = _emptyFuelStickPosition + (Mathf.Abs(_emptyFuelStickPosition) / (MAXIMUM_FUEL_HOURS / _fuelHours));
                // Keeps negative or excess fuel from pushing sticks outside the empty and full
                // heights.
                lp.y = Mathf.Clamp(lp.y, _emptyFuelStickPosition, 0);
                t.localPosition = lp;
            }
        }

        bool IsRefillable(InteractiveObject io)
        {
            // A fuel source must have a Burning component with positive hours. Food is excluded
            // even if it has one, so it goes down the attach path.
            return io && io.Burning && io.Burning.FuelHours > 0 && !(io is InteractiveObject_FOOD);
        }

        public override void Damage(float damage, IBase damager)
        {
            // Only damage from a pickupable item owned by a resolvable player can harm the
            // campfire; any other damage is dropped without notice.
            var pickupable = damager as IPickupable;
            if (pickupable.IsNullOrDestroyed())
            {
                return;
            }

            var player = PlayerUtilities.GetPlayerFromId(pickupable.OwnerId);
            if (player.IsNullOrDestroyed())
            {
                return;
            }

            /* Campfire can't be destroyed with food attached */
            if (Food)
            {
                // The notice goes only to the damaging player and lasts four seconds.
                LocalizedNotification notification = new LocalizedNotification(new Notification())
                {
                    Priority = NotificationPriority.Low,
                    Duration = 4.0f,
                    PlayerId = player.Id
                };
                notification.MessageText.SetTerm("CONSTRUCTING_NTF_CANT_DESTROY_WITH_ATTACHED_DESC");
                notification.Raise();
                return;
            }

            /* Campfire can't be destroyed if there's something that relies on it */
            for (int i = 0; i < MyConnectors.Length; i++)
            {
                if (!MyConnectors[i].IsValid)
                {
                    LocalizedNotification notification = new LocalizedNotification(new Notification())
                    {
                        Priority = NotificationPriority.Low,
                        Duration = 4.0f,
                        PlayerId = player.Id
                    };
                    notification.MessageText.SetTerm("CONSTRUCTING_NTF_CANT_DESTROY_ANOTHER_DEPENDS_DESC");
                    notification.Raise();
                    return;
                }
            }

            // Reached only when no food is attached and every connector is valid.
            base.Damage(damage, damager);
        }

        #endregion

        #region ISaveable

        public override JObject Save()
        {
            var data = base.Save();

            // Fuel and burning state restore directly. The saved game time lets Load work out how
            // many hours passed since the save.
            data.AddField("FuelHours", JSerializer.Serialize(_fuelHours));
            data.AddField("IsBurning", JSerializer.Serialize(_isBurning));
            data.AddField("TimeLeft", JSerializer.Serialize(GameTime.Now));

            if (_cookables.Count > 0)
            {
                JObject cs = new JObject();
                for (int i = 0; i < _cookables.Count; i++)
                {
                    // Keys follow the index, as [0]Cookable, [1]Cookable and so on, each holding
                    // the food's reference ID.
                    cs.AddField("[" + i + "]Cookable", _cookables[i].Food.ReferenceId);
                }
                data.AddField("Cookables", cs);
            }

            if (Food != null)
            {
                // Stores the attached food by reference so Load can search the zones for it.
                data.AddField("Food", Food.ReferenceId);
            }

            return data;
        }

        public override void Load(JObject data)
        {
            base.Load(data);

            var fuelHoursData = data.GetField("FuelHours");
            _fuelHours = fuelHoursData.GetValue<float>();

            var isBurningData = data.GetField("IsBurning");
            _isBurning = isBurningData.GetValue<bool>();
            // Elapsed hours are measured now but applied in a post-loading callback. If the fuel
            // ran out, the fire stays out with empty sticks; otherwise Burn restarts.
            if (_isBurning)
            {
                var timeLeftData = data.GetField("TimeLeft");
                DateTime time = JSerializer.Deserialize<DateTime>(timeLeftData);
                float elapsed = GameTime.GetHoursSince(time);
                LevelLoader.CurrentLoader.PostLoading.Add(delegate ()
                {
                    BurnManual(elapsed);
                    if (_fuelHours <= 0)
                    {
                        // _isBurning was restored as true, so Extinguish passes its guard and
                        // raises the stopped events.
                        Extinguish();
                        RepositionSticks();
                    }
                    else if (_fuelHours > 0)
                    {
                        // Burn is started directly because Ignite would refuse while _isBurning is
                        // already true.
                        StartCoroutine(Burn());
                    }
                });
            }

            JObject foodReferenceData = data.GetField("Food");
            if (foodReferenceData != null)
            {
                // The search runs in the deferred stage. Once the food is found, Attach registers
                // its Cooking entry and Detached listener again.
                LevelLoader.CurrentLoader.DeferredLoading.Add(delegate ()
                {
                    string reference = foodReferenceData.GetValue<string>();
                    Food = ZoneUtilities.FindObject<InteractiveObject_FOOD>(LevelLoader.Instance.LoadingZones, reference);

                    if (Food != null)
                    {
                        Attach(Food);
                    }
                    else
                    {
                        Debug.LogError("Constructing_Campfire::Load:: Error finding food.");
                    }
                });
            }

            // Subscribes the hour handler, which Start skips during loading, and sets the sticks
            // for the loaded fuel.
            Initialize();
            RepositionSticks();
        }

        #endregion
    }
}
