/*
 * Interactive object wrapping a LandCrab that can be speared, killed and then skinned. While alive
 * it takes damage, with hunting experience and damage multipliers applied when the damager is a
 * pickupable item. Destroy on a live crab kills it instead of removing it. Killing turns it into a
 * draggable, pickup-able physics object detached from its parent, and only then does CanSkin
 * become true. Load restores the dead state's physics flags without raising events or awarding
 * experience.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.Serialization;

using Prinelix.Events;
using Prinelix.Obfuscated.Users;
using Prinelix.Serialization.Json;
using Prinelix.Utilities;

namespace Prinelix
{
    public class InteractiveObject_CRAB : InteractiveObject, ISpearable, ISpearedInstance, ISkinnable, IKillable
    {
        [PREFAB_PROCESSOR_GetComponent]
        [SerializeField]
        private LandCrab _crab;
        [SerializeField]
        private Collider _interactiveCollider;
        [Header("SKINNING")]
        [SerializeField]
        private SkinningRewardType _meatType;
        [SerializeField]
        private SkillType _skillRequired;

        [SerializeField]
        private int _quantity;
        [SerializeField]
        private int _leatherQuantity;

        [SerializeField]
        [HideInInspector]
        [FormerlySerializedAs("_onKilled")]
        private UnityEvent _killed;
        [SerializeField]
        [HideInInspector]
        [FormerlySerializedAs("_onSkinned")]
        private UnityEvent _skinned;

        private bool _isAlive = true;

        private int _lastPlayerIdToDamageThis = -1;

        #region ISkinnable
        public SkinningRewardType MeatType { get { return _meatType; } }
        public SkillType SkillRequired { get { return _skillRequired; } }
        
        bool IKillable.IsAlive { get { return _isAlive; } }
        InteractiveType ISpearable.Type { get { return CraftingType.InteractiveType; } }
        bool ISpearable.CanSpear { get { return true; } }
        IPhysical ISpearedInstance.PhysicsObject { get { return this; } }
        IPickupable ISpearedInstance.PickupableObject { get { return this; } }
        /// <summary>
        /// Spearing returns the crab itself as the speared instance, whatever the hit position.
        /// </summary>
        ISpearedInstance ISpearable.GetSpearedInstance(Vector3 position) { return this; }

        /// <summary>
        /// Skinnable only once dead; the setter discards values, so a CanSkin value from
        /// LoadSkinnable cannot override this.
        /// </summary>
        public bool CanSkin { get { return !_isAlive; } set { } }
        public int Quantity { get { return _quantity; } }
        public int LeatherQuantity { get { return _leatherQuantity; } set { _leatherQuantity = value; } }
        public int Skinned { get; set; }
        public int FailedAttempts { get; set; }
        public UnityEvent OnSkinned { get { return _skinned; } }
        #endregion

        /// <summary>
        /// Sets the death clip to play once; it is played at start only if the crab is already dead.
        /// </summary>
        protected override void Start()
        {
            Animation anim = _crab.anim;
            anim["Death"].wrapMode = WrapMode.Once;
            if(!_isAlive)
                anim.Play("Death");
            
            base.Start();
        }
        
        public override void Damage(float damage, IBase damager)
        {
            if(_crab != null)
            {
                IPickupable pickupable = damager as IPickupable;
                // Experience and multipliers apply only when the damager is an IPickupable that
                // passes the BravaNia.IsNullOrDestroyed check, and damage is adjusted by ref
                // before the base call; with no _crab assigned, damage is ignored entirely.
                if(!BravaNia.IsNullOrDestroyed(pickupable))
                {
                    BaseUtilities.DoPlayerDamageExperience_Hunting(pickupable);
                    BaseUtilities.DoPlayerDamageMultipliers_Hunting(ref damage, pickupable);
                }
                base.Damage(damage, damager);
            }
        }
        
        public override void Destroy()
        {
            if(_isAlive)
            {
                // A live crab is killed rather than destroyed, crediting LastPlayerIdToDamageThis;
                // a later Destroy on the dead crab reaches base.Destroy.
                Kill(LastPlayerIdToDamageThis);
            }
            else
            {
                base.Destroy();
            }
        }

        public void Kill(int killerId = -1)
        {
            // Makes Kill run at most once, so experience and stats are granted only on the first
            // kill.
            if(!_isAlive)
                return;

            _isAlive = false;

            // -1 means no known killer, so no experience or AnimalsKilled stat is raised.
            if(killerId != -1)
            {
                EventManager.RaiseEvent(new ExperienceEvent(killerId, PlayerSkills.Skills.HUNTING, PlayerSkills.ExpSource.SMALL_KILL));

                EventManager.RaiseEvent(new AddStatsEvent(killerId, new Stats { AnimalsKilled = 1 }));
            }

            _crab?.Kill();

            IsDamageable = false;
            IsKinematic = false;
            CanDrag = true;

            CanPickUp = true;

            _interactiveCollider.enabled = true;

            // Clears both the transform parent and TransformParent before calling Parent(), so the
            // corpse leaves whatever held it.
            transform.parent = null;
            TransformParent = null;
            Parent();

            _killed?.Invoke();
        }

        public override JObject Save()
        {
            JObject data = base.Save();

            data.AddField("IsAlive", _isAlive);

            // Store skinnable state
            JObject skinnableData = this.SaveSkinnable();
            data.AddField("Skinnable", skinnableData);

            return data;
        }
        
        public override void Load(JObject data)
        {
            base.Load(data);

            JObject isAliveData = data.GetField("IsAlive");
            // A missing IsAlive key keeps the default of alive.
            if(isAliveData)
            {
                _isAlive = isAliveData.GetValue<bool>();
            }

            // Mirrors Kill's flag changes without events, experience or reparenting, so a crab
            // loaded as dead becomes a pickup-able corpse again.
            if(!_isAlive)
            {
                _crab?.Kill();

                IsDamageable = false;
                IsKinematic = false;
                CanDrag = true;

                CanPickUp = true;

                _interactiveCollider.enabled = true;
            }

            JObject skinnableData = data.GetField("Skinnable");
            if(skinnableData != null)
            {
                this.LoadSkinnable(skinnableData);
            }
        }
    }
}
