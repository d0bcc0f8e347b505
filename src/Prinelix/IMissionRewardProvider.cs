/*
 * Returns an array of mission rewards and exposes a DoRewards method.
 */
namespace Prinelix
{
    public interface IMissionRewardProvider
    {
        IMissionReward[] GetRewards();
        void DoRewards();
    }
}
