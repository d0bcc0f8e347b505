/*
 * An object with a position and proximity distance that gets callbacks when a player enters or
 * leaves, and keeps an InProximity flag.
 */
using UnityEngine;

namespace Prinelix
{
    public interface IPlayerProximityHandler
    {
        Vector3 Position { get; }
        float ProximityDistance { get; }
        bool InProximity { get; set; }

        void OnEnteredPlayerProximity(PlayerData playerData);
        void OnLeftPlayerProximity(PlayerData playerData);
    }
}
