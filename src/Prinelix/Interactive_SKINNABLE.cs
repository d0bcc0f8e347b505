/*
 * General skinnable InteractiveObject whose skinning settings come from serialized fields. Unlike
 * the crab, its CanSkin is a plain settable flag. Saving nests the ISkinnableMixins data under a
 * Skinnable key, and loading applies it only when that key exists.
 */
using UnityEngine;
using UnityEngine.Events;

using Prinelix.Crafting;
using Prinelix.Serialization.Json;

using MEC;

namespace Prinelix
{
    public class Interactive_SKINNABLE : InteractiveObject, ISkinnable
    {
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

        [SerializeField]
        [HideInInspector]
        private UnityEvent _onSkinned;

        #region ISkinnable
        /// <summary>
        /// Meat type, skill and quantity are fixed by serialized fields; LeatherQuantity and
        /// CanSkin can also change at runtime through their setters.
        /// </summary>
        public SkinningRewardType MeatType { get { return _meatType; } }
        public SkillType SkillRequired { get { return _skillRequired; } }
        /// <summary>
        /// Because CanSkin is stored, a CanSkin value read by LoadSkinnable does take effect here.
        /// </summary>
        public bool CanSkin { get { return _canSkin; } set { _canSkin = value; } }
        public int Quantity { get { return _quantity; } }
        public int LeatherQuantity { get { return _leatherQuantity; } set { _leatherQuantity = value; } }
        public int Skinned { get; set; }
        public int FailedAttempts { get; set; }
        public bool IsAlive { get; set; }
        public UnityEvent OnSkinned { get { return _onSkinned; } }
        #endregion
        
        public override JObject Save()
        {
            JObject data = base.Save();

            // Store skinnable state
            JObject skinnableData = this.SaveSkinnable();
            data.AddField("Skinnable", skinnableData);
            
            return data;
        }
        
        public override void Load(JObject data)
        {
            base.Load(data);
            
            JObject skinnableData = data.GetField("Skinnable");
            // Missing Skinnable data leaves the serialized values unchanged.
            if(skinnableData != null)
            {
                this.LoadSkinnable(skinnableData);
            }
        }
    }
}
