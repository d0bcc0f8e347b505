/*
 * Gathers crafting materials from the player's inventory, the held object and a forward cone of
 * nearby objects into one shared lookup keyed by crafting type, filters the known combinations
 * against it, and turns a chosen combination into an object. GetCraftingMaterials rebuilds that
 * lookup, and Craft reads it without refreshing, so a lookup built by GetCraftingCombinations or
 * by polling must come before Craft. A crafted object is completed at once, put in the player's
 * hand, or placed through a per-frame ghost coroutine that swaps input maps. Every path ends in
 * CraftedCallback, which consumes the reserved materials, or in CancelCraftable. The highlight
 * color is a static value mirrored into global shader properties.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Prinelix.Events;
using Prinelix.UI;
using Prinelix.Utilities;
using Smooth.Slinq;
using UnityEngine;
using UnityEngine.UI;

namespace Prinelix.Crafting
{
    /// <summary>
    /// SetPlayer must be called before any material query or placement, since every lookup and the
    /// placing coroutine read _player.
    /// </summary>
    public class Crafter : MonoBehaviour, INeedPlayerComponent, ISaveable
    {
        #region Constants

        /// <summary>
        /// Length of both preallocated sphere-query buffers below.
        /// </summary>
        private const int CACHE_SIZE = 128;
        /// <summary>
        /// Used both as the delay before the first poll and as the period between later polls.
        /// </summary>
        const float MATERIAL_POLLING_INTERVAL_SECONDS = 3f;

        #endregion

        #region  UI

        public event EmptyEventHandler StartedPlacing;
        public event Action<CraftingCombination> Crafted;
        /// <summary>
        /// Each poll raises this with the same dictionary instance that later queries clear and
        /// refill, so subscribers should copy anything they keep.
        /// </summary>
        public event Action<IDictionary<CraftingType, IList<IBase>>> MaterialsUpdated;

        #endregion

        /// <summary>
        /// Reused buffers for the sphere query, emptied after each use.
        /// </summary>
        Collider[] _colliderCache = new Collider[CACHE_SIZE];
        BaseObject[] _resultsCache = new BaseObject[CACHE_SIZE];
        /// <summary>
        /// Shared result of every material query: each crafting type maps to the objects of that
        /// type found in inventory, hand or nearby.
        /// </summary>
        Dictionary<CraftingType, IList<IBase>> _cachedMaterialsLookup = new Dictionary<CraftingType, IList<IBase>>();
        /// <summary>
        /// One crafting type per found object, flattened from the lookup, so repeated entries stand
        /// for quantity.
        /// </summary>
        List<CraftingType> _currentMaterials = new List<CraftingType>();
        /// <summary>
        /// Objects Craft reserves for consumption; being a set, one object cannot be reserved for
        /// two required slots.
        /// </summary>
        HashSet<IBase> _backupCraftedMaterials = new HashSet<IBase>();

        [SerializeField] Color _craftingHighlightColor;
        [SerializeField] Projector _craftingAreaProjector;
        [SerializeField] private CrafterState _state;
        [SerializeField] AudioClip _buildConfirmationSound;
        [SerializeField] AudioClip _buildCancellationSound;
        [SerializeField] ParticleSystem _buildConfirmationParticles;
        [SerializeField] Ghost _ghost;

        private IPlayer _player;

        public const float MIN_DISTANCE = 0.7f;

        bool _polling;
        bool _placing;

        /// <summary>
        /// Static, so every Crafter reads and writes the same highlight color.
        /// </summary>
        public static Color CRAFTING_COLOR;
        const float ROTATION_SENSITIVITY = 3f;

        CraftingCombinations _craftingCombinations;
        /// <summary>
        /// The combination being crafted between Craft and CraftedCallback or CancelCraftable, and
        /// null afterwards.
        /// </summary>
        CraftingCombination _currentCombination;

        /// <summary>
        /// Detaches the ghost so it moves in world space independently of this object, and creates
        /// the combinations that queries, Save and Load use.
        /// </summary>
        private void Awake()
        {
            _craftingCombinations = CraftingCombinations.Create();
            SetHighlightColor(_craftingHighlightColor);
            _ghost.transform.SetParent(null);
            _ghost.transform.position = Vector3.zero;
            _ghost.transform.rotation = Quaternion.identity;
            _ghost.Disable();
        }

        public Color HighlightColor
        {
            get { return CRAFTING_COLOR; }
            set { CRAFTING_COLOR = value; }
        }

        public CrafterState State
        {
            get { return _state; }
            set
            {
                // Only a real change resets the highlight color.
                if (_state.Equals(value)) return;

                _state = value;
                ResetHighlightColor();
            }
        }

        IPlayer INeedPlayerComponent.Player { get { return _player; } }

        /// <summary>
        /// Subscribes to pickups so that holding a new object refreshes the materials at once
        /// instead of waiting for the next poll.
        /// </summary>
        public void SetPlayer(IPlayer player)
        {
            _player = player;
            _player.Holder.PickedUp += Holder_PickedUp;
        }

        public CraftingCombinations CraftingCombinations { get { return _craftingCombinations; } }

        /// <summary>
        /// Unsubscribes only if the player and holder still exist, then drops all listeners of the
        /// three events.
        /// </summary>
        private void OnDestroy()
        {
            if (!BravaNia.IsNullOrDestroyed(_player) && _player.Holder != null)
                _player.Holder.PickedUp -= Holder_PickedUp;
            StartedPlacing = null;
            Crafted = null;
            MaterialsUpdated = null;
        }

        /// <summary>
        /// _polling keeps a second InvokeRepeating from stacking; the first poll runs after 3
        /// seconds, not immediately.
        /// </summary>
        public void BeginPollMaterials()
        {
            if(_polling) return;
            // Unity finds the method by this name string, so renaming
            // PollMaterials_InvokeRepeating stops polling without a compile error.
            InvokeRepeating("PollMaterials_InvokeRepeating", MATERIAL_POLLING_INTERVAL_SECONDS, MATERIAL_POLLING_INTERVAL_SECONDS);
            _polling = true;
        }

        public void EndPollMaterials()
        {
            CancelInvoke("PollMaterials_InvokeRepeating");
            _polling = false;
        }

        void PollMaterials_InvokeRepeating()
        {
            GetCraftingMaterials();
            if(MaterialsUpdated == null) return;
            MaterialsUpdated(_cachedMaterialsLookup);
        }

        void Holder_PickedUp(IPickupable pickupable)
        {
            PollMaterials_InvokeRepeating();
        }

        /// <summary>
        /// Appends without clearing, since GetCraftingMaterials clears first. Every inventory
        /// storage entry is added, plus the held object if it passes the BravaNia.IsNullOrDestroyed
        /// check.
        /// </summary>
        IDictionary<CraftingType, IList<IBase>> GetPlayerCraftingMaterials()
        {
            var storageList = _player.Inventory.GetSlotStorage().Storage;
            foreach(var storage in storageList)
                AddMaterial(storage);

            var currentObject = _player.Holder.CurrentObject;
            if(!BravaNia.IsNullOrDestroyed(currentObject))
                AddMaterial(currentObject);

            return _cachedMaterialsLookup;
        }

        /// <summary>
        /// Adds objects within 5 units of the player that lie in front of this object's horizontal
        /// facing and are not attached to anything.
        /// </summary>
        IDictionary<CraftingType, IList<IBase>> GetProximityCraftingMaterials()
        {
            var targetDirection = transform.forward;
            // Flattening both vectors makes the cone test ignore height differences.
            targetDirection.y = 0.0f;
            targetDirection.Normalize();

            // The mask combines three layer bits. The count returned says how many buffer entries
            // are valid for this query.
            int numColliders = PrinelixPhysics.GetComponentsInSphere_MinAlloc<BaseObject>(_player.transform.position, 5f, (1 << Layers.INTERACTIVE_OBJECTS) | (1 << Layers.CONSTRUCTIONS_SMALL) | (1 << Layers.PROJECTILES), _colliderCache, _resultsCache);
            if(numColliders > 0)
            {
                for(int i = 0; i < numColliders; i++)
                {
                   var result = _resultsCache[i];
                   Vector3 position = result.transform.position;

                   // Direction is measured from the player to the candidate. An object straight
                   // ahead gives dot 1 and is kept; one at 90 degrees gives 0 and is skipped.
                   Vector3 dir = (position) - _player.transform.position;
                   dir.y = 0.0f;
                   dir.Normalize();

                    //get the dot product of the 2 vectors
                    var dot = Vector3.Dot(targetDirection, dir);

                    //we will filter what has more than about 53 degrees of diff
                    if (dot < 0.6f) continue;

                    // Objects attached to something are left out of the material pool.
                    var attachable = result as IAttachable;
                    if (!BravaNia.IsNullOrDestroyed(attachable) && attachable.IsAttached)
                        continue;

                    AddMaterial(result);
                }
            }

            // Clearing both buffers keeps them from holding references to scene objects until the
            // next query.
            for(int i = 0; i < CACHE_SIZE; i++)
            {
                _colliderCache[i] = null;
                _resultsCache[i] = null;
            }
            return _cachedMaterialsLookup;
        }

        /// <summary>
        /// Groups the object under its crafting type and creates the list on first use. It does not
        /// check whether the object is already listed.
        /// </summary>
        void AddMaterial(IBase obj)
        {
            var type = obj.CraftingType;

            if(_cachedMaterialsLookup.ContainsKey(type))
            {
                _cachedMaterialsLookup[type].Add(obj);
            }
            else
            {
                _cachedMaterialsLookup.Add(type, new List<IBase>
                {
                    obj
                });
            }
        }

        /// <summary>
        /// Returns false when no list exists for the type or when the object is not in it.
        /// </summary>
        bool RemoveMaterial(IBase obj)
        {
            var type = obj.CraftingType;

            if(_cachedMaterialsLookup.ContainsKey(type))
                return _cachedMaterialsLookup[type].Remove(obj);

            return false;
        }

        /// <summary>
        /// Rebuilds the shared lookup from scratch, inventory and hand first and nearby objects
        /// second, so within each type's list the player's own items come first.
        /// </summary>
        public IDictionary<CraftingType, IList<IBase>> GetCraftingMaterials()
        {
            _cachedMaterialsLookup.Clear();
            GetPlayerCraftingMaterials();
            GetProximityCraftingMaterials();
            return _cachedMaterialsLookup;
        }

        /// <summary>
        /// Returns null, not an empty list, when no material is found. Otherwise it lists every
        /// combination in the usable categories that the found materials can satisfy.
        /// </summary>
        public IList<CraftingCombination> GetCraftingCombinations()
        {
            GetCraftingMaterials();
            if(_cachedMaterialsLookup.Count == 0) return null;
            // Adds one entry per found object, so two wood objects give two wood entries for the
            // per-type counts below.
            _currentMaterials.Clear();
            foreach(var cachedMaterial in _cachedMaterialsLookup.Values)
            {
                for(int i = 0; i < cachedMaterial.Count; i++)
                {
                    var material = cachedMaterial[i];
                    _currentMaterials.Add(material.CraftingType);
                }
            }

            // Keeps categories that need no tool or need the tool currently held. Ordering by the
            // held-tool match lists those categories first, because true sorts above false when
            // descending.
            return _craftingCombinations.Categories.Where(category => category.ToolRequired == new CraftingType(AttributeType.None, InteractiveType.None) || category.ToolRequired == _player.Holder.CurrentObject?.CraftingType)
                                                   .OrderByDescending(category => category.ToolRequired == _player.Holder.CurrentObject?.CraftingType)
                                                   .SelectMany(category => category.Subcategories)
                                                   .SelectMany(subcategory => subcategory.Combinations.Slinq().Where((combination, currentTypes) =>
                                                   {
                                                        //Not enough materials for that combination
                                                        if(combination.Materials.Count > currentTypes.Count)
                                                            return false;
                                                        //The player has not the required level for crafting this combination
                                                        if(combination.CraftsmanshipLevelRequired > _player.PlayerSkills.CraftsmanshipLevel)
                                                            return false;

                                                        // success gathers the result of every group, since
                                                        // ForEach cannot stop early. The required materials
                                                        // are grouped by interactive and attribute type, and
                                                        // each group needs at least as many matching
                                                        // entries. Example: wood, wood and stone against one
                                                        // wood and two stone passes the total count, 3
                                                        // against 3, but fails on the wood group, 2 against
                                                        // 1.
                                                        var success = true;
                                                        var materials = combination.Materials.Slinq().Skip(combination.IsExtension ? 1 : 0);
                                                        materials.ToLookup(uniqueType => new { uniqueType.InteractiveType, uniqueType.AttributeType })
                                                        .SlinqAndDispose()
                                                        .ForEach((uniqueType, current) =>
                                                        {
                                                            if (!(uniqueType.values.Count() <= current.Slinq().Where((material, unique) => material.Equals(unique.AttributeType, unique.InteractiveType), uniqueType.key).Count()))
                                                            {
                                                                success = false;
                                                            }
                                                        }, currentTypes);

                                                        // For an extension, the first listed material is the
                                                        // object being extended. It is skipped in the group
                                                        // counts above, but some found entry must share its
                                                        // interactive type.
                                                        if(!combination.IsExtension)
                                                            return success;

                                                        return success && currentTypes.Slinq().Any(c => c.InteractiveType == combination.Materials.FirstOrDefault_NonAlloc()?.InteractiveType);
                                                   }, _currentMaterials).ToList()).ToList();
        }

        /// <summary>
        /// Coroutine that hides the crafted object and lets the player aim a ghost of it every
        /// frame until Use_Item places it or Drag_Item cancels. It switches input to the placing
        /// map and disables GameInput while it runs, then restores both at the end.
        /// </summary>
        public IEnumerator PlaceCraftable_Sequence(ICraftable craftable, Action<ICraftable> craftedCallback)
        {
            if(StartedPlacing != null)
                StartedPlacing();

            RewiredUtilities.SetAndCacheMapsEnabled(_player.Input, false, RewiredMapCategory.Default);
            RewiredUtilities.SetAndCacheMapsEnabled(_player.Input, true, RewiredMapCategory.Placing);

            _player.GameInput.enabled = false;

            _ghost.Enable();

            // If the ghost cannot be set up for this craftable, CancelCraftable destroys the
            // crafted object and the coroutine ends here.
            if(!_ghost.Initialize(craftable))
            {
                CancelCraftable(craftable);
                yield break;
            }
            // The real object stays inactive until placement is confirmed.
            craftable.gameObject.SetActive(false);

            // Accumulated rotation about the vertical axis, kept between 0 and 360.
            float yRotation = 0;

            bool cancelConstruction = false;

            _placing = true;

            while(_placing)
            {
                //Cast a ray from the camera and get the place where the object will be placed
                PrinelixRay ray = _player.PlayerCamera.GetRay(craftable.PlacingDistance);

                //Test terrain collision and correct ray length if needed
                RaycastHit hit;
                // Only the terrain layer is tested, and a hit shortens the ray so its end point
                // rests on the ground.
                if (Physics.Raycast(ray.OriginPoint, ray.Direction, out hit, ray.Length, 1 << Layers.TERRAIN, QueryTriggerInteraction.Ignore))
                {
                    var dist = (ray.OriginPoint - hit.point).magnitude;
                    ray.Length = Mathf.Min(dist, ray.Length);
                }

                //Move the ghost
                _ghost.transform.position = ray.EndPoint;
                // The ghost faces the ray's horizontal direction; yRotation is passed separately
                // to craftable.Placing.
                _ghost.transform.rotation = Quaternion.LookRotation(Vector3Tools.Mask(ray.Direction, Vector3Tools.xz).normalized);

                // Each frame adds the axis value times 3, and the wrap below brings 359 + 3 = 362
                // back to 2.
                yRotation += (_player.Input.GetAxis(RewiredAction.Rotate_Object) * ROTATION_SENSITIVITY);
                if(yRotation < 0f)
                    yRotation += 360f;

                if(yRotation > 360f)
                    yRotation -= 360f;

                // Skips the first 0.7 units of the ray. A ray shortened by terrain to 0.4 gives an
                // offset of 0.4, which fails the MIN_DISTANCE test below, while a 2-unit ray gives
                // 0.7 and leaves 1.3 for the placement test.
                float offset = Mathf.Min(ray.Length, MIN_DISTANCE);
                ray.OriginPoint += ray.Direction * offset;
                ray.Length -= offset;

                // Placing runs every frame even when a later test fails, and all tests must pass
                // for placement.
                bool canPlace = craftable.Placing(_ghost.transform, ray, yRotation);
                //Can't place if trying to place too near from player
                canPlace &= Mathf.Approximately(offset, MIN_DISTANCE);
                canPlace &= !_ghost.Colliding;

                bool closeProximity = craftable.CheckProximity(_ghost.transform);
                canPlace &= !closeProximity;

                // Red marks the current spot as invalid, and the configured color marks it as
                // valid.
                var highlightColor = canPlace ?
                    _craftingHighlightColor : Color.red;

                //Change line color depending on if it can be built or not
                SetHighlightColor(highlightColor);

                // Every refused click plays the cancellation sound. Too-close and colliding also
                // notify the player and are checked in that order.
                if(_player.Input.GetButtonDown(RewiredAction.Use_Item))
                {
                    if(closeProximity)
                    {
                        var notification = new LocalizedNotification(new Notification());
                        notification.Priority = NotificationPriority.Immediate;
                        notification.Duration = 4f;
                        notification.PlayerId = _player.Id;
                        notification.MessageText.SetTerm("CONSTRUCTING_NTF_CANT_BUILD_TOO_CLOSE_DESC");
                        notification.Raise();

                        AudioManager.GetAudioPlayer().Play2D(_buildCancellationSound, AudioMixerChannel.UI, AudioPlayMode.Single);
                    }
                    else if(_ghost.Colliding)
                    {
                        var notification = new LocalizedNotification(new Notification());
                        notification.Priority = NotificationPriority.Immediate;
                        notification.Duration = 4f;
                        notification.PlayerId = _player.Id;
                        notification.MessageText.SetTerm("CONSTRUCTING_NTF_CANT_BUILD_IN_WAY_DESC");
                        notification.Raise();

                        AudioManager.GetAudioPlayer().Play2D(_buildCancellationSound, AudioMixerChannel.UI, AudioPlayMode.Single);
                    }
                    else if(!canPlace)
                    {
                        AudioManager.GetAudioPlayer().Play2D(_buildCancellationSound, AudioMixerChannel.UI, AudioPlayMode.Single);
                    }
                    else //Land was clicked
                    {
                        // Stored in fields because the pose is applied after the loop ends.
                        pos = _ghost.transform.position;
                        rot = _ghost.transform.rotation;
                        _placing = false;
                    }
                }
                else if(_player.Input.GetButtonDown(RewiredAction.Drag_Item))
                {
                    // Drag_Item cancels the whole construction, not just this spot.
                    _placing = false;
                    cancelConstruction = true;
                }
                
                yield return null;
            }


            // On confirmation the object takes the ghost's pose, then is activated, placed and
            // passed to craftedCallback. On cancel it is destroyed.
            if(craftable != null)
            {
                craftable.transform.position = pos;
                craftable.transform.rotation = rot;

                if(cancelConstruction)
                {
                    CancelCraftable(craftable);
                }
                else
                {
                    ConfirmConstruction(craftable.transform.position);

                    craftable.gameObject.SetActive(true);

                    craftable.Place();
                    if (craftedCallback != null) craftedCallback(craftable);
                }
            }

            // Cleanup runs after both outcomes: the ghost is hidden, the default map turns back
            // on, the placing map turns off, game input is enabled and the UI is refreshed.
            _ghost.Disable();

            RewiredUtilities.SetAndCacheMapsEnabled(_player.Input, true, RewiredMapCategory.Default);
            RewiredUtilities.SetAndCacheMapsEnabled(_player.Input, false, RewiredMapCategory.Placing);

            _player.GameInput.enabled = true;
            _player.PlayerUI.Refresh(RefreshUIMode.Refresh);
        }

        /// <summary>
        /// The last confirmed ghost pose, written inside the placing loop and read after it.
        /// </summary>
        Vector3 pos = new Vector3();
        Quaternion rot = new Quaternion();

        /// <summary>
        /// Uses the lookup from the last material query without refreshing it. For each required
        /// type, skipping an extension's first material, it reserves the first unreserved object of
        /// that type. With two wood needed and wood A and B found, the first pass reserves A, and
        /// the second sees Add fail for A and reserves B.
        /// </summary>
        public void Craft(CraftingCombination combination)
        {
            _currentCombination = combination;
            _backupCraftedMaterials.Clear();
            foreach(var type in _currentCombination.Materials.Skip(_currentCombination.IsExtension ? 1 : 0))
            {
                foreach(var values in _cachedMaterialsLookup.Values)
                {
                    foreach(var obj in values)
                    {
                        //Get the first material instance matching the current type
                        if(obj.CraftingType == type && _backupCraftedMaterials.Add(obj)) break;
                    }
                }
            }
            // The prefab is loaded from Resources by the combination's path; a missing asset only
            // logs an error.
            var prefab = Resources.Load<BaseObject>(_currentCombination.PrefabAssetPath);
            if(prefab != null)
            {
                var go = GameObject.Instantiate<BaseObject>(prefab);
                var craftable = go as ICraftable;
                if(!BravaNia.IsNullOrDestroyed(craftable))
                {
                    craftable.CreatorId = _player.Id;
                    // Three outcomes: immediate completion, pickup into the player's hand, or the
                    // placement coroutine when pickup fails or is not possible.
                    if(craftable.CraftImmediate)
                    {
                        CraftedCallback(craftable);
                    }
                    else
                    {

                        // Sampled before Pickup, so the notification below fires only when
                        // something was already held.
                        bool currentWasInHand = !(_player.Holder.CurrentObject == null);
                        var pick = go as IPickupable;

                        if (!BravaNia.IsNullOrDestroyed(pick) && pick.CanPickUp && _player.Holder.Pickup(pick, false))
                        {
                            if (currentWasInHand)
                            {
                                var notification = new LocalizedNotification(new Notification());
                                notification.Priority = NotificationPriority.Immediate;
                                notification.Duration = 4f;
                                notification.PlayerId = _player.Id;
                                notification.MessageText.SetTerm("CRAFTING_MENU_NTF_ITEM_STORED_BACKPACK_DESC");
                                notification.MessageText.SetArgs(new string[] { pick.DisplayName });
                                notification.Raise();
                            }
                            CraftedCallback(craftable);
                        }
                        else
                        { 
                            // CraftedCallback is passed on, so completion happens only after the
                            // player confirms placement.
                            StartCoroutine(PlaceCraftable_Sequence(craftable, CraftedCallback));
                        }
                    }
                }
                else
                {
                    Debug.LogError(string.Format("Crafter::Construct:: No [Constructing] component found on [{0}]", go.name));                   
                    BravaNia.Destroy(go.gameObject);
                }
            }
            else
            {
                Debug.LogError(string.Format("Crafter::Construct:: Error loading combination prefab at path: [{0}]", _currentCombination.PrefabAssetPath));
            }
        }

        /// <summary>
        /// Completes a craft. It notifies the craftable and the Crafted listeners while
        /// _currentCombination is still set, consumes the reserved materials, clears the caches,
        /// and raises experience and stats events. It then counts the craft, and Save persists that
        /// count.
        /// </summary>
        void CraftedCallback(ICraftable craftable)
        {
            if(craftable.Crafted != null)
                craftable.Crafted.Invoke();

            if(Crafted != null)
                Crafted(_currentCombination);

            DestroyBackupMaterials();
            _cachedMaterialsLookup.Clear();
            _currentMaterials.Clear();
            EventManager.RaiseEvent(new ExperienceEvent(_player.Id, PlayerSkills.Skills.CRAFTSMANSHIP, _currentCombination.ExpRewardOnCraft));
            EventManager.RaiseEvent(new Obfuscated.Users.AddStatsEvent(_player.Id, new Obfuscated.Users.Stats { ItemsCrafted = 1 }));

            _currentCombination.CraftedCount++;
            _currentCombination = null;
        }

        /// <summary>
        /// Destroys the crafted object and clears the crafting state; reserved materials are not
        /// consumed.
        /// </summary>
        public void CancelCraftable(ICraftable craftable)
        {
            BravaNia.Destroy(craftable.gameObject);
            ResetHighlightColor();
            _cachedMaterialsLookup.Clear();
            _currentMaterials.Clear();
            _currentCombination = null;
            AudioManager.GetAudioPlayer().Play2D(_buildCancellationSound, AudioMixerChannel.UI, AudioPlayMode.Single);
        }

        /// <summary>
        /// Stores the color in the static field and writes its linear-space value to two global
        /// shader properties, so every shader reading them updates at once.
        /// </summary>
        public void SetHighlightColor(Color color)
        {
            HighlightColor = color;
            Shader.SetGlobalColor("_HighlightColor", HighlightColor.linear);
            Shader.SetGlobalColor("_HighlightRimColor", HighlightColor.linear);
        }

        public void ResetHighlightColor()
        {
            SetHighlightColor(_craftingHighlightColor);
        }

        public void EnableProjector(bool enable)
        {
            _craftingAreaProjector.enabled = enable;
        }

        /// <summary>
        /// The sound plays at the position. The particles, only if assigned, move there and play.
        /// </summary>
        private void ConfirmConstruction(Vector3 position)
        {
            AudioManager.GetAudioPlayer().Play3D(_buildConfirmationSound, position, AudioMixerChannel.FX, AudioRollOffDistance.Near, AudioPlayMode.Single);

            if(_buildConfirmationParticles)
            {
                _buildConfirmationParticles.transform.position = position;
                _buildConfirmationParticles.Play();
            }
        }

        /// <summary>
        /// Releases and destroys only the reserved objects that are IPickupable; others are left in
        /// place.
        /// </summary>
        void DestroyBackupMaterials()
        {
            foreach(var obj in _backupCraftedMaterials)
            {
                var pick = obj as IPickupable;
                if(pick != null)
                    _player.Holder.ReleaseAndDestroy(pick);
            }
        }

        /// <summary>
        /// Saves only the combination data, including craft counts, under the Combinations key.
        /// </summary>
        public Serialization.Json.JObject Save()
        {
            var data = new Serialization.Json.JObject();
            var combinations = Serialization.SavingUtilities.Save(_craftingCombinations);
            data.AddField("Combinations", combinations);
            return data;
        }

        /// <summary>
        /// Reads the same key and loads it into the combinations created in Awake.
        /// </summary>
        public void Load(Serialization.Json.JObject data)
        {
            var combinations = data.GetField("Combinations");
            _craftingCombinations.Load(combinations);
        }
    }
}
