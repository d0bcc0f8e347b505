/*
 * A disintegratable object that needs a skill and can be skinned. It tracks failed attempts,
 * skinned count, quantity, leather quantity and meat type, and has an OnSkinned UnityEvent.
 */
using UnityEngine.Events;

namespace Prinelix
{
    public interface ISkinnable : IDisintegratable, INeedSkills
    {
        SkinningRewardType MeatType { get; }
        bool CanSkin { get; set; }
        int FailedAttempts { get; set; }
        int Skinned { get; set; }
        int Quantity { get; }
        int LeatherQuantity { get; set; }

        UnityEvent OnSkinned { get; }
    }
}
