/*
 * Event payload: a position, the other object's position, type and owner id, and a float value.
 */
using UnityEngine;
using Prinelix.Crafting;

namespace Prinelix
{
    public interface IBaseActionEventData
    {
        Vector3 Position { get; }
        Vector3 OtherPosition { get; }
        CraftingType OtherType { get; }
        int OtherOwnerID { get; }
        float Value { get; }
    }
}
