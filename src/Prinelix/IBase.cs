using UnityEngine;
using Prinelix.Crafting;

namespace Prinelix
{
    /// <summary>Base interface for all BAM entities.</summary>
    public interface IBase
    {
        /// <summary>Game object connected to this object.</summary>
        GameObject gameObject { get; }
        /// <summary>Transform component connected to this object.</summary>
        Transform transform { get; }
        /// <summary>Transform that can be used as this object's parent.</summary>
        Transform TransformParent { get; set; }
        /// <summary>
        /// Identifies the entity's kind for crafting and storage lookups.
        /// </summary>
        CraftingType CraftingType { get; }
        string DisplayName { get; }
        /// <summary>
        /// How raycasts treat this object.
        /// </summary>
        RaycastMode RaycastMode { get; }
        /// <summary>
        /// Whether Parent may reattach the object to TransformParent.
        /// </summary>
        bool CanParent { get; set; }
        bool IsDamageable { get; }

        /// <summary>Applies damage to the object.</summary>
        void Damage(float damage, IBase damager);
        /// <summary>Destroys the object.</summary>
        void Destroy();
        /// <summary>
        /// Reparents the object to TransformParent.
        /// </summary>
        void Parent();
    }
}
