/*
 * Holds serialized rewards, returns the array itself from GetRewards and grants each reward in
 * array order from DoRewards.
 */
using UnityEngine;

namespace Prinelix
{
    public class MissionRewardProvider : MonoBehaviour, IMissionRewardProvider
    {
        [SerializeField]
        MissionRewardBase[] _rewards;

        public IMissionReward[] GetRewards()
        {
            return _rewards;
        }

        public void DoRewards()
        {
            foreach(var reward in _rewards)
            {
                reward.DoReward();
            }
        }
    }
}
