/*
 * Makes a flock bird an interactive object that can be killed and skinned. Damage reaches the base
 * InteractiveObject only while the bird has a FlockChild, with hunting experience and damage
 * multipliers applied on the way. Killing it stops the flock behaviour and turns it into a loose,
 * draggable pickup under StrandedWorld's SaveDynamicContainer. Save and Load carry the alive flag
 * and skinning data, so a dead bird is restored the same way.
 */
using UnityEngine;
using Prinelix.Utilities;
using Prinelix.Events;
using UnityEngine.Events;
using UnityEngine.Serialization;
using Prinelix.Serialization.Json;
using Prinelix.Obfuscated.Users;

namespace Prinelix
{
    public class Interactive_BIRD : InteractiveObject, ISkinnable, IKillable, IDisintegratable, INeedSkills, IBase
    {
        [PREFAB_PROCESSOR_GetComponent]
        [SerializeField]
        private FlockChild _flockChild;
        [SerializeField]
        private Collider _interactiveCollider;
        [PREFAB_PROCESSOR_GetComponentInChildren]
        [SerializeField]
        private Animation _animation;

        [Header("SKINNING")]
        [SerializeField]
        private SkinningRewardType _meatType;
        [SerializeField]
        private SkillType _skillRequired;
        [SerializeField]
        private bool _canSkin;
        [SerializeField]
        private int _quantity;
        [SerializeField]
        private int _leatherQuantity;
        [FormerlySerializedAs("_onSkinned")]
        [SerializeField]
        private UnityEvent _skinned;

        public SkinningRewardType MeatType { get { return _meatType; } }
        public SkillType SkillRequired { get { return _skillRequired; } }
        /// <summary>
        /// Skinning is allowed exactly when the bird is dead; the setter discards assignments.
        /// </summary>
        public bool CanSkin { get { return !_isAlive; } set { } }
        public int Quantity { get { return _quantity; } }
        public int LeatherQuantity { get { return _leatherQuantity; } set { _leatherQuantity = value; } }
        public int Skinned { get; set; }
        public int FailedAttempts { get; set; } 
        public bool IsAlive { get { return _isAlive; } }
        public UnityEvent OnSkinned { get { return _skinned; } }

        private bool _isAlive = true;

        /// <summary>
        /// The damager is cast with as, so anything that is not IPickupable reaches the hunting
        /// helpers as null; the multiplier helper may change damage by ref before it is passed on.
        /// </summary>
        public override void Damage(float damage, IBase damager)
        {
            if (_flockChild != null)
            {
                IPickupable pickUp = damager as IPickupable;
                BaseUtilities.DoPlayerDamageExperience_Hunting(pickUp);
                BaseUtilities.DoPlayerDamageMultipliers_Hunting(ref damage, pickUp);

                base.Damage(damage, damager);
            }
        }

        /// <summary>
        /// A first Destroy on a living bird only kills it, crediting the last player who damaged
        /// it; a later Destroy on the dead body goes through to the base.
        /// </summary>
        public override void Destroy()
        {
            if (IsAlive)
            {
                Kill(LastPlayerIdToDamageThis);
            }
            else
            {
                base.Destroy();
            }
        }

        /// <summary>
        /// Repeat calls return at once, and a killerId of -1 skips hunting experience and the kill
        /// statistic. The body is then unparented, made non-kinematic and collectable, and given
        /// StrandedWorld's SaveDynamicContainer as TransformParent before Parent() is called.
        /// </summary>
        public void Kill(int killerId = -1)
        {
            if (!_isAlive)
            {
                return;
            }

            _isAlive = false;
            if(killerId != -1)
            {
                EventManager.RaiseEvent(new ExperienceEvent(killerId, PlayerSkills.Skills.HUNTING, PlayerSkills.ExpSource.SMALL_KILL));
                EventManager.RaiseEvent(new AddStatsEvent(killerId, new Stats() { AnimalsKilled = 1 }));
            }
            _flockChild?.Kill();
            IsDamageable = false;
            IsKinematic = false;
            CanDrag = true;
            CanPickUp = true;
            _interactiveCollider.enabled = true;
            this.transform.parent = null;
            TransformParent = Singleton<StrandedWorld>.Instance.SaveDynamicContainer;
            Parent();
        }

        public override JObject Save()
        {
            JObject jObject = base.Save();
            jObject.AddField("IsAlive", _isAlive);

            JObject skinnableData = ISkinnableMixins.SaveSkinnable(this);
            jObject.AddField("Skinnable", skinnableData);

            return jObject;
        }

        /// <summary>
        /// A missing IsAlive field leaves the bird alive. A dead bird has its FlockChild destroyed
        /// and gets the same pickup flags Kill sets, and Skinnable data is applied when present.
        /// </summary>
        public override void Load(JObject data)
        {
            base.Load(data);

            JObject isAliveData = data.GetField("IsAlive");
            if (isAliveData)
            {
                _isAlive = isAliveData.GetValue<bool>();
            }

            if(!_isAlive)
            {
                BravaNia.Destroy(_flockChild);
                IsDamageable = false;
                IsKinematic = false;
                CanDrag = true;
                CanPickUp = true;
                _interactiveCollider.enabled = true;
            }

            JObject skinnableData = data.GetField("Skinnable");
            if (skinnableData != null)
            {
                ISkinnableMixins.LoadSkinnable(this, skinnableData);
            }
        }
    }
}
