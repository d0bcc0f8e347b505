/*
 * A named reward with a quantity, an icon and a DoReward action.
 */
using UnityEngine;

namespace Prinelix
{
    public interface IMissionReward
    {
        string Name { get; }
        int Quantity { get; }

        Sprite GetIcon();
        void DoReward();
    }
}
