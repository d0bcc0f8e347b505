/*
 * A fishing target with fishing data, bounds and interest-radius checks, plus Hook and Catch.
 */
using UnityEngine;

namespace Prinelix
{
    public interface IFishable
    {
        FishingData FishingData { get; }

        bool CheckPositionInBounds(Vector3 position);
        bool CheckPositionInInterestRadius(Vector3 position);
        void Hook(bool hooked);
        void Catch();
    }
}
