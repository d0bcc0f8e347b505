/*
 * Abstract reward component describing a reward's name, quantity and icon and granting it through
 * DoReward.
 */
using UnityEngine;

namespace Prinelix
{
    public abstract class MissionRewardBase : MonoBehaviour, IMissionReward
    {
        public abstract string Name { get; }
        public abstract int Quantity { get; }
        public abstract Sprite GetIcon();
        public abstract void DoReward();
    }
}
